/*
 * Stores an evaporation component's name and calibration certificate details. Instances are
 * serialized through one shared XmlSerializer, which the factory also uses to rebuild configs from
 * database entities, and are edited through EvaporationCfgCtrl.
 */
using System;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using MELSAVIA.UI;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig.DataContainer.Evaporation
{
    public class EvaporationCfg : ComponentCfgBase, IComponentCfg, MELSAVIA.Rig.GenericDevices.ICalibInfoCfg
    {
        /// <summary>
        /// Built once for the type and returned by GetSerializer for every instance.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new [] { typeof(EvaporationCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// returns UserControl for configuration of an instance of this component
        /// The UserControl allows a maximum width of 250 pixels  and it is recommended not to add controlls below y=180
        /// </summary>
        /// <returns></returns>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // cmpntEntities is ignored; the control gets no config here and shows nothing until
            // its Config property is set.
            return new EvaporationCfgCtrl();
        }

        #region Thermometer Cfg
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion
        #region Constructors
        private EvaporationCfg() { }
        public EvaporationCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }
        #endregion Constructors

        /// <summary>
        /// The index is ignored; Component.ToString passes -1 and gets just the name.
        /// </summary>
        public string ToString(int i)
        {
            return Name;
            
        }


    }
}
