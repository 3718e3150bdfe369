using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.HeatMeters12
{
    /// <summary>
    /// XML-serialized settings of the heat meter entry form. DefaultUnits is the stored energy
    /// unit; Units is the unit in use, which starts as DefaultUnits when the configuration is
    /// loaded and follows the operator's choice in the readings form.
    /// </summary>
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// One serializer is built once and shared, since creating an XmlSerializer each time is
        /// costly.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(EntryFormCfg) })[0];

        public bool EnterSerialNrsAtTheEnd;
        public bool ShowCycleEndForm;
        public bool AlrenoExtensions;
        public Unit DefaultUnits;
        [XmlIgnore]
        public Unit Units;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new EntryFormCfgCtrl();
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; these defaults stay in effect for any
        /// field the XML leaves out.
        /// </summary>
        private EntryFormCfg() // for serializer use only
        {
            Name = "HeatMeters12";
            ParentName = string.Empty;
            EnterSerialNrsAtTheEnd = false;
            ShowCycleEndForm = false;
            AlrenoExtensions = false;
            DefaultUnits = Unit.kWh;
            Units = DefaultUnits;
        }

        public EntryFormCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}, EnterSNsAtTheEnd={1}, ShowEndForm={2}, AlrenoExt={3}, Units={4}",
                Name, EnterSerialNrsAtTheEnd, ShowCycleEndForm, AlrenoExtensions, DefaultUnits);
        }
    }
}
