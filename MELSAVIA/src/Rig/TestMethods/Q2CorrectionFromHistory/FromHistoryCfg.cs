using Common;
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Config;

namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
    /// <summary>
    /// The settings give three correction sources, numbered 1 to 3 in the panel: web service, local
    /// database, then default values.
    /// </summary>
    public class FromHistoryCfg : ComponentCfgBase, IComponentCfg
    {
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(FromHistoryCfg) })[0];

		public bool UseWebService;
		public string BaseUrl;
		public string RelativeUrl;
		// The web service login; a stored config without them keeps these values.
		public string LoginUser = "ReadUser";
		public string LoginPassword = "<password>";
		public bool UseLocalDB;
		public string ProcedureName;
		public string ProcedureNameAlt1;
		public string ProcedureNameAlt2;
		public bool UseDefaultValues;

		public override XmlSerializer GetSerializer() { return FromHistoryCfg.Serializer; }
		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new FromHistoryCfgCtrl(); }
		/// <summary>
		/// This private constructor is used by XmlSerializer when loading, and it leaves all fields
		/// but the login at their type defaults.
		/// </summary>
		private FromHistoryCfg() : base() { }

		public FromHistoryCfg(IComponentFactory factory, string name) : this()
		{
			this.Factory = factory;
			this.Name = name;
			this.ParentName = string.Empty;
			UseWebService = false;
			BaseUrl = "https://api-operations.metrology.example/core/metrology/";
			// {0} is a placeholder for formatting; keep it when editing the relative URL.
			RelativeUrl = "q2correction/Locations/4/Wztyp/{0}";
			UseLocalDB = true;
			ProcedureName = "iPERL Smart Suez DN15 Q3_2.5 R800";
			ProcedureNameAlt1 = "iPERL Suez DN15 Q3_2.5 R800";
			// An empty string means there is no second alternative procedure name.
			ProcedureNameAlt2 = string.Empty;
			UseDefaultValues = true;
		}

		public string ToString(int i) { return $"Name={Name}, UseLocalDB={UseLocalDB}, UseWebService={UseWebService}"; }

	}

}
