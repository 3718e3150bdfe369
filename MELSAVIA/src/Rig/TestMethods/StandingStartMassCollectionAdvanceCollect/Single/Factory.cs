using System.Collections.Generic;
using System;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvanceCollect.Single
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // The "MELSAVIA.Rig." prefix of the namespace is cut off. The result must match the
            // stored class names, so moving the namespace changes it.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }
        public override string ToString()
        {
            return ClassName;
        }
        public IComponent DummyComponent()
        {
            // Component here resolves to this namespace's type, not Config.Entities.Component,
            // which is why the method below spells out the full entity type.
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Cuts the "MELSAVIA.Rig.TestMethods." prefix of the namespace and removes ".Single" to form the
            // default configuration name.
            return new TestMethodCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace
                (".Single", ""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
