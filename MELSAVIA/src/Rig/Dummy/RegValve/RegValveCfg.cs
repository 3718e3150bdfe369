/*
 * Holds the dummy regulating valve's configuration: its category and where and how it is drawn on
 * the schematic. It is stored as XML through the shared serializer and edited in a
 * RegulValveCfgCtrl.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using SchematicDrawing;

namespace MELSAVIA.Rig.Dummy.RegValve
{
    public class RegValveCfg : ComponentCfgBase, IComponentCfg, IDrawingItem
    {
        /// <summary>
        /// Built once for the type and shared by GetSerializer and by the factory's
        /// CmpntCfgFromCmpntEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RegValveCfg) })[0];
        public ValveCategory Category;

        public override XmlSerializer GetSerializer()
        {
            return RegValveCfg.Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new RegulValveCfgCtrl();
        }

        public SchematicDrawing.Shape Shape { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public SchematicDrawing.Sz Sz { get; set; }

        public SchematicDrawing.Orient Orient { get; set; }

        public bool Flip { get; set; }

        public int LblX { get; set; }

        public int LblY { get; set; }

        public SchematicDrawing.Orient LblOrient { get; set; }

        /// <summary>
        /// XmlIgnore keeps the node list out of the stored XML; the private constructor starts it
        /// as an empty list.
        /// </summary>
        [XmlIgnore]
        public IList<SchematicDrawing.GNode> GNodes { get; set; }

        private RegValveCfg()
        {
            GNodes = new List<GNode>();
        }

        /// <summary>
        /// X, Y, the label position, Orient, LblOrient and Flip keep their type defaults here; only
        /// name, factory, category, shape and size are set.
        /// </summary>
        public RegValveCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            Category = ValveCategory.Output;
            Shape = SchematicDrawing.Shape.RegV;
            Sz = SchematicDrawing.Sz.M;
        }

        // Get string representation of component parameter, i
        public string ToString(int i)
        {
            // The index is ignored: every call gives name, shape and position, for example "VR
            // RegV[0,0]" for a default configuration.
            return string.Format("{0} {1}[{2},{3}]", Name,
                Shape, X, Y);
        }
    }
}
