/*
 * Holds the XML-serialisable settings of the combined data-entry component: whether the cycle-end
 * form is shown and whether remarks can be entered. The settings default to false, and the class
 * supplies its serializer and an editor control to the configuration framework.
 */
using System;
using System.Collections.Generic;
using Config.Entities;
using System.Windows.Forms;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Combined
{
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Built once and shared; the factory also uses it to rebuild configs from database
        /// entities.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(EntryFormCfg) })[0];

        public bool ShowCycleEndForm;
        public bool RemarkEnabled;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new EntryFormCfgCtrl();
        }

        /// <summary>
        /// Sets the defaults; the public constructor chains here and then adds the factory.
        /// </summary>
        private EntryFormCfg()
        {
            Name = "DataEntry-Combined";
            ParentName = string.Empty;
            ShowCycleEndForm = false;
            RemarkEnabled = false;
        }

        public EntryFormCfg(IComponentFactory factory): this()
        {
            Factory = factory;
        }

        /// <summary>
        /// The integer argument is ignored; the result is a one-line summary used in log output.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, ShowEndForm={1}, Remark={2}", Name, ShowCycleEndForm, RemarkEnabled);
        }
    }
}
