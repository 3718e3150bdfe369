/*
 * Holds where and how a vacuum symbol is drawn: its shape, position, size, orientation, flip and
 * label offsets, plus graph nodes that are not saved. GetSerializer returns one static
 * XmlSerializer built for the type, and the vacuum factory uses the same one when rebuilding
 * configurations from stored entities. The parameter methods exist only to satisfy the interface.
 * ParamsCount is zero, UpdateParam leaves the object unchanged and ValidateParam always fails, so
 * no field here is editable through them.
 */
using SchematicDrawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Vacuum
{
    /// <summary>
    /// Drawing-only configuration for the vacuum symbol, with no editable parameters.
    /// </summary>
    public class Configuration : ComponentCfgBase, IDrawingItem, IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// FromTypes returns one serializer for each type passed. Only this type is passed, so
        /// index 0 is the sole entry.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(Configuration) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The entity list goes unused, and the control gets this configuration and null.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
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
        /// This is not serialized, so a loaded configuration keeps the empty list made by the
        /// parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }

        public Configuration()
        {
            GNodes = new List<GNode>();
        }

        public Configuration(string name, IComponentFactory factory)
            : this()
        {
            // Defaults used for a newly created element. Position starts at 0,0 until it is
            // placed.
            Shape = Shape.Vacuum;
            Sz = Sz.L;
            Name = name;
            ParentName = string.Empty;
            Factory = factory;
            LblX = 33;
            LblY = 22;
        }

        /// <summary>
        /// Having no parameters means ParamName throws for any index, and ValidateParam always
        /// fails.
        /// </summary>
        private string[] paramNames = new string[0];

        public string ComponentName
        {
            get { return Name; }
        }

        #region IComponentCfg Members

        #region IParametersProvider Members

        /// <summary>
        /// The body is empty, so the size stays L and the label offsets stay unchanged when it is
        /// called.
        /// </summary>
        public void InitializeAll()
        {
        }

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
            // This does not depend on i. A fresh default vacuum from the factory gives text
            // beginning "name=Vacuum x=0 y=0 sz=L".
            return string.Format("name={0} x={1} y={2} sz={3} orient={4}", Name, X, Y, Sz, Orient);
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            // Both arguments are ignored, and no field is modified.
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = "Invalid index";
            return false;
        }

        private void CopyContentTo(Configuration prms)
        {
        }

        /// <summary>
        /// The clone is a blank instance, because CopyContentTo copies nothing: no name, position
        /// or shape.
        /// </summary>
        public IParamsProvider Clone()
        {
            var copyPrms = new Configuration();
            CopyContentTo(copyPrms);
            return copyPrms;
        }

        /// <summary>
        /// It returns true every time without changing anything.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }

        #endregion

        #endregion
    }
}
