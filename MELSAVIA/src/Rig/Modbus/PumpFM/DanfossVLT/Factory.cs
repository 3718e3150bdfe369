using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    /// <summary>
    /// Makes the Danfoss VLT pumps (frequency converters) driven over a Modbus line.
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, like the other factories.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Pump();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Pump(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            return new PumpCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(PumpCfg.Serializer, component, this);
        }
    }
}
