using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // Strips the first 8 characters of the namespace to form the class name.
            get { return GetType().Namespace.Substring(8); }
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
            // The default config name is the namespace with its first 20 characters removed.
            return new TestMethodCfg(GetType().Namespace.Substring(20), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity<TestMethodCfg>(TestMethodCfg.Serializer, component, this);
        }
    }
}
