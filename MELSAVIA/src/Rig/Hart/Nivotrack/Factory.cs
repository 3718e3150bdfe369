using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Hart.Nivotrack
{
    /// <summary>
    /// Factory of the NivoTrack level meter read over HART; the tank settings panel offers its
    /// entities for the level measurement.
    /// </summary>
    public class Factory : IComponentFactory
    {
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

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
            return new LevelMeter(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new LevelMeterCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(LevelMeterCfg.Serializer, component, this);
        }
    }
}
