/*
 * Creates Evacuation components: a dummy without config, or a configured component built from a
 * given cfg. It also creates configs: a default TestMethodCfg, or one rebuilt from a database
 * entity using the TestMethodCfg serializer.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;

namespace MELSAVIA.Rig.TestMethods.Evacuation
{
    /// <summary>
    /// Builds evacuation components and their configs; the config name is the namespace after
    /// "MELSAVIA.Rig.TestMethods.".
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Yields "TestMethods.Evacuation", which is longer than the config name "Evacuation"
        /// produced by DefaultConfig.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return ClassName;
        }

        #region IComponentFactory Implementation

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
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // The stored entity is read with TestMethodCfg's serializer, so the cfg has the same
            // type that DefaultConfig creates.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
        #endregion
    }
}
