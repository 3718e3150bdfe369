using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStart
{
    /// <summary>
    /// Component factory
    /// </summary>
    public class Factory : Generic.IComponentFactory
    {
        /// <summary>Property that returns component class name.</summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        /// <summary>ToString.</summary>
        /// <returns>Class name of containing assembly.</returns>
        public override string ToString() { return ClassName; }

        /// <summary>Emulated component.</summary>
        public Generic.IComponent DummyComponent() { return new Roi(); }

        /// <summary>Component instance.</summary>
        /// <param name="cfg"></param>
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            // cfg is expected to be a RoiCfg whose ParentName names a CLP1611 camera in
            // components.
            return new Roi(cfg, components);
        }

        /// <summary>Default configuration of component.</summary>
        public Generic.IComponentCfg DefaultConfig() { return new RoiCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this); }

        /// <param name="component"></param>
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Component component) { return ComponentCfgBase.CreateFromDbEntity(RoiCfg.Serializer, component, this); }
    }
}
