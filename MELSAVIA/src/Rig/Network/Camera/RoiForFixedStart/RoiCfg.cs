/*
 * Configuration for the camera component: black-and-white, low-resolution and rotation settings
 * are serialized to XML. The procedure parameters live alongside at runtime but are left out of
 * that XML, and every instance starts with defaults where pulses per litre is 1.
 */
using Generic = MELSAVIA.Rig.Generic;

using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStart
{
    public class RoiCfg : ComponentCfgBase, Generic.IChildComponentCfg
    {
        public bool BlackAndWhite;

        public bool LowResolution;

        public ImageRotation ImageRotation;

        /// <summary>
        /// Excluded from this XML; it is filled by the private constructor and returned as the
        /// runtime parameter provider.
        /// </summary>
        [XmlIgnore]
        public ProcedureParams ProcParams;

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RoiCfg) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <param name="cmpntEntities"></param>
        public Generic.IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new RoiCfgCtrl();
        }

        public override IParamsProvider GetRuntimeProcParamsProvider() { return ProcParams; }

        public override IParamsProvider CreateProcParamsProvider() { return new ProcedureParams(true); }

        private RoiCfg() : base() { ProcParams = new ProcedureParams(true); }

        /// <param name="name"></param>
        /// <param name="factory"></param>
        public RoiCfg(string name, Generic.IComponentFactory factory)
            : this()
            {
            Name = name;
            Factory = factory;
            // Roi looks up its camera by this parent name, so it must match a camera component's
            // name.
            ParentName = "Camera";
            BlackAndWhite = false;
            LowResolution = true;
            ImageRotation = ImageRotation.Degrees_0;
            DebugLevel = DebugMode.DATA;
            }

        /// <param name="i"></param>
        public new string ToString(int i)
        {
            // The index argument is ignored, and the same summary is returned for any value.
            return $"{Name} Camera={ParentName} B&W={BlackAndWhite}, LowRes={LowResolution}, Rotation={ImageRotation}";
        }
    }
}
