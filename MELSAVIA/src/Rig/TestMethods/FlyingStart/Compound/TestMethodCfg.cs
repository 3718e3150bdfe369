/*
 * Holds the compound flying-start configuration: a name, the owning factory, and a TestParams
 * object that the XML serializer skips. It supplies the runtime parameters, fresh default
 * parameters and the editing control. It hands out UI parameters only for tests whose Method
 * equals its Name.
 */
using Common;
using Config.Entities;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.Compound
{
    public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg
    {
        #region IComponentCfg methods

        public override XmlSerializer GetSerializer() { return Serializer; }

        public Generic.IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new TestMethodCfgCtrl(); }

        /// <summary>
        /// XmlIgnore keeps these parameters out of the configuration XML; the private constructor
        /// seeds them with initialized defaults.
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
            // Returns null for a test run by another method, e.g. Method FlyingStart.HeatMeters
            // while Name is FlyingStart.Compound; renaming in the editor changes which tests
            // match.
            if (test.Method != Name)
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
        /// Chains to the private constructor first, so TestParams already exists before the name
        /// and factory are set; the parent name is left empty.
        /// </summary>
        public TestMethodCfg(string name, Generic.IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        public string ToString(int i)
        {
            // The index argument is ignored; Component.ToString passes -1 and gets only the name.
            return $"Name={Name}";
        }

        #endregion
        /// <summary>
        /// A single shared instance, returned by GetSerializer and passed by
        /// Factory.CmpntCfgFromCmpntEntity to ComponentCfgBase.CreateFromDbEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

    }
}
