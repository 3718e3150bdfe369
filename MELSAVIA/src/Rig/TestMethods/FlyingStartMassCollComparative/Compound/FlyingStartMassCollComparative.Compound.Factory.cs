/*
 * Builds the Compound variant's parts: a Component wrapping a given config, a placeholder
 * Component with no config, a default TestMethodCfg, or a TestMethodCfg rebuilt from a stored
 * component entity through TestMethodCfg.Serializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound
{
	public class Factory : IComponentFactory
	{
		#region IComponentFactory Members

		/// <summary>
		/// Drops the "MELSAVIA.Rig." prefix from this namespace, giving
		/// "TestMethods.FlyingStartMassCollComparative.Compound".
		/// </summary>
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Component();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Component(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			return new TestMethodCfg(
				GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length),
				this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) => 
			ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);

		#endregion
	}
}
