/*
 * Holds the stored options of the 48-meter data-entry component: serial numbers at the cycle end,
 * the cycle end form and the extension flag. It also hands out a shared XML serializer and a new
 * settings editor control. The private constructor sets the component name and turns every option
 * off, and the public constructor chains to it before setting the factory.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Standard48
{
    /// <summary>
    /// XML-serialized settings shared by Factory and FactoryNoStartEnd; the public fields are what
    /// gets stored.
    /// </summary>
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Built once when the type is initialised, then returned by GetSerializer for every
        /// instance.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(EntryFormCfg) })[0];

        public bool EnterSerialNrsAtTheEnd;
        public bool ShowCycleEndForm;
        public bool AlrenoExtensions;

        public override XmlSerializer GetSerializer()
        {
            // Every instance returns the same static serializer object.
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // A new editor control is created on each call.
            return new EntryFormCfgCtrl();
        }

        private EntryFormCfg() // for serializer use only
        {
            Name = "DataEntry-Standard-48";
            ParentName = string.Empty;
            EnterSerialNrsAtTheEnd = false;
            ShowCycleEndForm = false;
            AlrenoExtensions = false;
        }

        public EntryFormCfg(IComponentFactory factory)
            : this()
        {
            Factory = factory;
        }

        public string ToString(int i)
        {
            // For a new cfg this gives "Name=DataEntry-Standard-48, EnterSNsAtTheEnd=False,
            // ShowEndForm=False, AlrenoExt=False".
            return string.Format("Name={0}, EnterSNsAtTheEnd={1}, ShowEndForm={2}, AlrenoExt={3}",
                Name, EnterSerialNrsAtTheEnd, ShowCycleEndForm, AlrenoExtensions);
        }
    }
}
