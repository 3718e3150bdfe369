/*
 * Configuration for the single variant. It keeps a TestParams object created at construction and
 * returns it as the runtime provider. It also builds this variant's name-editing control and hides
 * its parameters from tests whose Method is not this Name.
 */
using System;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Single
{
    //Test method Congiguration
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
        /// <summary>
        /// Not serialized with the configuration; the private constructor always sets it through
        /// TestParams(true).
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
            // Exact, case-sensitive match between the test's Method and Name; otherwise null and
            // the base lookup is skipped.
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
        /// The argument is not used; the result depends on Name alone, e.g. "Name=X" for a
        /// configuration named X.
        /// </summary>
        public String ToString(int i)
        {
            return String.Format("Name={0}", Name);
        }
    }
}
