/*
 * Holds the configuration of the heat-meter test method: its name, its factory and one runtime
 * TestParams instance that Component passes to the sequence on each first pass. The XML serializer
 * writes the config, a fresh TestParams serves new tests, and the UI provider is given only for
 * tests whose Method equals this config's Name.
 */
using Common;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters
{
    /// <summary>
    /// Configuration for the component.
    /// </summary>
    public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg
    {
        #region Class InstanceData     

        /// <summary>
        /// Left out of the config XML, so a deserialized config always starts from a new
        /// TestParams(true) built by this initializer.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams = new TestParams(true);

        #endregion

        #region IProtocolSetCfg Members'

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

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
        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // this method is used to edit test params in UI 
            return test.Method != Name ? null : base.GetUITestParamsProvider(test);
        }
        #endregion

        #region Constructors

        TestMethodCfg() { }

        public TestMethodCfg(string name,  IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        #endregion        
        /// <summary>
        /// The index is ignored; every argument gives the same text.
        /// </summary>
        public string ToString(int i) 
        {
            return $"Name={Name}";
        }

        /// <summary>
        /// The serializer for this type of configuration.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];


    }
}
