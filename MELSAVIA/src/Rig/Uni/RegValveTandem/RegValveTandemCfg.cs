/*
 * Configuration of a valve tandem, saved and loaded as XML through one shared serializer; the
 * public fields are the stored settings, and the named constructor fills them with defaults.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.RegValve;


namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    /// <summary>
    /// Regulation valve configuracion
    /// </summary>
    public class RegValveTandemCfg : ComponentCfgBase, IChildComponentCfg
    {
        public ValveCategory Category;

        /// <summary>
        /// Component names that RegValveTandem's constructor looks up; both must name Uni
        /// regulation valves.
        /// </summary>
        public string RegulValveName;
        public string FixedRVName;
        /// <summary>
        /// Percentage held by the fixed valve, widened by ±3 into a band in
        /// RegValveTandem.Initialize.
        /// </summary>
        public float FixedRVPosition;
        public bool StoredPositionReuse;
        public int FlowStableSec;

        /// <summary>
        /// Built once for this type and returned by every GetSerializer call.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RegValveTandemCfg) })[0];

        public override XmlSerializer GetSerializer()
        { return Serializer; }

        //cfg control factory
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new RegValveTandemCfgCtrl();
        }

        private RegValveTandemCfg()
        { }

        public RegValveTandemCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            // Empty parent name; the defaults name the valves RV1 and RV2, hold the fixed one at
            // 50% and need 5 stable steps.
            ParentName = string.Empty;

            Category = ValveCategory.Output;

            RegulValveName = "RV1";
            FixedRVName = "RV2";
            FixedRVPosition = 50;
            StoredPositionReuse = false;
            FlowStableSec = 5;
        }
        
        public string ToString(int i)
        {
            return $"Name={Name}, RegulVName={RegulValveName}, FixedRVName={FixedRVName}, FixedRVPos={FixedRVPosition.ToString("F0")}%, PosReuse={StoredPositionReuse}, FlowStable={FlowStableSec}s";
        }
    }
}
