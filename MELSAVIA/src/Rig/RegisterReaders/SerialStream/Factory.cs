/*
 * Builds SerialStream components and their SerialStreamCfg settings. It gives a default config,
 * rebuilds a config from a stored database entity through the shared XML serializer, and creates
 * components with or without a config. The class name it reports is its namespace without the
 * common prefix.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.SerialStream {
	public class Factory : IComponentFactory {
		public string ClassName {
			get {
				// Drops the "MELSAVIA.Rig." prefix of the namespace.
				// "MELSAVIA.Rig.RegisterReaders.SerialStream" gives
				// "RegisterReaders.SerialStream".
				return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
			}
		}

		public override string ToString() {
			return ClassName;
		}

		public IComponent DummyComponent() {
			return new SerialStream();
		}
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) {
			return new SerialStream(cfg);
		}


		public IComponentCfg DefaultConfig() {
			return new SerialStreamCfg("SerialStream", this);
		}
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component) {
			return ComponentCfgBase.CreateFromDbEntity(SerialStreamCfg.Serializer, component, this);
		}
	}
}
