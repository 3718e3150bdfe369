/*
 * Holds the XML-serialised settings of a junction symbol in the schematic: shape, position, size,
 * orientation, flip and label placement. Size is the one user-editable parameter, at index 0.
 * ParamName, ParamValues, ToString, ValidateParam and UpdateParam share that index; only ParamName
 * throws for other indexes, while the rest return a fallback. The named constructor gives a new
 * junction its shape, size M and a label offset of 25 by 22. Clone copies only the size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SchematicDrawing;
using Common;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Junction
{
    public class Configuration : ComponentCfgBase, IComponentCfg, IDrawingItem, IParamsProvider
    {
        /// <summary>
        /// Built once per type, when the class is first used, and returned by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(Configuration) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(
            IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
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
        /// Excluded from XML. On load, the parameterless constructor recreates it as an empty list.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        


        private string[] paramNames = new string[] { "Size" };
        public Configuration() : base() { this.GNodes = new List<GNode>(); }
        public Configuration(string name, IComponentFactory factory) : this() 
        {
            Name = name;
            this.Factory = factory;
            this.ParentName = String.Empty;
            this.Shape = Shape.Junction;
            this.InitializeAll();
        }
        public string ComponentName
        {
            get { return Name; }
        }
        public void InitializeAll()
        {
            this.Sz = Sz.M;
            this.LblX = 25;
            this.LblY = 22;
        }
        public string ParamName(int i)
        {
            // Indexes the array directly, so any index other than 0 throws
            // IndexOutOfRangeException.
            return paramNames[i];
        }
        public int ParamsCount()
        {
            return paramNames.Length;
        }
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                case 0: return new string[] { "None", "S", "M", "L", "XL" };
                default: return null;
            }
        }
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return this.Sz.ToString();
                default: break;
            }
            return String.Format("name={0} x={1} y={2} sz={3} orient={4}", Name, X.ToString(), Y.ToString(),
                Sz.ToString(), Orient.ToString());
        }
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    // Unrecognised text falls to Sz.None, just like "None", so a bad string does
                    // not leave the previous size in place.
                    this.Sz = str == "S" ? Sz.S :
                        str == "M" ? Sz.M :
                        str == "L" ? Sz.L :
                        str == "XL" ? Sz.XL :
                        Sz.None;
                    return CfgUpdateFlags.UpdateValue;
                default: break;
            }
            return CfgUpdateFlags.UpdateNone;
        }
        public bool ValidateParam(int i, string str, out string message)
        {
            message = String.Empty;
            switch (i)
            {
                // Accepts only the five listed strings. An unknown string breaks out to the "Size
                // is invalid" message.
                case 0: if (this.ParamValues(0).Contains(str))
                        return true;
                    break;
                default: message = "Invalid index";
                    return false;
            }
            message = this.ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(Configuration prms)
        {
            prms.Sz = Sz;
        }

        public IParamsProvider Clone()
        {
            // Only Sz is copied. Name, position, orientation, flip and label fields keep their
            // defaults in the clone.
            Configuration cfg = new Configuration();
            this.CopyContentTo(cfg);
            return cfg;
        }

        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
