/*
 * Holds the XML-serialized settings of the radio data-entry component, chiefly the name of the
 * radio component it reads from, and supplies the serializer and the editing control for them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio {
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg {
        /// <summary>
        /// Built once and shared by GetSerializer and by Factory when it reads a config back from a
        /// stored component.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(EntryFormCfg) })[0];

        #region Public Properties

        public string Radio;

        #endregion Public Properties

        #region Public Methods

        public override System.Xml.Serialization.XmlSerializer GetSerializer() {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) {
            return new EntryFormCfgCtrl();
        }
        #endregion Public Methods

        #region Constructors

        /// <summary>
        /// Sets the defaults: component name DataEntryForRadio and radio KPackE.Radio. The public
        /// constructor chains here and then adds the factory.
        /// </summary>
        private EntryFormCfg() {//used for serialization only
            Name = "DataEntryForRadio";            
            Radio = "KPackE.Radio";
            ParentName = string.Empty;
        }

        public EntryFormCfg(IComponentFactory factory)
            : this() {
            Factory = factory;
        }

        #endregion Constructors



        #region Public Methods

        /// <summary>
        /// The argument is not used.
        /// </summary>
        public string ToString(int i) {
            return string.Format("Name={0}, Radio={1}", Name, Radio);
        }

        #endregion Public Methods
    }
}
