/*
 * Configuration of the combined method: it owns the CombinedTestParams object that
 * Component.Execute reads, returns it as the runtime provider, and creates the control that edits
 * its name.
 */
using System;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound
{
    //Test method Congiguration
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
        /// <summary>
        /// Left out of the configuration XML; the private constructor always fills it with an
        /// instance after InitializeAll.
        /// </summary>
        [XmlIgnore]
        public CombinedTestParams TestParams;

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
            return new CombinedTestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // The factory's default Name is the namespace after "MELSAVIA.Rig.TestMethods.", i.e.
            // "FlyingStartMassCollection.Compound". A test with any other Method gets null, so
            // renaming in the control changes which tests match.
            if (test.Method != Name)
                return null;
            return base.GetUITestParamsProvider(test);
        }

        private TestMethodCfg()
        {
            TestParams = new CombinedTestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }

        public String ToString(int i)
        {
            return String.Format("Name={0}", Name);
        }
    }
}
