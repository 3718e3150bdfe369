using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Makes the Quido RS relay boards that hang on a Modbus line (outputs, optional inputs and
    /// watchdog bit).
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
            return new QuidoRS();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new QuidoRS(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            return new QuidoRSCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(QuidoRSCfg.Serializer, component, this);
        }
    }
}
