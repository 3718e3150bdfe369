/*
 * Builds Roi components for the rig's component system: an empty placeholder, a configured
 * instance resolved against the list of components already built, a default RoiCfg, or a RoiCfg
 * restored from a database entity through RoiCfg.Serializer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.Roi
{
    public class Factory :IComponentFactory
	{
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace. "MELSAVIA.Rig.Network.Camera.Roi" becomes
        /// "Network.Camera.Roi".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
		public override string ToString() { return ClassName; }

		// returns dummy component
		public IComponent DummyComponent()
		{
			return new Roi();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
            return new Roi(cfg, components);
        }

        public IComponentCfg DefaultConfig()
		{
			// The config name is the namespace without the "MELSAVIA.Rig." prefix, the same text
			// ClassName returns.
			return new RoiCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
		}

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(RoiCfg.Serializer, component, this);
		}


    }
}
