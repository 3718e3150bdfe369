/*
 * Builds simulated scale Components, either bare or with a configuration, and name-only
 * TestMethodCfg configurations, either defaulted or read from a stored entity.
 */
using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.Balance
{
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// For this namespace this gives "Dummy.Balance".
		/// </summary>
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

		public override string ToString() => ClassName;

		public IComponent DummyComponent() => new Component();

		/// <summary>
		/// The components list is not used.
		/// </summary>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) => new Component(cfg);

		/// <summary>
		/// Like the diverter, the scale uses the name-only TestMethodCfg as its configuration.
		/// </summary>
		public IComponentCfg DefaultConfig() => new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Dummy.".Length), this);

		/// <summary>
		/// Uses TestMethodCfg's serializer, the same type that DefaultConfig creates.
		/// </summary>
		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) => ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);

	}
}
