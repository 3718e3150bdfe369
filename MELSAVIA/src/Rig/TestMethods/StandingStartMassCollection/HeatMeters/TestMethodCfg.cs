/*
 * Holds the heat-meter method's configuration, which is saved as XML through the static
 * Serializer. The TestParams field is marked XmlIgnore, so it never appears in that XML.
 * GetRuntimeTestParamsProvider returns that held object, while CreateTestParamsProvider makes a
 * separate initialized one on every call. GetControl always builds a new TestMethodCfgCtrl,
 * whatever entities are passed.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;

using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters
{
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Serializer
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];

        [XmlIgnore]
        public TestParams TestParams;


        private TestMethodCfg()
        {
            // The public constructor chains here, so every instance starts with initialized
            // parameters where FlowMeasuredAtHiTempPipe is false.
            TestParams = new TestParams(true);
        }

        /// <summary>
        /// Конструктор 
        /// </summary>
        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            this.Factory = factory;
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
            // Name must equal test.Method exactly, case included; otherwise null is returned.
            if (test.Method != Name) return null; // не показывать при запуске других тестов
            return base.GetUITestParamsProvider(test);
        }

        public string ToString(int i)
        {
            // Ignores i and gives only the name; Component.ToString then produces, for a name X,
            // ClassName(Name=X).
            return $"Name={Name}";
        }
    }
}
