/*
 * Builds the iPerl communication test method for the rig's component framework, with
 * configurations that are either default, restored from a database component entity through
 * TestMethodCfg.Serializer, or passed in when the component is created.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    /// <summary>
    /// Builds the iPerl communication test method and its configuration.
    /// </summary>
    public class TestMethodFactory : IComponentFactory
    {
        /// <summary>
        /// The namespace without "MELSAVIA.Rig.": "TestMethods.iPerlCommunication".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            // The dummy is built without any configuration.
            return new TestMethod();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TestMethod(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Stripping "MELSAVIA.Rig.TestMethods." leaves "iPerlCommunication", while ClassName
            // keeps the "TestMethods." prefix.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
