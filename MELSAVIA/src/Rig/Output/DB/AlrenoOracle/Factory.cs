using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	/// <summary>
	/// Creates the Oracle database link and its config.
	/// </summary>
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// The name is the namespace with its "MELSAVIA.Rig." prefix dropped:
		/// "Output.DB.AlrenoOracle".
		/// </summary>
		public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

		public override string ToString() { return ClassName; }

		public IComponent DummyComponent() { return new Database(); }

		/// <summary>
		/// The component list is ignored; the database link needs only its own configuration.
		/// </summary>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Database(cfg); }

		/// <summary>
		/// New configurations start with the name "AlrenoOracle" and the default connections.
		/// </summary>
		public IComponentCfg DefaultConfig() { return new DatabaseCfg("AlrenoOracle", this); }

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(DatabaseCfg.Serializer, component, this); }
	}
}
