/*
 * Holds the XML-serializable settings of the Standard-24 data entry components: serial numbers
 * entered at the cycle end, the cycle end form switch, and the keys that close a form. The single
 * static serializer is shared with the factories for loading stored configs, and GetControl
 * returns a new, unbound editor control on each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;




namespace MELSAVIA.Rig.DataEntry.Standard24
{
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[]{typeof(EntryFormCfg)})[0];

		public bool EnterSerialNrsAtTheEnd;
		public bool ShowCycleEndForm;
		public string CloseFormKeys;


		public override XmlSerializer GetSerializer()	{ return Serializer; }


		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
		{
			return new EntryFormCfgCtrl();
		}



		/// <summary>
		/// Sets the defaults; CloseFormKeys is left null, so the editor shows an empty box until a
		/// value is saved.
		/// </summary>
		private EntryFormCfg() : base()
		{
			Name                       = @"DataEntry-Standard-24";
            ParentName                 = string.Empty;
			EnterSerialNrsAtTheEnd     = false;
			ShowCycleEndForm           = false;
		}


		public EntryFormCfg(IComponentFactory factory) : this()
		{
			this.Factory = factory;
		}

        public string ToString(int i)
        {
            // The integer argument is ignored.
            return String.Format("Name={0}, EnterSNsAtTheEnd={1}, ShowEndForm={2}", Name, EnterSerialNrsAtTheEnd, ShowCycleEndForm);
        }
	}
}
