/*
 * Builds the compound fixed-start test-method component and its configuration, taking both the
 * display class name and the default config name from this class's namespace. GetComponent wraps
 * only the given config and ignores the list of other components, while DummyComponent builds one
 * with no config.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;

using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FixedStart.Compound 
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// For this namespace the result is "TestMethods.FixedStart.Compound".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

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
        {
            // Unlike the single factory, no ".Single" suffix is removed, so the whole tail after
            // "MELSAVIA.Rig.TestMethods." is the name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}    
