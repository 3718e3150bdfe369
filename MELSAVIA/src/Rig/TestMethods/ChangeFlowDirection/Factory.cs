/*
 * Lets the component framework create ChangeFlowDirection test methods, with or without a
 * configuration, and their configurations, taking names from its own namespace.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Configs.NameOnly;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.TestMethods.ChangeFlowDirection
{
    public class Factory : Generic.IComponentFactory
    {

#region IComponentFactory members
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString()
        {
            return ClassName;
        }

        public Generic.IComponent DummyComponent()
        {
            return new TestMethod();
        }
        /// <summary>
        /// The components list is not used. Each call returns a new TestMethod bound to cfg.
        /// </summary>
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            return new TestMethod(cfg);
        }

        public Generic.IComponentCfg DefaultConfig()
        {
            // The config name is the namespace after "MELSAVIA.Rig.TestMethods.", here
            // "ChangeFlowDirection", while ClassName keeps "TestMethods.ChangeFlowDirection".
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

#endregion
    }
}
