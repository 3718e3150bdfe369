using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters
{
	/// <summary>
	/// Factory for the heat-meter variant, which uses this namespace's own TestMethodCfg.
	/// </summary>
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get
			{
				// Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name.
				return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
			}
		}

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
			// Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace, keeping the ".HeatMeters" suffix in
			// the default name.
			return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
		}

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
	}
}
