/*
 * Creates Easytherm temperature controller components and their configurations for the component
 * framework. GetComponent builds a TControl from a TControlCfg and the other components, and
 * DefaultConfig returns a config filled with defaults. CmpntCfgFromCmpntEntity rebuilds a config
 * from a stored entity with the shared TControlCfg serializer.
 */
namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    using System.Collections.Generic;
    using Generic;
    using Config.Entities;

    public class Factory : IComponentFactory
    {
        #region IComponentFactory
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to get the class name used for
        /// configuration lookups.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString()
        {
            return ClassName;
        }
        /// <summary>
        /// Built without a configuration, so the component's config reference stays null.
        /// </summary>
        public IComponent DummyComponent() { return new TControl(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new TControl(cfg, components); }
        public IComponentCfg DefaultConfig() { return new TControlCfg(this); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TControlCfg.Serializer, component, this);
        }
        #endregion
    }
}
