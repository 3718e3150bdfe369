using System.Collections.Generic;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.Diverter
{
	#region Factory
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Strips "MELSAVIA.Rig.Uni." from the namespace, giving "Diverter", so the class name
		/// depends on the namespace prefix staying the same length.
		/// </summary>
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.Uni.".Length);

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Diverter();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Diverter(cfg, components);
		}

		public IComponentCfg DefaultConfig()
		{
			return new DiverterCfg(this);
		}

		/// <summary>
		/// Rebuilds a diverter config from its stored database entity using the shared XML
		/// serializer.
		/// </summary>
		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity<DiverterCfg>(DiverterCfg.Serializer, component, this);
		}
    }
	#endregion Factory
}
