using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // Strips the "MELSAVIA.Rig." prefix of the namespace to form the class name.
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new TestMethod();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TestMethod(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default config name is the namespace with its "MELSAVIA.Rig.TestMethods." prefix characters removed.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
