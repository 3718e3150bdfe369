/*
 * Holds the sensitivity test method's name and its TestParams, and hands out parameter providers
 * for running tests and for editing them.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using Common;
using Config;
using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest
{
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];

		/// <summary>
		/// XmlIgnore keeps these values out of the config's own XML. They start at the defaults of
		/// TestParams(true), set in the private constructor.
		/// </summary>
		[XmlIgnore] public TestParams TestParams;

		public override XmlSerializer GetSerializer() { return TestMethodCfg.Serializer; }
		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) { return new TestMethodCfgCtrl(); }
		public override IParamsProvider GetRuntimeTestParamsProvider() { return TestParams; }
		/// <summary>
		/// Returns a new provider with default values on each call, whereas
		/// GetRuntimeTestParamsProvider returns the shared instance.
		/// </summary>
		public override IParamsProvider CreateTestParamsProvider() { return	new TestParams(true);  }
		public override IParamsProvider GetUITestParamsProvider(Test test)
		{
			// Tests that use another method get null instead of a provider.
			if (test.Method != Name) return null;
			return base.GetUITestParamsProvider(test);
		}

		private TestMethodCfg() : base()
		{
			TestParams = new TestParams(true);
		}

		public TestMethodCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            ParentName =  string.Empty;
            Factory = factory;
        }


        public string ToString(int i) { return $"Name={Name}"; }

    }

}
