/*
 * Holds the XML-serialised settings for pipes in the schematic: a size and an array of pipe
 * strings. Size is the one editable parameter, at index 0. Valid sizes are the Sz members from S
 * to XL, matched by their enum names in both ValidateParam and UpdateParam. Unlike the junction
 * and knee configurations, it does not implement IDrawingItem. Clone copies the size and makes a
 * fresh copy of the Pipes array.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using SchematicDrawing;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Pipes
{
    public class Configuration: ComponentCfgBase, IComponentCfg, IParamsProvider
    {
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

        public SchematicDrawing.Sz Sz { get; set; }
        public string[] Pipes { get; set; }

        private string[] paramNames = new string[] { "Size" };

        /// <summary>
        /// Leaves Pipes null. The named constructor or InitializeAll set it to an empty array.
        /// </summary>
        public Configuration() : base() { }

        public Configuration(string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.ParentName = String.Empty;
            this.Factory = factory;
            this.Sz = Sz.S;
            this.Pipes = new string[0];
        }
        public string ComponentName
        {
            get { return this.Name; }
        }
        public void InitializeAll()
        {
            this.Sz = SchematicDrawing.Sz.S;
            this.Pipes = new string[0];
        }

        public string ParamName(int i)
        {
            return this.paramNames[i];
        }
        public int ParamsCount()
        {
            return this.paramNames.Length;
        }
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                // There is no "None" entry, so Sz.None cannot be chosen through the parameter
                // list.
                case 0: return new string[] { "S", "M", "L", "XL" };
                default: break;
            }
            return null;
        }
        public string ToString(int i)
        {
            switch (i)
            {
                // Index -1 gives the summary used by the component's ToString. Any index other
                // than -1 or 0 gives an empty string.
                case -1: return String.Format("name={0} sz={1}", this.Name, this.Sz);
                case 0: return this.Sz.ToString();
                default: break;
            }
            return String.Empty;
        }
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // Steps through the enum from S to XL with ++, which relies on those members being
                // consecutive; for example, "L" matches on the third step. A match also requests
                // an edge update. No match returns UpdateNone and keeps the current size.
                case 0: for (Sz sz = SchematicDrawing.Sz.S; sz <= SchematicDrawing.Sz.XL; ++sz)
                    {
                        if (strValue == sz.ToString())
                        {
                            this.Sz = sz;
                            return CfgUpdateFlags.UpdateEdges | CfgUpdateFlags.UpdateValue;
                        }
                    }
                    break;
                
                default: break;
            }
            return CfgUpdateFlags.UpdateNone;
        }
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = String.Empty;
            switch (i)
            {
                case 0:
                    for (Sz sz = SchematicDrawing.Sz.S; sz <= SchematicDrawing.Sz.XL; ++sz)
                    {
                        if (strValue == sz.ToString())
                            return true;
                    }
                    message = String.Format("Invalid '{0}'", this.ParamName(i));
                    return false;
                default:
                    message = "Invalid index";
                    return false;
            }
        }

        private void CopyContentTo(Configuration prms)
        {
            prms.Sz = Sz;
            // Builds a new array so the clone and the source do not share one. This requires
            // this.Pipes to be non-null.
            prms.Pipes = new string[this.Pipes.Length];
            for (int i = 0; i < this.Pipes.Length; ++i)
                prms.Pipes[i] = this.Pipes[i];
        }

        public IParamsProvider Clone()
        {
            Configuration cfg = new Configuration();
            this.CopyContentTo(cfg);
            return cfg;
        }

        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
