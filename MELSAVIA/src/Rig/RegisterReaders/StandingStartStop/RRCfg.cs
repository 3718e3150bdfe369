/*
 * Configuration of a StandingStartStop register reader, a child component whose parent name is set
 * to "UniCB" at creation. Besides its name and parent it holds only the procedure parameters in
 * RRProcParams, which stay out of its XML. RRCfgCtrl edits the name and the parent.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.StandingStartStop {

	public class RRCfg : ComponentCfgBase, IChildComponentCfg, IComponentCfg {
		public static XmlSerializer Serializer =
				XmlSerializer.FromTypes(new[] {
					typeof(RRCfg)
				})[0]
			;
		public override XmlSerializer GetSerializer() {
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) {
			return new RRCfgCtrl();
		}


		[XmlIgnore]
		public RRProcParams ProcParams;


		public override IParamsProvider GetRuntimeProcParamsProvider() {
			return this.ProcParams;
		}
		public override IParamsProvider CreateProcParamsProvider() {
			return new RRProcParams(true);
		}

		/// <summary>
		/// Every instance starts with initialized procedure parameters, so PulsesPerLtr is 1.
		/// </summary>
		private RRCfg() {
			this.ProcParams = new RRProcParams(true);
		}
		public RRCfg(string name, IComponentFactory factory) : this() {
			Name = name;
			this.Factory = factory;
			ParentName = "UniCB";
		}

		/// <summary>
		/// Ignores the index, and an empty parent shows as "-".
		/// </summary>
		public string ToString(int i) {
			return string.Format("Name={0}, Parent={1}",
				Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName);
		}
	}
}
