/*
 * Holds a tank selector's configuration: the parent output module's name and the names of the five
 * temperature controllers that TankSelector looks up when it is built. The configuration is read
 * and written as XML through a static XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;
using MELSAVIA.Rig.Generic;
using Common;


namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public class TankSelectorCfg : ComponentCfgBase, IChildComponentCfg
    {
        /// <summary>
        /// Defaults name the component TankSelector and its parent QuidoRS; the TankSelector
        /// constructor requires that parent to exist.
        /// </summary>
        private TankSelectorCfg()
        {
            Name = "TankSelector";
            ParentName = "QuidoRS";
        }

        public TankSelectorCfg(IComponentFactory factory):this()
        {
            Factory = factory;
        }
        public string HotWaterHeating;
        public string HotWaterCooling;
        public string WarmWaterHeating;
        public string WarmWaterCooling;
        public string ColdWaterCooling;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new TankSelectorCfgCtrl();
        }

        /// <summary>
        /// The argument is ignored. Null or empty names print as '-', and the parent name appears
        /// under the label DigOut.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, DigOut={1}, Hot heating={2}, Hot cooling={3}, Warm heating={4}, Warm cooling={5}, Cold cooling={6}",
                Name,
                string.IsNullOrEmpty(ParentName) ? "-" : ParentName,
                string.IsNullOrEmpty(HotWaterHeating) ? "-" : HotWaterHeating,
                string.IsNullOrEmpty(HotWaterCooling) ? "-" : HotWaterCooling,
                string.IsNullOrEmpty(WarmWaterHeating) ? "-" : WarmWaterHeating,
                string.IsNullOrEmpty(WarmWaterCooling) ? "-" : WarmWaterCooling,
                string.IsNullOrEmpty(ColdWaterCooling) ? "-" :ColdWaterCooling);
        }

        /// <summary>
        /// FromTypes returns one serializer per type passed, so element 0 is the serializer for
        /// TankSelectorCfg; Factory uses it to rebuild configs from entities.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[]
                    {
                        typeof(TankSelectorCfg)
                    })[0];
    }
}
