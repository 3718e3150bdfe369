/*
 * Configuration for a data entry form component: a name plus two flags, read and written as XML
 * through one shared serializer. The public constructor chains to the private one, so
 * factory-built and deserialized instances start from the same defaults. GetControl returns a new
 * settings control on each call without using the component list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Single
{
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
        #region implementation of inherited abstract members
        public override XmlSerializer GetSerializer()
        { return Serializer; }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new EntryFormCfgCtrl();
        }
        #endregion  implementation of inherited abstract members

        #region tools
        private EntryFormCfg() // required for serialization
        {
            this.Name = "DataEntry-Standard-24";
            this.ParentName = string.Empty;
            this.EnterSerialNrsAtTheEnd = false;
            this.ShowCycleEndForm = false;
        }
        public EntryFormCfg(IComponentFactory factory)
            : this()
        {
            this.Factory = factory;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}, EnterSNsAtTheEnd={1}, ShowEndForm={2}",
                Name, EnterSerialNrsAtTheEnd, ShowCycleEndForm);
        }

        /// <summary>
        /// FromTypes given a single type returns a one-element array, so index 0 is the serializer
        /// for this type, built once when the class is first used.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new Type[] { typeof(EntryFormCfg) })[0];
        #endregion tools

        #region data members
        public bool EnterSerialNrsAtTheEnd;
        public bool ShowCycleEndForm;
        #endregion data members
    }
}
