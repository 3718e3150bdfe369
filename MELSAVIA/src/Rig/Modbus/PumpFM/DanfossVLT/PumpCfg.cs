/*
 * Holds a Modbus pump's settings: bus address, switching delay, control-board bit and schematic
 * symbol fields, kept as XML through one shared serializer. The public constructor used by the
 * factory runs the private one first, then fills in the defaults. GetControl returns a new
 * PumpCfgCtrl for editing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using Unit = global::Common.Unit;

namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    /// <summary>
    /// Settings of a Danfoss VLT pump on a Modbus line: its bus address, the control board bit
    /// that routes it, the delay after switching, and its symbol with the setpoint in the
    /// schematic view; kept as XML.
    /// </summary>
    public class PumpCfg : ComponentCfgBase, IChildComponentCfg, IRouteBasedDrawingItem, IDrawingItemWithSetpoint
    {
        #region Fields

        // start of serialization
        public int Delay;
        /// <summary>
        /// Pump uses this byte as the first telegram byte and as its index into the Modbus line's
        /// ComponentNames and ReceivedTelegrams.
        /// </summary>
        public byte ModbusAddress;
        // end of serialization

        #endregion

        #region Constructor

        private PumpCfg() : base()
        {
            // These lists are XmlIgnore, so they are created here rather than read back from XML.
            GNodes = new List<GNode>();
            EdgesToSet = new List<GEdge>();
        }

        public PumpCfg(IComponentFactory factory) : this()
        {
            Shape = Shape.PumpFM;
            Sz = Sz.M;
            SetpFormat = "{0:F0} %";
            SetpUnit = Unit.Percent;

            Name = "Pump-Danfoss";
            Factory = factory;
            ParentName = "Modbus";
            // ToString prints Delay with an "s" suffix, so it is in seconds.
            Delay = 1;
            ModbusAddress = 1;
        }

        #endregion

        public string ToString(int i)
        {
            return string.Format("Name={0}, Parent={1}, Address={2}, Bit={3}, Delay={4}s",
                Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName, ModbusAddress, BitNr, Delay);
        }

        #region IComponentCfg

        /// <summary>
        /// Built once and shared; the factory passes it to CreateFromDbEntity to rebuild a config
        /// from its database entity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PumpCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new PumpCfgCtrl();
        }

        #endregion

        #region IRouteBasedDrawingItem Members

        /// <summary>
        /// Pump.Initialize shifts a UInt128 one left by this value, so 0 to 127 selects a single
        /// bit of the control board route.
        /// </summary>
        public int BitNr { get; set; }
        public bool Inverted { get; set; }
        public Shape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public Sz Sz { get; set; }
        public Orient Orient { get; set; }
        public bool Flip { get; set; }
        public int LblX { get; set; }
        public int LblY { get; set; }
        public Orient LblOrient { get; set; }
        public int SetpX { get; set; }
        public int SetpY { get; set; }
        public Orient SetpOrient { get; set; }
        public string SetpFormat { get; set; }
        public Unit SetpUnit { get; set; }
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        [XmlIgnore]
        public IList<GEdge> EdgesToSet { get; set; }

        #endregion
    }
}
