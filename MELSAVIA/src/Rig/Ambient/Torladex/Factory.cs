using System.Collections.Generic;

namespace MELSAVIA.Rig.Ambient.Torladex
{
    /// <summary>
    /// Factory for this component type; its configuration is AmbientCfg and its runtime part is
    /// Ambient, both of this namespace.
    /// </summary>
    public class Factory : Generic.IComponentFactory
    {
        /// <summary>
        /// Namespace with "MELSAVIA.Rig." cut off, e.g. "MELSAVIA.Rig.Ambient.Torladex" gives
        /// "Ambient.Torladex".
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }
        public Generic.IComponent DummyComponent() { return new Ambient(); }
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components) { return new Ambient(cfg); }
        public Generic.IComponentCfg DefaultConfig() { return new AmbientCfg("Ambient", this); }
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(AmbientCfg.Serializer, component, this);
        }
    }
}
