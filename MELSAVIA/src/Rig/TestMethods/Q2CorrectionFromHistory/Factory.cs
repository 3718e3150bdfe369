/*
 * Creates Q2CorrectionFromHistory test-method components and their configs, and derives names from
 * the namespace. For MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory, ClassName is
 * TestMethods.Q2CorrectionFromHistory and the default config's name is Q2CorrectionFromHistory.
 */
using System.Collections.Generic;

using Config.Entities;


using MELSAVIA.Rig;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
	public class Factory : IComponentFactory
	{
		public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

		public override string ToString() { return ClassName; }

		public IComponent DummyComponent() { return new Component(); }

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Component(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			return new FromHistoryCfg(this, this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length));
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			// Stored configs are read back through the shared FromHistoryCfg.Serializer.
			return ComponentCfgBase.CreateFromDbEntity(FromHistoryCfg.Serializer, component, this);
		}


	}
}
