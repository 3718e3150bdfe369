using System;
using System.Collections.Generic;
using Common;
using Config;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Single
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // Strips the "MELSAVIA.Rig." prefix of the namespace, so the name depends on the namespace
            // prefix staying the same length.
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        // Factory methods
        public IComponent DummyComponent()
        {
            return new Component();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Strips the "MELSAVIA.Rig.TestMethods." prefix of the namespace and the ".Single" suffix to form the
            // default test method name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Rebuilds the configuration from the stored component using the TestMethodCfg
            // serializer.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
