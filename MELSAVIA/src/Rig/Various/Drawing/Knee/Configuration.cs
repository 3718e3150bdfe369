/*
 * Holds the XML-serialised settings of a knee symbol in the schematic. Position, size,
 * orientation, flip and label fields are stored for drawing. The parameter interface exposes
 * nothing: the count is zero, there is no value list, updates change nothing and validation always
 * fails. The named constructor sets the knee shape, size M and a label offset of 25 by 22.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SchematicDrawing;
using Common;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Knee
{
    public class Configuration : ComponentCfgBase, IComponentCfg, IDrawingItem, IParamsProvider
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
        /// Not written to XML; the parameterless constructor supplies an empty list.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        
        /// <summary>
        /// Empty, so ParamsCount is 0 and ParamName throws for every index.
        /// </summary>
        private string[] paramNames = new string[0];

        public Configuration() : base()
        {
            this.GNodes = new List<GNode>();
        }
        public Configuration(string name, IComponentFactory factory) : this()
        {
            this.Shape = Shape.Knee;
            this.Sz = Sz.M;
            this.Name = name;
            this.ParentName = String.Empty;
            this.Factory = factory;
            this.LblX = 25;  
            this.LblY = 22;
        }
        public string ComponentName
        {
            get { return Name; }
        }
        /// <summary>
        /// Changes nothing. Defaults are set only by the named constructor.
        /// </summary>
        public void InitializeAll() { }

        public string ParamName(int i)
        {
            return paramNames[i];
        }
        public int ParamsCount()
        {
            return paramNames.Length;
        }
        public ICollection<string> ParamValues(int i)
        {
            return null;
        }
        public string ToString(int i)
        {
            return String.Format("name={0} x={1} y={2} sz={3} orient={4}", Name, X.ToString(), Y.ToString(),
                Sz.ToString(), Orient.ToString());
        }
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            return CfgUpdateFlags.UpdateNone;
        }
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = "Invalid index";
            return false;
        }

        private void CopyContentTo(Configuration prms)
        {
        }

        public IParamsProvider Clone()
        {
            // CopyContentTo copies nothing, so the clone holds only what the parameterless
            // constructor sets.
            Configuration cfg = new Configuration();
            this.CopyContentTo(cfg);
            return cfg;
        }

        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
