namespace MELSAVIA.Rig.WaterMeters.WaterMeter
{
    using System.Collections.Generic;

    using MELSAVIA.Rig.Generic;
    using Component = Config.Entities.Component;

    /// <summary>
    /// Factory class for water meters.
    /// </summary>
    public class WaterMeterFactory : IComponentFactory
    {
        public string ClassName => "WaterMeter";

        public override string ToString()
        {
            return this.ClassName;
        }

        public IComponent DummyComponent()
        {
            return new WaterMeter();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new WaterMeter(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new WaterMeterCfg(this);
        }

        /// <summary>
        /// Creates configuration data from the database entity.
        /// </summary>
        /// <param name="component">An instance of the Component entity that represents watermeter.</param>
        /// <returns>Instance of WaterMeterCfg.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            // Uses the config serializer, which skips ProcParams; the parameters stay at their
            // defaults until they are loaded separately.
            return ComponentCfgBase.CreateFromDbEntity(WaterMeterCfg.Serializer, component, this);
        }
    }
}
