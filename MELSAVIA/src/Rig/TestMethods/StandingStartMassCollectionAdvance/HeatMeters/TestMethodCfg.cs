/*
 * Configuration of the HeatMeters test method. It holds the name and factory, supplies the editing
 * control, and owns the TestParams instance that both the runtime and the UI parameter lookups
 * return.
 */
using System;
using System.ComponentModel;

using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Config.Entities;
using Common;
using Config;
using MELSAVIA.Rig.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters
{
	public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg
	{
		/// <summary>
		/// Excluded from the XML written for the config, so parameter values are not stored with
		/// it. They start from the defaults set in the private constructor.
		/// </summary>
		[XmlIgnore]
		public TestParams TestParams;

		/// <summary>
		/// Built once and shared by GetSerializer and by the factory when it restores configs from
		/// stored entities.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
		{
			return (new TestMethodCfgCtrl());
		}

		public override IParamsProvider GetRuntimeTestParamsProvider()
		{
			return TestParams;
		}

		public override IParamsProvider CreateTestParamsProvider()
		{
			return (new TestParams(true));
		}

		public override IParamsProvider GetUITestParamsProvider(Test test)
		{
			// Returns null for tests of another method name, so the UI offers these parameters
			// only for tests of this method.
			if (test.Method != Name)
				return null;

			return (base.GetUITestParamsProvider(test));
		}

		private TestMethodCfg()
		{
			// Every instance gets a parameter set already passed through InitializeAll.
			TestParams = new TestParams(true);
		}

		public TestMethodCfg(string name, IComponentFactory factory)
			: this()
		{
			Name = name;
			Factory = factory;
			ParentName = String.Empty;
		}

		#region ToStirng

		/// <summary>
		/// The argument is ignored; the result is always "Name=" followed by the name.
		/// </summary>
		public string ToString(int i)
		{
			return String.Format("Name={0}"
																	 , Name
																	 );
		}

		#endregion
	}
}
