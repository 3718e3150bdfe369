using System.Collections.Generic;
using Common;
using log4net;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
	public class Factory : IComponentFactory {
		/// <summary>
		/// The name is the namespace with its "MELSAVIA.Rig." prefix dropped.
		/// "MELSAVIA.Rig.Output.DB.ProductionTracing" gives "Output.DB.ProductionTracing", so
		/// moving the class renames it.
		/// </summary>
		public string ClassName {get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }}
		public override string ToString() { return ClassName; }
		public IComponent DummyComponent() {return new Tracing();}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Tracing(cfg); }

		/// <summary>
		/// New configurations start with the name "ProductionTracing".
		/// </summary>
		public IComponentCfg DefaultConfig() { return new MonitoringCfg("ProductionTracing", this); }

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(MonitoringCfg.Serializer, component, this); }
	}
}
