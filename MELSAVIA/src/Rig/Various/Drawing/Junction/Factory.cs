/*
 * Builds junction configurations and the components that wrap them. DefaultConfig makes a fresh
 * configuration, and CmpntCfgFromCmpntEntity rebuilds one from a stored entity with the serializer
 * shared by all junction configurations. GetComponent passes either kind to the Component
 * constructor.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Various.Drawing.Junction
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // With the 13-character prefix removed from this namespace, the result is
            // "Various.Drawing.Junction", which ToString also returns.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }
        public override string ToString()
        {
            return ClassName;
        }
        public IComponent DummyComponent()
        {
            return new Component();
        }
        /// <summary>
        /// The components list is not used, so the component is built from cfg alone.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            // New junctions start with the name "J".
            return new Configuration("J", this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(Configuration.Serializer, component, this);
        }
    }
}
