/*
 * Holds connection settings for three database environments (production, quality and test), plus a
 * producer ID and a test bench group ID, and exposes them as eleven indexed parameters through
 * IParamsProvider. ParamName, ToString, ValidateParam and UpdateParam share one index order, so
 * index i means the same field in each. ToString masks user IDs and passwords, and UpdateParam
 * ignores text that contains the mask character, so a masked value sent back unchanged does not
 * overwrite the stored one. The public fields are saved through one shared XmlSerializer;
 * ProcParams is excluded and rebuilt by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.ParamsProvider;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
    public class DatabaseCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        #region IProcedureWithParams implementation
        /// <summary>
        /// Returns the static Serializer, so every instance shares one serializer built once for
        /// this type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Builds a new ComponentCfgCtrl over this instance on each call, passing null as its
        /// second argument.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }
        /// <summary>
        /// Returns the ProcParams instance created in the private constructor, not a fresh one;
        /// callers share and mutate that object.
        /// </summary>
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }

        /// <summary>
        /// Unlike GetRuntimeProcParamsProvider, this returns a new ProcedureParams on each call,
        /// with the same useSerial setting as the constructor.
        /// </summary>
        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcedureParams(useSerial: true);
        }

        /// <summary>
        /// Kept out of XML so it is not persisted; every constructor path goes through the private
        /// constructor, which recreates it.
        /// </summary>
        [XmlIgnore]
        public ProcedureParams ProcParams;
        #endregion IProcedureWithParams implementation

        #region IParamsProvider implementation

        /// <summary>
        /// Position here is the parameter index used by every switch below; adding or reordering a
        /// name means changing ToString, UpdateParam, ValidateParam and CopyContentTo to match.
        /// </summary>
        private string[] paramNames = { 
                              "Production DB Data Source"
                            , "Production DB User ID"
                            , "Production DB Password"
                            , "Quality DB Data Source"
                            , "Quality DB User ID"
                            , "Quality DB Password"
                            , "Test DB Data Source"
                            , "Test DB User ID"
                            , "Test DB Password"
                            , "Producer ID"
                            , "Test bench group ID" 
                          };

        /// <summary>
        /// Used directly by Clone and chained by the public constructor, so ProcParams is never
        /// null after construction.
        /// </summary>
        private DatabaseCfg()
        {
            this.ProcParams = new ProcedureParams(useSerial: true);
        }

        /// <summary>
        /// Sets identity first, then fills every parameter with InitializeAll's defaults.
        /// </summary>
        public DatabaseCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        /// <summary>
        /// Overwrites all eleven values with defaults; ProducerId 4 and TestBenchGroupId 18000 both
        /// pass ValidateParam.
        /// </summary>
        public void InitializeAll()
        {
            ProductionDataSource = "ORADB01.example";
            ProductionUserId = "abc";
            ProductionPassword = "def";

            QualityDataSource = "ORADB01.example";
            QualityUserId = "ghi";
            QualityPassword = "jkl";

            TestDataSource = "ORADB_TEST";
            TestUserId = "mno";
            TestPassword = "pqr";

            ProducerId = 4;
            TestBenchGroupId = 18000;
        }

        public string ParamName(int i)
        {
            // Throws IndexOutOfRangeException for i outside 0 to 10, which matters when
            // ValidateParam reaches its final message.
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
        /// Shown by ToString in place of user IDs and passwords; its single-character counterpart
        /// AkaPwd1 is what UpdateParam looks for to spot an echoed mask.
        /// </summary>
        private static readonly string AkaPwd = "········";
        private static readonly string AkaPwd1 = "·";

        /// <summary>
        /// Returns the display text for one parameter; indices 1, 2, 4, 5, 7 and 8 return the mask
        /// rather than the stored value.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return ProductionDataSource;
                case 1:
                    return AkaPwd;
                case 2:
                    return AkaPwd;
                case 3:
                    return QualityDataSource;
                case 4:
                    return AkaPwd;
                case 5:
                    return AkaPwd;
                case 6:
                    return TestDataSource;
                case 7:
                    return AkaPwd;
                case 8:
                    return AkaPwd;
                case 9:
                    return ProducerId.ToString();
                case 10:
                    return TestBenchGroupId.ToString();
                default:
                    // Any other index, including negative ones, gives a one-line summary of the
                    // name, the three data sources and the two IDs.
                    return string.Format("{0}: Production={1} Quality={2} Test={3} anbid={4} group={5}", 
                    Name, 
                    string.IsNullOrEmpty(ProductionDataSource) ? string.Empty : ProductionDataSource,
                    string.IsNullOrEmpty(QualityDataSource) ? string.Empty : QualityDataSource,
                    string.IsNullOrEmpty(TestDataSource) ? string.Empty : TestDataSource,
                    ProducerId,
                    TestBenchGroupId);
            }
        }

        /// <summary>
        /// Writes the parsed value into the field for index i and reports Parameter when a field
        /// changed, None when nothing was written.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    ProductionDataSource = str;
                    return CfgUpdateFlags.Parameter;
                case 1:
                    // Skips the write when the text contains the mask character, keeping the
                    // stored value; str must be non-null here, since Contains is called on it.
                    if (!str.Contains(AkaPwd1))
                    {
                        ProductionUserId = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 2:
                    if (!str.Contains(AkaPwd1))
                    {
                        ProductionPassword = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 3:
                    QualityDataSource = str;
                    return CfgUpdateFlags.Parameter;
                case 4:
                    if (!str.Contains(AkaPwd1))
                    {
                        QualityUserId = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 5:
                    if (!str.Contains(AkaPwd1))
                    {
                        QualityPassword = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 6:
                    TestDataSource = str;
                    return CfgUpdateFlags.Parameter;
                case 7:
                    if (!str.Contains(AkaPwd1))
                    {
                        TestUserId = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 8:
                    if (!str.Contains(AkaPwd1))
                    {
                        TestPassword = str;
                        return CfgUpdateFlags.Parameter;
                    }
                    return CfgUpdateFlags.None;
                case 9:
                    // Int32.Parse throws on non-numeric text, so the value should pass
                    // ValidateParam before it reaches this case.
                    ProducerId = Int32.Parse(str);
                    return CfgUpdateFlags.Parameter;
                case 10:
                    TestBenchGroupId = Int32.Parse(str);
                    return CfgUpdateFlags.Parameter;
                default:
                    return CfgUpdateFlags.None;
            }
        }

        /// <summary>
        /// Checks text for index i without changing state; message stays empty on success.
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            int n;
            switch (i)
            {
                case 0: // ProductionDataSource
                case 1: // ProductionUserId
                case 2: // ProductionPassword
                case 3: // QualityDataSource
                case 4: // QualityUserId
                case 5: // QualityPassword
                case 6: // TestDataSource
                case 7: // TestUserId
                case 8: // TestPassword
                    // Connection fields accept any text, including empty strings.
                    return true;
                case 9: // ProducerId
                    // ProducerId must be 1 to 9: "4" passes, "0" and "10" fail.
                    if (Int32.TryParse(str, out n))
                        if (n > 0 && n <= 9)
                            return true;
                    break;
                case 10: // TestBenchGroupId
                    // TestBenchGroupId must be a positive multiple of 100: 18000 passes, while
                    // 18050 fails because 18050 % 100 is 50.
                    if (Int32.TryParse(str, out n))
                        if (n > 0 && (n % 100) == 0)
                            return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Only indices 9 and 10 fall through here, so ParamName(i) is within range.
            message = ParamName(i) + " is invalid";
            return false;
        }
        /// <summary>
        /// Copies only the eleven parameter fields; Name, Factory and ParentName are not carried
        /// over.
        /// </summary>
        void CopyContentTo(DatabaseCfg prms)
        {
            prms.ProductionDataSource = ProductionDataSource;
            prms.ProductionUserId = ProductionUserId;
            prms.ProductionPassword = ProductionPassword;

            prms.QualityDataSource = QualityDataSource;
            prms.QualityUserId = QualityUserId;
            prms.QualityPassword = QualityPassword;

            prms.TestDataSource = TestDataSource;
            prms.TestUserId = TestUserId;
            prms.TestPassword = TestPassword;

            prms.ProducerId = ProducerId;
            prms.TestBenchGroupId = TestBenchGroupId;
        }

        /// <summary>
        /// The copy comes from the private constructor, so it gets its own new ProcParams instead
        /// of sharing this one.
        /// </summary>
        public IParamsProvider Clone()
        {
            var prms = new DatabaseCfg();
            CopyContentTo(prms);
            return prms;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
        #endregion

        public string ProductionDataSource;
        public string ProductionUserId;
        public string ProductionPassword;

        public string QualityDataSource;
        public string QualityUserId;
        public string QualityPassword;

        public string TestDataSource;
        public string TestUserId;
        public string TestPassword;

        public int ProducerId;
        public int TestBenchGroupId;

        /// <summary>
        /// FromTypes returns one serializer per type given; index 0 is the one for DatabaseCfg. As
        /// public fields, the values below are written as XML elements.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(DatabaseCfg) })[0];
    }
}
