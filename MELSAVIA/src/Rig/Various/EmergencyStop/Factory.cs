/*
 * Builds emergency-stop components and their configurations. DefaultConfig names a new
 * configuration from the Emergency_STOP resource string, CmpntCfgFromCmpntEntity rebuilds one from
 * a stored entity through the configuration's serializer, and GetComponent wraps a configuration
 * in a Component.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Various.EmergencyStop
{
    public class Factory : IComponentFactory
    {
        #region IComponentFactory Members

        /// <summary>
        /// For the namespace MELSAVIA.Rig.Various.EmergencyStop this yields
        /// "Various.EmergencyStop".
        /// </summary>
        public string ClassName
        {
            // Skips the "MELSAVIA.Rig." prefix of the namespace to form the class name.
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }
        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// The returned component has no configuration, so its DrawingItem is null.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Component();
        }

        /// <summary>
        /// The components list is not used.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new Configuration(Strings.Emergency_STOP, this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(Configuration.Serializer, component, this);
        }

        #endregion
    }
}
