/*
 * Holds the settings of a scale component: serial port parameters, capacity and empty thresholds,
 * the drain valve name and time, buoyancy and calibration data, and where and how the scale is
 * drawn on a schematic. The settings are written and read as XML through one shared XmlSerializer,
 * which GetSerializer returns. GNodes and the two measured-value limits are marked XmlIgnore, so
 * they are left out of that XML. The public constructor first runs the parameterless one, which
 * creates the GNodes list, and then fills in the defaults.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using SchematicDrawing;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
    public class BalanceCfg : ComponentCfgBase, IScaleCfg, IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// FromTypes returns one serializer per type in the array; index 0 is the one for
        /// BalanceCfg. It is built once and shared by every instance through GetSerializer.
        /// </summary>
        static public System.Xml.Serialization.XmlSerializer Serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(BalanceCfg) })[0];

        public int ComPortNr;
        public int BaudRate;
        public System.IO.Ports.Parity Parity;
        public int DataBits;
        public System.IO.Ports.StopBits StopBits;
        public System.IO.Ports.Handshake Handshake;


        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }


        /// <summary>
        /// The entities list is not read; each call creates a new BalanceCfgCtrl.
        /// </summary>
        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new BalanceCfgCtrl();
        }

        #region "IScaleCfg"
        public double Capacity { get; set; }
        public double Empty { get; set; }
        public double EmptyUp { get; set; }

        public string Evaporation { get; set; }

        public string DrainValve { get; set; }
        public int DrainTimeSec { get; set; }
        public ActionA1D ActionAfter1stDraining { get; set; }

        public float BuoyancyTemp { get; set; }
        public float BuoyancyPress { get; set; }
        public float BuoyancyHumi { get; set; }
        public float WeightStandardDensity { get; set; }
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion

        #region "IDrawingItem"
        public Shape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public Sz Sz { get; set; }
        public Orient Orient { get; set; }
        public bool Flip { get; set; }
        public int LblX { get; set; }
        public int LblY { get; set; }
        public Orient LblOrient { get; set; }
        public int MsrdX { get; set; }
        public int MsrdY { get; set; }
        public Orient MsrdOrient { get; set; }
        public string MsrdFormat { get; set; }
        public Common.Unit MsrdUnit { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public double MsrdValLimLo { get { return 0.0; } set { } }
        [System.Xml.Serialization.XmlIgnore]
        public double MsrdValLimHi { get { return this.Capacity; } set { } }

        #endregion



        /// <summary>
        /// GNodes starts as an empty list, so it is not null after construction; the public
        /// constructor runs this first through this().
        /// </summary>
        BalanceCfg()
        {
            GNodes = new List<GNode>();
        }

        public BalanceCfg(IComponentFactory factory)
            : this()
        {
            Shape = Shape.Scale;
            Sz = Sz.S;
            // This composite format shows three decimals, so 12.3456 is displayed as "12.346".
            MsrdFormat = "{0:F3}";
            MsrdUnit = Common.Unit.KiloGram;
            this.Factory = factory;
            Name = "WT1";
            ParentName = string.Empty;

            // The default serial settings are COM3, 2400 baud, 7 data bits, even parity, one stop
            // bit and XOn/XOff handshake.
            ComPortNr = 3;
            BaudRate = 2400;
            Parity = System.IO.Ports.Parity.Even;
            DataBits = 7;
            StopBits = System.IO.Ports.StopBits.One;
            Handshake = System.IO.Ports.Handshake.XOnXOff;
            // ToString prints these three values in kg, with a default capacity of 200, empty at
            // 20 and emptyUp at 2.
            Capacity = 200;
            Empty = 20;
            EmptyUp = 2;
            DrainValve = "VB1";
            DrainTimeSec = 180;
            BuoyancyTemp = 20;
            BuoyancyPress = 1;
            BuoyancyHumi = 40;
        }


        /// <summary>
        /// The parameter i is not used. The method formats one line such as "Name=WT1, 200kg,
        /// empty=20kg, emptyUp=2kg, drainVlv=VB1, drainTm=180s, Com3, 2400Bd, 7-bits, ...".
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, {1}kg, empty={2}kg, emptyUp={3}kg, drainVlv={4}, drainTm={5}s, Com{6}, {7}Bd, {8}-bits, parity={9}, stopBits={10}, {11}",
                Name, Capacity, Empty, EmptyUp, DrainValve, DrainTimeSec, ComPortNr, BaudRate, DataBits, Parity, StopBits, Handshake);
        }
    }
}
