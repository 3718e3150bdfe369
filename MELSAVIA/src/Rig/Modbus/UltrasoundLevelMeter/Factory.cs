/*
 * Creates the ultrasound level meter's components and configs for the component framework.
 * ClassName is the namespace with "MELSAVIA.Rig." cut off, so it reads
 * "Modbus.UltrasoundLevelMeter". Stored components are rebuilt from their database entity with the
 * config type's shared XML serializer.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter
{
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
		}

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new LevelMeter();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new LevelMeter(cfg, components);
		}

		public IComponentCfg DefaultConfig()
		{
			return new LevelMeterCfg(this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(LevelMeterCfg.Serializer, component, this);
		}
	}
}
