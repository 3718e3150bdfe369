using System.Collections.Generic;

namespace MELSAVIA.Rig.Ambient.Torladex
{
    /// <summary>
    /// Factory for this component type; its configuration is AmbientCfg and its runtime part is
    /// Comet.Ambient.
    /// </summary>
    public class Factory : Generic.IComponentFactory
    {
        /// <summary>
        /// Namespace with its first 8 characters cut off, e.g. "MELSAVIA.Rig.Ambient.Torladex" gives
        /// "Rig.Ambient.Torladex".
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring(8); } }
        public override string ToString() { return ClassName; }
        public Generic.IComponent DummyComponent() { return new Comet.Ambient(); }
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components) { return new Comet.Ambient(cfg); }
        public Generic.IComponentCfg DefaultConfig() { return new Ambient.Torladex.AmbientCfg("Ambient", this); }
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(AmbientCfg.Serializer, component, this);
        }
    }
}
