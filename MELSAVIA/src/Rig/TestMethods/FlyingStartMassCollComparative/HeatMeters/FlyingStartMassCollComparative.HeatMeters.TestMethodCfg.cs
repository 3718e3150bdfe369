/*
 * Configures the HeatMeters variant. It carries a name, the creating factory and a TestParams
 * instance, and supplies the control that edits it. TestParams is marked XmlIgnore and stays out
 * of this config's XML; parameter values are stored separately through TestParams' own serializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.HeatMeters
{
	public class TestMethodCfg : ComponentCfgBase, IComponentCfg
	{
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

		[XmlIgnore]
		public TestParams TestParams;


		private TestMethodCfg()
		{
			// Both constructors run this one, so every config starts with the defaults from
			// TestParams.InitializeAll.
			TestParams = new TestParams( true);
		}

		public TestMethodCfg(string name, IComponentFactory factory) : this()
		{
			Name = name;
			Factory = factory;
			ParentName = string.Empty;
		}


		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
		{
			return new TestMethodCfgCtrl();
		}

		public string ToString(int i)
		{
			// The index is ignored: every call gives "Name=" followed by the config name.
			return string.Format("Name={0}", Name);
		}

		public override Common.IParamsProvider GetRuntimeTestParamsProvider()
		{
			return TestParams;
		}

		public override Common.IParamsProvider CreateTestParamsProvider()
		{
			return new TestParams(true);
		}


		public override Common.IParamsProvider GetUITestParamsProvider(Test test)
		{
			// Only the config whose Name matches the test's method supplies editable parameters.
			// All others return null.
			if (test.Method != Name)
				return null;
			return base.GetUITestParamsProvider(test);
		}
	}
}
