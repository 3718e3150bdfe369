/*
 * Stores the communication method's settings and serves them by index to a generic parameter
 * editor, while a separate per-test parameter object is handed out for running and editing tests.
 * The editor reads names and values through ParamName and ToString, checks text with
 * ValidateParam, then applies it with UpdateParam, which reports CfgChanged for each known index.
 * Every instance, whether built by name or by Clone, passes through the private constructor, so
 * settings start at their defaults before anything is copied or set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    /// <summary>
    /// Configuration of the iPerl communication method: where the Q2 pre-corrections come from
    /// (the web service with its URLs and login, else the local backup) and how many failed iPerl
    /// checks stop the batch. The activity of each test is in its iPerlCommunicationParams.
    /// </summary>
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// Index i names the same setting as case i in ToString, UpdateParam and ValidateParam; the
        /// valid indexes are 0 to 5.
        /// </summary>
        private string[] paramNames = new string[]
        {
            "Use web service for Q2 pre-corrections",
            "Web service base URL",
            "Q2 pre-corrections relative URL ({0} = WM type)",
            "iPerl check errors to stop",
            "Web service login user",
            "Web service login password"
        };

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(TestMethodCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // The generic params-provider control edits this object through its own
            // IParamsProvider members.
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// Parameters of the test being run; kept apart from the stored config, each test has its own.
        /// </summary>
        [XmlIgnore]
        public iPerlCommunicationParams TestParams;

        /// <summary>
        /// Returns whatever object TestParams holds at the moment; the constructor fills it with
        /// defaults.
        /// </summary>
        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new iPerlCommunicationParams(true);
        }

        /// <summary>
        /// Only a test whose method is this config gets parameters.
        /// </summary>
        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }

        /// <summary>
        /// Needed by the serializer; the parameters start at their defaults.
        /// </summary>
        private TestMethodCfg()
        {
            // Runs for the named constructor too through this(), so the defaults are in place
            // before Name and Factory are set.
            TestParams = new iPerlCommunicationParams(true);
            InitializeAll();
        }

        public TestMethodCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        public bool UseWebService { get; set; }
        public string BaseUrl { get; set; }
        public string RelativeUrl { get; set; }
        public int IperlCheckErrorsToStop { get; set; }
        public string LoginUser { get; set; }
        public string LoginPassword { get; set; }

        public void InitializeAll()
        {
            UseWebService = false;
            BaseUrl = string.Empty;
            // Holds only the {0} slot, which paramNames describes as the WM type.
            RelativeUrl = "{0}";
            // One failed check stops the batch by default, which is also the lowest value
            // ValidateParam accepts.
            IperlCheckErrorsToStop = 1;
            LoginUser = "<username>";
            LoginPassword = "<password>";
        }

        public string ParamName(int i)
        {
            // An index outside 0 to 5 throws here, while ToString and UpdateParam fall back for
            // it.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            // Only the yes/no flag has a fixed choice list; every other index returns null.
            // ValidateParam relies on this list for index 0.
            if (i == 0)
            {
                return new List<string> { Resources.Strings.yes, Resources.Strings.no };
            }
            return null;
        }

        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return UseWebService ? Resources.Strings.yes : Resources.Strings.no;
                case 1: return BaseUrl;
                case 2: return RelativeUrl;
                case 3: return IperlCheckErrorsToStop.ToString();
                case 4: return LoginUser;
                case 5: return LoginPassword;
            }
            // Any other index, such as -1 used by the component's ToString, gives a one-line summary.
            return string.Format("{0}: UseWebService = {1} BaseUrl = '{2}'", Name, UseWebService, BaseUrl);
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // Any text other than the exact localized yes stores false.
                case 0: UseWebService = strValue == Resources.Strings.yes; return CfgUpdateFlags.CfgChanged;
                case 1: BaseUrl = strValue; return CfgUpdateFlags.CfgChanged;
                case 2: RelativeUrl = strValue; return CfgUpdateFlags.CfgChanged;
                // int.Parse throws on non-numeric text, so ValidateParam should run first; a value
                // below 1 is stored here but rejected there.
                case 3: IperlCheckErrorsToStop = int.Parse(strValue); return CfgUpdateFlags.CfgChanged;
                case 4: LoginUser = strValue; return CfgUpdateFlags.CfgChanged;
                case 5: LoginPassword = strValue; return CfgUpdateFlags.CfgChanged;
            }
            // An unknown index changes nothing and returns NoUpdate instead of CfgChanged.
            return CfgUpdateFlags.NoUpdate;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    // Accepts only the exact yes or no strings.
                    if (ParamValues(i).Contains(strValue)) return true;
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                    return true;
                case 3:
                    int val;
                    // For example "0" parses but fails the minimum, so the message becomes "iPerl
                    // check errors to stop is invalid".
                    if (int.TryParse(strValue, out val) && val >= 1) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestMethodCfg prms)
        {
            prms.UseWebService = UseWebService;
            prms.BaseUrl = BaseUrl;
            prms.RelativeUrl = RelativeUrl;
            prms.IperlCheckErrorsToStop = IperlCheckErrorsToStop;
            prms.LoginUser = LoginUser;
            prms.LoginPassword = LoginPassword;
        }

        public IParamsProvider Clone()
        {
            // The private constructor gives the copy fresh default TestParams; only the six
            // settings are copied, not Name, Factory or TestParams.
            var prms = new TestMethodCfg();
            CopyContentTo(prms);
            return prms;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            // Returns true and changes nothing.
            return true;
        }
    }
}
