/*
 * Holds the settings of one image-grab step as public fields that the shared XmlSerializer reads
 * and writes: target file name, black and white, low resolution and rotation. It also supplies the
 * control that edits them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.GrabImage
{
    public class GrabImageCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Built once for the type and shared by every instance through GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new [] { typeof(GrabImageCfg) })[0];
        public string ImageFileName;
        public bool BlackAndWhite;
        public bool LowResolution;
        public Common.ImageRotation ImageRotation;

        public override XmlSerializer GetSerializer() { 
            return Serializer;
        }
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) {
            return new GrabImageCfgCtrl();
        }
        private GrabImageCfg() {
        }
        /// <summary>
        /// New configs start in colour, at low resolution and unrotated, with no image file name
        /// set.
        /// </summary>
        public GrabImageCfg(MELSAVIA.Rig.Generic.IComponentFactory factory, string name)
            : this() {
            Factory = factory;
            Name = name;
            ParentName = string.Empty; // No parent
            BlackAndWhite = false;
            LowResolution = true;
            ImageRotation = Common.ImageRotation.rn0;
        }
        public string ToString(int i) {
            return string.Format("Name={0}, Img={1}, B&W={2}, LowRes={3}, Rotation={4}", Name,  ImageFileName, BlackAndWhite, LowResolution, ImageRotation);
        }
    }
}
