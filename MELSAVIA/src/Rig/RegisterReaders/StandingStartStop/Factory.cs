/*
 * Factory for the StandingStartStop register reader, which builds readers from a stored database
 * entity or a default RRCfg. GetComponent passes the component list on to the reader, while the
 * dummy gets neither a configuration nor the list.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.StandingStartStop {
	public class Factory : IComponentFactory {
		public string ClassName {
			get {
				// Drops the "MELSAVIA.Rig." prefix of the namespace.
				// "MELSAVIA.Rig.RegisterReaders.StandingStartStop" gives
				// "RegisterReaders.StandingStartStop".
				return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
			}
		}

		public override string ToString() {
			return ClassName;
		}

		public IComponent DummyComponent() {
			return new RegisterReader();
		}
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) {
			return new RegisterReader(cfg, components);
		}


		public IComponentCfg DefaultConfig() {
			// The default component name is "Man".
			return new RRCfg("Man", this);
		}
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component) {
			// The stored entity is read with the RRCfg serializer, so its data must be in RRCfg's
			// format.
			return ComponentCfgBase.CreateFromDbEntity(RRCfg.Serializer, component, this);
		}
	}
}
