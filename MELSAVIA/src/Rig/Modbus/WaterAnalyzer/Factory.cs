using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.WaterAnalyzer
{
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
		}

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Analyzer();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			// The component list is passed on to the analyzer.
			return new Analyzer(cfg, components);
		}

		public IComponentCfg DefaultConfig()
		{
			// The default name cuts 24 characters while ClassName cuts "MELSAVIA.Rig.", so the default name is a
			// shorter tail of the namespace.
			return new AnalyzerCfg(GetType().Namespace.Substring(24), this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(AnalyzerCfg.Serializer, component, this);
		}
	}
}
