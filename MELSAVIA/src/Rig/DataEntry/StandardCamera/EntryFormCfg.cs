/*
 * Holds the XML-saved settings of a camera data-entry component: four on/off flags and a name,
 * plus a process-parameter provider kept out of the XML, with one serializer shared by every
 * instance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Config;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
	public class EntryFormCfg : ComponentCfgBase, IComponentCfg
	{
		public bool HideOrder;
		public bool EnterSerialNrsAtTheEnd;
		public bool ShowCycleEndForm;
		public bool SaveImages;

		/// <summary>
		/// Not written to XML; the constructor sets it to a new ProcParams(true).
		/// </summary>
		[XmlIgnore]
		public ProcParams ProcParams;

		#region IComponentCfg Members

		/// <summary>
		/// Built once for the type and returned by GetSerializer for every instance.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] {typeof (EntryFormCfg)})[0];

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		/// <summary>
		/// Hides the base method rather than overriding it, so calls typed as ComponentCfgBase
		/// reach the base version.
		/// </summary>
		public new IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{
			return new EntryFormCfgCtrl();
		}

		#endregion

		/// <summary>
		/// Returns the instance held in ProcParams, unlike CreateProcParamsProvider, which builds a
		/// new one on each call.
		/// </summary>
		public override IParamsProvider GetRuntimeProcParamsProvider()
		{
			return ProcParams;
		}

		public override IParamsProvider CreateProcParamsProvider()
		{
			return new ProcParams(true);
		}

		private EntryFormCfg()
		{
            ProcParams = new ProcParams(true);
			Name = "DataEntry-for-Camera";
			ParentName = string.Empty;
			HideOrder = false;
			EnterSerialNrsAtTheEnd = false;
			ShowCycleEndForm = false;
			SaveImages = false;
		}

		/// <summary>
		/// Sets the defaults first, then stores the factory.
		/// </summary>
		public EntryFormCfg(IComponentFactory factory) : this()
		{
			Factory = factory;
		}

		public string ToString(int i)
		{
			return
				string.Format("Name={0}, HideOrder={1} SNsAtTheEnd={2}, EndForm={3}, SaveImages={4}",
				              Name, HideOrder, EnterSerialNrsAtTheEnd, ShowCycleEndForm, SaveImages);
		}
	}
}
