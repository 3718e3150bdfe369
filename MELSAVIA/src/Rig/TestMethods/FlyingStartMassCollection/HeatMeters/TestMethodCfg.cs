/*
 * Configuration of the heat-meter method. It owns the TestParams object that Component.Execute
 * reads and returns that same object, not a copy, as the runtime provider.
 * CreateTestParamsProvider makes a fresh initialized instance on each call instead.
 */
using System;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters
{
    //Test method Congiguration
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
        /// <summary>
        /// Excluded from the configuration XML; the private constructor always assigns an instance
        /// with InitializeAll applied.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        public override XmlSerializer GetSerializer() { return Serializer; }

        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new TestMethodCfgCtrl();
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Gives null unless the test's Method equals this Name exactly, so tests of other
            // methods get no provider from here.
            if (test.Method != Name)
                return null;
            return base.GetUITestParamsProvider(test);
        }

        private TestMethodCfg()
        {
            TestParams = new TestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }

        /// <summary>
        /// The index is ignored; every call returns "Name=" followed by Name.
        /// </summary>
        public String ToString(int i)
        {
            return String.Format("Name={0}", Name);
        }
    }
}
