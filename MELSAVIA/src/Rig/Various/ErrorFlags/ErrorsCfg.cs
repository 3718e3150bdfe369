/*
 * Holds the settings of the error-flag component: three semicolon-separated test-name lists, which
 * Errors uses to find the Q3, Q2 and Q1 meter results, and a TestParams object that is kept out of
 * the XML. The parameter-provider methods map indices 0, 1 and 2 to the Q3, Q2 and Q1 lists for
 * display, validation and update.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.ErrorFlags
{
    public class ErrorsCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ErrorsCfg) })[0];
        /// <summary>
        /// These labels belong to indices 0..2, and their order must match the switches in ToString
        /// and UpdateParam.
        /// </summary>
        private string[] paramNames =
            {
                "1st test name for E15,E16 (Q3)", "2nd test name for E15,E16 (Q2)", "3rd test name for E15,E16 (Q1)"
            };

        /// <summary>
        /// Every instance built here, clones included, starts with a fresh TestParams(true).
        /// </summary>
        private ErrorsCfg()
        {
            TestParams = new TestParams(true);
        }

        public ErrorsCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            ParentName = string.Empty;
            Factory = factory;
            InitializeAll();
        }

        public string Q3Names;
        public string Q2Names;
        public string Q1Names;

        /// <summary>
        /// This object is excluded from the XML. GetRuntimeTestParamsProvider returns this same
        /// object, while CreateTestParamsProvider returns a new one on each call.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams(true);
        }

        public string ComponentName
        {
            get { return Name; }
        }

        #region IParametersProvider Members

        /// <summary>
        /// Resets each list to a single name, so a default configuration matches tests named
        /// exactly Q3, Q2 and Q1.
        /// </summary>
        public void InitializeAll()
        {
            Q3Names = "Q3";
            Q2Names = "Q2";
            Q1Names = "Q1";
        }

        public string ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            return null;
        }

        /// <summary>
        /// Indices outside 0..2, such as the -1 that Errors.ToString passes, return the component
        /// name.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return Q3Names;
                case 1:
                    return Q2Names;
                case 2:
                    return Q1Names;
            }
            return string.Format("{0}", Name);
        }

        /// <summary>
        /// Stores the text without checking it. Indices 0..2 return UpdateAppData, and any other
        /// index returns None and changes nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    Q3Names = strValue;
                    return CfgUpdateFlags.UpdateAppData;
                case 1:
                    Q2Names = strValue;
                    return CfgUpdateFlags.UpdateAppData;
                case 2:
                    Q1Names = strValue;
                    return CfgUpdateFlags.UpdateAppData;
            }
            return CfgUpdateFlags.None;
        }

        /// <summary>
        /// Any text is accepted for indices 0..2, with an empty message. Other indices fail with
        /// "Invalid index".
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            if (i >= 0 && i < 3) return true;
            message = "Invalid index";
            return false;
        }

        private void CopyContentTo(ErrorsCfg prms)
        {
            prms.Q3Names = Q3Names;
            prms.Q2Names = Q2Names;
            prms.Q1Names = Q1Names;
        }

        /// <summary>
        /// The copy holds only the three lists and its own new TestParams; Name, ParentName and
        /// Factory are not copied.
        /// </summary>
        public IParamsProvider Clone()
        {
            var copyPrms = new ErrorsCfg();
            CopyContentTo(copyPrms);
            return copyPrms;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }

        #endregion
    }
}
