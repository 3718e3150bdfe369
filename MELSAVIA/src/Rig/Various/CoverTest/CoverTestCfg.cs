/*
 * Holds the stored settings of one cover test and exposes them to a parameter editor by index,
 * where 0 is the route bit, 1 the inverted flag, 2 the message and 3 to 6 the four bypass groups.
 * ParamName, ParamValues, ToString(int), UpdateParam and ValidateParam all share this numbering.
 * UpdateParam does no checking of its own, so ValidateParam has to accept a text before it is
 * applied. XmlSerializer stores the public properties and fields, while the node and edge lists
 * are skipped. Clone copies only the indexed parameters into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using SchematicDrawing;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;
using GID = Common.GID;

namespace MELSAVIA.Rig.Various.CoverTest
{
    public class CoverTestCfg : ComponentCfgBase, IComponentCfg, IRouteBasedDrawingItem, IParamsProvider
    {
        /// <summary>
        /// Built once and shared by every instance, and GetSerializer hands out this same object.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(CoverTestCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        public IComponentCfgCtrl GetControl
            (System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// Route bit index, accepted only in 0..127 by ValidateParam.
        /// </summary>
        public int BitNr { get; set; }
        public bool Inverted { get; set;}
        
        /// <summary>
        /// These are schematic layout values. They are persisted, but they are not part of the
        /// indexed parameter list.
        /// </summary>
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
        /// Not persisted. The constructor starts both lists empty.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        [XmlIgnore]
        public IList<GEdge> EdgesToSet { get; set; }

        /// <summary>
        /// This order sets the index used by every indexed method below. A new entry needs matching
        /// cases in ParamValues, ToString, UpdateParam and ValidateParam.
        /// </summary>
        private string[] paramNames = new string[] { 
            "Route bit number", "Inverted", "Message when open", 
            "Group 1 to bypass cover test", 
            "Group 2 to bypass cover test", 
            "Group 3 to bypass cover test", 
            "Group 4 to bypass cover test"};
        /// <summary>
        /// Public fields, so XmlSerializer stores them with the properties.
        /// </summary>
        public string Message;
        public GID BypassGroup1;
        public GID BypassGroup2;
        public GID BypassGroup3;
        public GID BypassGroup4;

        /// <summary>
        /// Used by the named constructor and by Clone. It sets only the two lists, so the
        /// parameters keep their type defaults until they are copied or initialized.
        /// </summary>
        private CoverTestCfg() : base() 
        {
            this.GNodes = new List<GNode>();
            this.EdgesToSet = new List<GEdge>();
        }

        public CoverTestCfg(string name, IComponentFactory factory) : this() 
        { 
            this.Shape = Shape.Cover;
            this.Sz = Sz.XL;
            this.Name = name;
            this.Factory = factory;
            this.ParentName = String.Empty;
            // Runs after Shape, Sz and Name are set, so a new config starts with the default
            // parameters.
            this.InitializeAll();
        }
        public string ComponentName
        {
            get { return this.Name; }
        }
        public void InitializeAll()
        {            
            // The default group list allows only GID.Devel to bypass, with the other three slots
            // disabled.
            this.BitNr = 119;
            this.Inverted = false;
            this.Message = Strings.Close_the_cover;
            this.BypassGroup1 = GID.Devel;
            this.BypassGroup2 = GID.NULL;
            this.BypassGroup3 = GID.NULL;
            this.BypassGroup4 = GID.NULL;
        }

        /// <summary>
        /// An index outside 0 to 6 throws IndexOutOfRangeException from the array, unlike the
        /// indexed methods that fall back to a default case.
        /// </summary>
        public string ParamName(int i) { return this.paramNames[i]; }
        public int ParamsCount() { return this.paramNames.Length; }
        public ICollection<string> ParamValues(int i)
        {
            // Returns null for index 2 and for unknown indices, so ValidateParam must not call
            // this method for those.
            switch (i)
            {
                // Bit number and message are free input, so no value list is offered.
                case 0: break;
                // The localized yes is also the only text that UpdateParam maps to true.
                case 1: return new string[] { 
                    Strings.yes,
                    Strings.no};
                // List order: NULL first, then every GID from L1 up to but excluding NULL - 1.
                // This relies on those GIDs being contiguous.
                case 3: case 4: case 5: case 6:
                    ICollection<string> bypassGroups = new List<string>();
                    bypassGroups.Add(GID.NULL.ToString());
                    for (GID gid = GID.L1; gid < GID.NULL - 1; ++gid)
                    {
                        bypassGroups.Add(gid.ToString());
                    }
                    return bypassGroups;
                default: break;
            }
            return null;
        }
        /// <summary>
        /// Any index outside 0 to 6 gives a summary line. CoverTest passes -1, so a config named
        /// Cover1 with defaults gives "Cover1 Bit=119, Inv=False, Message=" plus the message. Here
        /// the bool prints as True or False, not in the localized yes/no form.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return this.BitNr.ToString();
                case 1: return this.Inverted ? Strings.yes : Strings.no;
                case 2: return this.Message;
                case 3: return this.BypassGroup1.ToString();
                case 4: return this.BypassGroup2.ToString();
                case 5: return this.BypassGroup3.ToString();
                case 6: return this.BypassGroup4.ToString();
                default: break;
            }
            return String.Format("{0} Bit={1}, Inv={2}, Message={3}", this.Name, this.BitNr, this.Inverted, this.Message);
        }
        /// <summary>
        /// An unknown index changes nothing and returns UpdateNone.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // Throws on non-numeric text, so ValidateParam must pass first.
                case 0: this.BitNr = int.Parse(str);
                    return CfgUpdateFlags.UpdateValue;
                // Any text other than the localized yes, including a different language's yes,
                // gives false.
                case 1: this.Inverted = str == Strings.yes;
                    return CfgUpdateFlags.UpdateValue;
                case 2: this.Message = str;
                    return CfgUpdateFlags.UpdateValue;
                // Text matching no listed group, including the NULL name, disables this slot.
                case 3:
                    for (GID gid = GID.L1; gid < GID.NULL - 1; ++gid)
                    {
                        if (gid.ToString() == str)
                        {
                            this.BypassGroup1 = gid;
                            return CfgUpdateFlags.UpdateValue;
                        }
                    }
                    this.BypassGroup1 = GID.NULL;
                    return CfgUpdateFlags.UpdateValue;
                // Cases 4 to 6 repeat the case 3 lookup, each for its own slot.
                case 4:
                    for (GID gid = GID.L1; gid < GID.NULL - 1; ++gid)
                    {
                        if (gid.ToString() == str)
                        {
                            this.BypassGroup2 = gid;
                            return CfgUpdateFlags.UpdateValue;
                        }
                    }
                    this.BypassGroup2 = GID.NULL;
                    return CfgUpdateFlags.UpdateValue;
                case 5:
                    for (GID gid = GID.L1; gid < GID.NULL - 1; ++gid)
                    {
                        if (gid.ToString() == str)
                        {
                            this.BypassGroup3 = gid;
                            return CfgUpdateFlags.UpdateValue;
                        }
                    }
                    this.BypassGroup3 = GID.NULL;
                    return CfgUpdateFlags.UpdateValue;
                case 6:
                    for (GID gid = GID.L1; gid < GID.NULL - 1; ++gid)
                    {
                        if (gid.ToString() == str)
                        {
                            this.BypassGroup4 = gid;
                            return CfgUpdateFlags.UpdateValue;
                        }
                    }
                    this.BypassGroup4 = GID.NULL;
                    return CfgUpdateFlags.UpdateValue;
                default: break;
            }
            return CfgUpdateFlags.UpdateNone;
        }
        public bool ValidateParam(int i, string str, out string message)
        {
            // Stays empty when the text is accepted.
            message = String.Empty;
            switch (i)
            {
                case 0: int bitNr;
                    if (Int32.TryParse(str, out bitNr))
                    {
                        // Upper limit 127 keeps the shift in Initialize inside the 128-bit mask.
                        if (bitNr >= 0 && bitNr <= 127)
                            return true;
                    }
                    break;
                case 1: case 3: case 4: case 5: case 6:
                    // The group list starts with the NULL name, so choosing NULL passes here, and
                    // UpdateParam then disables that slot.
                    if (this.ParamValues(i).Contains(str))
                        return true;
                    break;
                // Any message, including an empty one, is accepted.
                case 2:
                    return true;
                // Returns early because ParamName would throw for an index outside the name array.
                default: message = "Invalid index";
                    return false;
            }
            // For example, index 0 with "128" gives "Route bit number is invalid".
            message = this.ParamName(i) + " is invalid";
            return false;
        }
        
        /// <summary>
        /// Only parameters are copied. Shape, position and the runtime node and edge lists are not.
        /// </summary>
        private void CopyContentTo(CoverTestCfg prms)
        {
            prms.BitNr = this.BitNr;
            prms.Inverted = this.Inverted;
            prms.Message = this.Message;
            prms.BypassGroup1 = this.BypassGroup1;
            prms.BypassGroup2 = this.BypassGroup2;
            prms.BypassGroup3 = this.BypassGroup3;
            prms.BypassGroup4 = this.BypassGroup4;
        }
        
        public IParamsProvider Clone()
        {
            // The copy gets empty node and edge lists from the private constructor. Its Name,
            // Factory and drawing values keep their defaults.
            CoverTestCfg cfg = new CoverTestCfg();
            this.CopyContentTo(cfg);
            return cfg;
        }

        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
