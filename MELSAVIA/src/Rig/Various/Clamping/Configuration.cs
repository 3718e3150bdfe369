/*
 * Holds the settings of a clamping component. Its two parameters are a bit number and an inverted
 * flag, and it also keeps drawing position, size, orientation and label placement, all serialized
 * to XML through one shared serializer. The named constructor fills drawing defaults and then
 * calls InitializeAll for the parameter defaults. A generic parameter editor reaches the two
 * parameters by index through ParamName, ParamsCount, ParamValues, ToString(int), ValidateParam
 * and UpdateParam, where index 0 is BitNr and index 1 is Inverted. UpdateParam parses without
 * checks, so text that ValidateParam would reject can make it throw.
 */
namespace MELSAVIA.Rig.Various.Clamping
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Rig.Generic;
    using Common;
    using SchematicDrawing;
    using Resources;

    public class Configuration : ComponentCfgBase, IComponentCfg, IRouteBasedDrawingItem, IParamsProvider
    {
        /// <summary>
        /// Built once through FromTypes and reused both by GetSerializer and by the factory's
        /// loader for stored entities.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(Configuration) })[0];

        // Config parameters
        public int BitNr { get; set; }
        public bool Inverted { get; set; }

        // IDrawingItem implementation:
        public Shape Shape { get; set; }
        public int X { get; set; } // Top left corner
        public int Y { get; set; } // Top left corner
        public Sz Sz { get; set; }
        public Orient Orient { get; set; }
        public bool Flip { get; set; }

        // Label
        public int LblX { get; set; }
        public int LblY { get; set; }
        public Orient LblOrient { get; set; }

        // IRouteBasedDrawingItem implementation:
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        [XmlIgnore]
        public IList<GEdge> EdgesToSet { get; set; }

        /// <summary>
        /// Display names by index; this order fixes the index that every other parameter method
        /// uses.
        /// </summary>
        private string[] paramNames = new[] { "Bit number", "Inverted" };


        // Constructors
        public Configuration()
        {
            // Both lists start empty here, and the named constructor chains to this one, so every
            // instance has non-null lists, including ones the XmlSerializer creates.
            GNodes = new List<GNode>();
            EdgesToSet = new List<GEdge>();
        }

        public Configuration(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            ParentName = string.Empty;
            Factory = factory;

            // Shape, position
            Shape = Shape.Clamping;
            Sz = Sz.XL;
            LblX = 43;
            LblY = 22;

            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        /// <summary>
        /// Resets only the two parameters, not the drawing fields; the default 97 lies inside the 1
        /// to 254 range that ValidateParam accepts.
        /// </summary>
        public void InitializeAll()
        {
            BitNr = 97;
            Inverted = false;
        }

        public string ParamName(int i)
        {
            // Throws IndexOutOfRangeException for any i outside 0 and 1.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int paramIdx)
        {
            // Returns null for index 0 and for any unknown index, so callers must handle null;
            // only Inverted offers a fixed list of the localized yes and no texts.
            switch (paramIdx)
            {
                case 0: // BitNr not used
                    break;
                case 1: // Inverted
                    return new[] { Strings.yes, Strings.no };
            }

            return null;
        }

        public string ToString(int i)
        {
            // Index -1, like any index other than 0 or 1, gives the name, position, size and
            // orientation summary; the components' ToString methods pass -1.
            switch (i)
            {
                case 0:
                    return BitNr.ToString();
                case 1:
                    return Inverted ? Strings.yes : Strings.no;
                default:
                    return string.Format("name={0} x={1} y={2} sz={3} orient={4}",
                        Name, X, Y, Sz, Orient);
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws on non-numeric or overflowing text and accepts values
                    // outside 1 to 254, so this range is enforced only by ValidateParam.
                    BitNr = int.Parse(str);
                    return CfgUpdateFlags.Screen;
                case 1:
                    // Any text other than the exact localized yes string, null included, sets
                    // false.
                    Inverted = str == Strings.yes;
                    return CfgUpdateFlags.Screen;
            }
            return CfgUpdateFlags.Nothing;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    int iVal;
                    // Example: "97" passes, while "0", "255" or "abc" fall through to the generic
                    // "is invalid" message.
                    if (int.TryParse(str, out iVal) && iVal >= 1 && iVal <= 254)
                        return true;
                    break;
                case 1:
                    // Accepts only the exact localized yes or no text, with case and spacing as
                    // given.
                    if (ParamValues(i).Contains(str))
                        return true;
                    break;
                default:
                    // Returns before the ParamName call below, which would throw for an unknown
                    // index.
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(Configuration prms)
        {
            prms.BitNr = BitNr;
            prms.Inverted = Inverted;
        }

        // IParamsProvider implementation:
        public IParamsProvider Clone()
        {
            // The clone starts from the parameterless constructor and receives only BitNr and
            // Inverted, so its Name, Factory and drawing fields keep their defaults.
            Configuration clone = new Configuration();
            this.CopyContentTo(clone);
            return clone;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true; // NOT used
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public Rig.Generic.IComponentCfgCtrl GetControl(
            IList<Config.Entities.Component> cmpntEntities)
        {
            // cmpntEntities is not used; the control is built from this configuration alone.
            return new Configs.ParamsProvider.ComponentCfgCtrl(this);
        }
    }
}
