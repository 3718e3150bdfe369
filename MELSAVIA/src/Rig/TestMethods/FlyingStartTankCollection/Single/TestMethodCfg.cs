/*
 * Holds the single-meter method's configuration: a name, a factory and an empty parent name, plus
 * a TestParams instance kept out of the XML. The runtime receives that instance itself, and a new
 * one with the flag false is created on request. The UI gets parameters only for tests whose
 * method equals this config's name.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Single
{
    public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg
    {
        /// <summary>
        /// Excluded from the config's XML, so this value is not written with the config.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        #region overrides

        public override XmlSerializer GetSerializer() { return Serializer; }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities){

        // Returns a new control on every call and does not use the entity list.
        return new TestMethodCfgCtrl();

   }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return this.TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Exact string comparison, so a test naming any other method gets null instead of
            // parameters.
            if (test.Method != this.Name)
                return null;

            return base.GetUITestParamsProvider(test);
        }

        #endregion overrides 

        private TestMethodCfg() : base()
        {
            this.TestParams = new TestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            this.Factory = factory;
            ParentName = String.Empty;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}", Name);
        }

        /// <summary>
        /// Built once for the type and shared by GetSerializer and by loading configs from database
        /// entities.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];
    }
}
