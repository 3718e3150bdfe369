using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.RoiDetection 
{
    /// <summary>
    /// Configuration of the ROI detection test method.
    /// </summary>
    public class RoiDetectionCfg : ComponentCfgBase, IComponentCfg
    {

        #region Serialization accessors
        /// <summary>
        /// Serializer to persist this type using XML serialization engine.
        /// </summary>
        public static XmlSerializer Serializer
                    = XmlSerializer.FromTypes(new Type[] { typeof(RoiDetectionCfg) })[0];
        /// <summary>
        /// Gets the serializer for XML serialization of this configuration.
        /// </summary>
        /// <returns>XmlSerializer for XML serialization of this configuration.</returns>
        public override XmlSerializer GetSerializer()
        {
            // Returns the shared static serializer; building it once avoids generating serializer
            // code for each call.
            return Serializer;
        }
        /// <summary>
        /// Gets the control being used to manipulate component configuration data.
        /// </summary>
        /// <param name="cmpntEntities">A list of existing component entities.</param>
        /// <returns>An IComponentCfgCtrl to manipulate component configuration data.</returns>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // A fresh control is returned each time; the caller assigns the configuration through
            // its Config property.
            return new RoiDetectionCfgCtrl();
        }

        #endregion // Serialization accessors
        /// <summary>
        /// Default constructor required for XML serialization.
        /// </summary>
        private RoiDetectionCfg() { }
        /// <summary>
        /// The factory is kept so the editor and persistence can reach its ClassName; an empty
        /// parent name means no parent component.
        /// </summary>
        public RoiDetectionCfg(IComponentFactory factory, string name) : this()
        {
            Name = name;
            ParentName = String.Empty;
            Factory = factory;
        }
        /// <summary>
        /// The int argument is ignored; only the name is reported.
        /// </summary>
        public string ToString(int i)
        {
            return String.Format("Name={0}", Name);
        }
    } // RoiDetectionCfg
} // MELSAVIA.RoiDetection
