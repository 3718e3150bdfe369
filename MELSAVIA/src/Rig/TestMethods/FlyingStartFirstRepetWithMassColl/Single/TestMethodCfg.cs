/*
 * Holds the configuration of the Single test method: its name, its factory and a TestParams object
 * holding default parameter values. The XML form of the configuration leaves those parameters out.
 * Editing and running ask this object for parameter providers.
 */
using Common;
using System.Windows.Forms;
using System;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Single
{
    public partial class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        #region Fields
        /// <summary>
        /// Left out of the serialized configuration; GetRuntimeTestParamsProvider hands out this
        /// same object.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;
        #endregion

        #region IComponentCfg Members
        public override XmlSerializer GetSerializer() { return Serializer; }
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new TestMethodCfgCtrl(); }
        public override IParamsProvider GetRuntimeTestParamsProvider() { return TestParams; }
        public override IParamsProvider CreateTestParamsProvider() { return new TestParams(true); }
        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // A test whose Method differs from this config's Name gets no provider, so only tests
            // of this method show its parameters.
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }
        #endregion
        private TestMethodCfg()
        {
            // Runs for both constructors, because the public one chains here, so TestParams starts
            // with NextTestVolume at 10 either way.
            TestParams = new TestParams(true);
            // ParentName is sensible only when the object has been created through a Clone() call, so the object is not initialized 
        }

        public TestMethodCfg(string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            ParentName = string.Empty;
        }

        /// <summary>
        /// Ignores its argument; for the default config this yields
        /// "Name=FlyingStartFirstRepetWithMassColl", without a suffix.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}", Name);
        }
    }
}
