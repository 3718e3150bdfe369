/*
 * Creates test method components and configs for the combined-with-detection namespace. Both names
 * are derived from the namespace. ClassName drops the "MELSAVIA.Rig." prefix and appends
 * ".Compound", giving "TestMethods.CombinedWithDetection.Compound". The default config is named
 * "CombinedWithDetection".
 */
using System.Collections.Generic;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    ///
    public class TestMethodFactory : IComponentFactory
    {
        ///
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Compound";

        ///
        public override string ToString()
        {
            return string.Format("{0}", ClassName);
        }

        ///
        public IComponent DummyComponent()
        {
            // Built without a config, so its IsRise reads false.
            return new TestMethod();
        }

        ///
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not used; the component is built from the config alone.
            return new TestMethod(cfg);
        }

        ///
        public IComponentCfg DefaultConfig()
        {
            // The default name is the namespace with its "MELSAVIA.Rig.TestMethods." prefix characters dropped, so renaming
            // the namespace changes default names.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        ///
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            // Restores a stored config through TestMethodCfg's serializer and attaches this
            // factory to it.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
