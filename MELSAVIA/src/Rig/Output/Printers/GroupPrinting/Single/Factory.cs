/*
 * Connects the group printer to the component framework. It creates Printer instances, either
 * empty or from a config, and PrinterCfg configs, either as defaults or read from a database
 * Component through PrinterCfg.Serializer. ClassName strips "MELSAVIA.Rig." from the namespace, so
 * here it yields "Output.Printers.GroupPrinting.Single".
 */
using System.Collections.Generic;
using System;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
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
			// Default config names strip one more segment, so here the name is
			// "Printers.GroupPrinting.Single".
			return new PrinterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this);
		}
		
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component){
			return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
		}
	}
}
