/*
 * Same factory pattern for this namespace: it creates Printer components and PrinterCfg configs,
 * including ones read from a database Component. ClassName yields "Output.Printers.Label".
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.Label
{
	public class Factory : IComponentFactory
	{
		public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

		override public string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Printer();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Printer(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			// Default configs are named "Printers.Label".
			return new PrinterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this);
		}
		
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component){
			return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
		}
	}
}
