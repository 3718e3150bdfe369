/*
 * Persistable configuration of a water meter: its name, factory and schematic placement.
 * WaterMeterCfgCtrl edits only the name. The procedure parameters live in a ProcParams object that
 * is excluded from XML and created with default values whenever an instance is constructed. The
 * runtime provider is that same object, so edits made through it change this configuration
 * directly.
 */
namespace MELSAVIA.Rig.WaterMeters.WaterMeter
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using MELSAVIA.Rig.Generic;

    using SchematicDrawing;
    using Common;

    /// <summary>
    /// Configuration for watermeter component.
    /// </summary>
    public class WaterMeterCfg : ComponentCfgBase, IComponentCfg, IDrawingItem
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(WaterMeterCfg) })[0];
        /// <summary>
        /// Excluded from this XML, so it always starts with the default values from
        /// CreateProcParamsProvider and can be replaced later.
        /// </summary>
        [XmlIgnoreAttribute]
        public ProcParams ProcParams; // Can be set dynamically

        /// <summary>
        /// Both constructors pass through here, so every instance starts with fresh default
        /// ProcParams and an empty GNodes list.
        /// </summary>
        private WaterMeterCfg()
        {
            this.ProcParams = this.CreateProcParamsProvider() as ProcParams;
            this.GNodes = new List<GNode>();
        }

        /// <summary>
        /// Sets the defaults a newly placed water meter gets: WaterM shape, size M, name "WM" and
        /// no parent.
        /// </summary>
        public WaterMeterCfg(IComponentFactory factory) : this()
        {
            this.Shape = Shape.WaterM;
            this.Sz = Sz.M;
            this.Factory = factory;
            this.Name = "WM";
            this.ParentName = string.Empty;
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new WaterMeterCfgCtrl();
        }

        public Shape Shape { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public Sz Sz { get; set; }

        public Orient Orient { get; set; }

        public bool Flip { get; set; }

        public int LblX { get; set; }

        public int LblY { get; set; }

        public Orient LblOrient { get; set; }

        /// <summary>
        /// Not serialized, so after loading it is the empty list created in the constructor.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }

        /// <summary>
        /// Returns the live object, not a copy.
        /// </summary>
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return this.ProcParams;
        }

        /// <summary>
        /// Each call creates a new initialized instance and does not store it; the constructor
        /// keeps the one it creates.
        /// </summary>
        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcParams(true);
        }

        /// <summary>
        /// The index is ignored; the output has two spaces after the name, for example "WM
        /// WaterM[0,0]".
        /// </summary>
        public string ToString(int i)
        {
            return $"{this.Name}  {this.Shape}[{this.X},{this.Y}]";
        }
    }
}
