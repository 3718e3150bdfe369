/*
 * Holds the heat-meter flying-start configuration: a name, its factory, and a TestParams object
 * excluded from the configuration XML. It provides the runtime parameters, new default parameters
 * and the editing control. It returns UI parameters only for tests run by a method with its Name.
 */
using Common;
using Config.Entities;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters
{
    public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg
    {
        #region IComponentCfg methods

        public override XmlSerializer GetSerializer() { return Serializer; }

        public Generic.IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new TestMethodCfgCtrl(); }

        /// <summary>
        /// Not serialized with the configuration; the private constructor always creates it with
        /// InitializeAll applied.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        /// <summary>
        /// Return test parameters given by configuration
        /// </summary>
        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        /// <summary>
        /// Return parameters provider for component, independent of configuration
        /// </summary>
        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Tests run by any other method, e.g. FlyingStart.Compound, get null instead of
            // heat-meter parameters.
            if (test.Method != this.Name)
                return null;
            return base.GetUITestParamsProvider(test);
        }

        #endregion

        #region Constructors

        private TestMethodCfg()
        {
            TestParams = new TestParams(true);
        }

        /// <summary>
        /// The chained private constructor creates TestParams before the name and factory are
        /// assigned; the parent name is empty.
        /// </summary>
        public TestMethodCfg(string name, Generic.IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        public string ToString(int i)
        {
            // The argument is ignored; the result is only the name, as used by Component.ToString.
            return $"Name={Name}";
        }

        #endregion

        /// <summary>
        /// The shared serializer handed out by GetSerializer and used by
        /// Factory.CmpntCfgFromCmpntEntity to rebuild configurations from database entities.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

    }
}
