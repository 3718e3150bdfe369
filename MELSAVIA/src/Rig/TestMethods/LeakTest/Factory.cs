/*
 * Creates leak-test components and their configurations: a bare TestMethod, a configured one, a
 * default TestMethodCfg, or one rebuilt from a stored Component entity.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.LeakTest
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                // Yields "TestMethods.LeakTest" from this namespace.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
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
            // The components list is ignored.
            return new TestMethod(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Strips a longer prefix, naming the config "LeakTest"; GetUITestParamsProvider
            // compares test.Method with this name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
