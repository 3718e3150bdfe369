/*
 * Creates heat-meter components and configurations and names them by cutting a fixed prefix off
 * the namespace. ClassName gives "TestMethods.FlyingStartMassCollection.HeatMeters" and
 * DefaultConfig names the configuration "FlyingStartMassCollection.HeatMeters".
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters
{
    public class Factory : IComponentFactory
    {
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        { return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this); }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Stored components are rebuilt through TestMethodCfg's shared serializer, with this
            // factory attached.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
