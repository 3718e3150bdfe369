using System;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Single
{
    public class Factory: IComponentFactory
    {
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace, so the class name depends on the
            // namespace prefix staying the same length.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent() { return new Component(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }


        public IComponentCfg DefaultConfig()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace and removes ".Single", so the default
            // single-meter config is named after the shared method folder.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Rebuilds a saved config through the shared serializer and binds it to this factory.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

    }
}
