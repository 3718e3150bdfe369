/*
 * Defines the HeatMeters variant of the FixedStartMassCollAdvanced test method, which, unlike the
 * water and compound variants, carries per-test parameters. TestMethodCfg holds the
 * data-entry-form setting and owns a TestParams object that is left out of its XML. TestParams
 * exposes thirteen indexed values: error limits, warm and cold temperature ranges and deltas,
 * change-in-time values, an evaluate-volume flag, the flow pipe flag and a prompt. It refills
 * itself from a stored ComponentTest entity. The factory builds or deserializes the config, and
 * Component's Execute passes the config's negated setting and its TestParams to a new
 * FixedStartMassCollAdvancedSeq.
 */
using System;
using MELSAVIA.Rig.GenericDevices;
using Common;
using System.Xml.Serialization;
using System.IO;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.HeatMeters
{
    #region Configuration

    public class Factory : Generic.IComponentFactory
    {
        public override string ToString() { return ClassName; }
        /// <summary>
        /// Yields "TestMethods.FixedStartMassCollAdvanced.HeatMeters".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public Generic.IComponent DummyComponent() { return new Component(); }
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, System.Collections.Generic.IList<Generic.IComponent> components) { return new Component(cfg); }
        /// <summary>
        /// The default config is named "FixedStartMassCollAdvanced.HeatMeters";
        /// GetUITestParamsProvider compares that name with test.Method.
        /// </summary>
        public Generic.IComponentCfg DefaultConfig() { return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this); }
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Only the config's own fields are read here; because TestParams is ignored in the
            // XML, a loaded config gets a fresh TestParams from the private constructor.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }

    public class TestMethodCfg : ComponentCfgBase, Generic.IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// Left out of the config XML: TestParams has its own Serializer and is filled from a
        /// ComponentTest entity's Parameters string by UpdateFromDbEntity.
        /// GetRuntimeTestParamsProvider returns this instance, and Execute hands it to the
        /// sequence.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        #region Config Params
        public bool DataEntryInTransBefore;
        #endregion

        #region Serialization
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        #endregion

        #region Configuration User interface
        public Generic.IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, null);
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            // Returns a new, separate TestParams rather than the held one; InitializeAll sets only
            // FlowMeasuredAtHiTempPipe, so the other fields stay 0, false or null.
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // Offers test parameters only for tests whose Method equals this config's name, for
            // example "FixedStartMassCollAdvanced.HeatMeters"; every other test gets null.
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }
        #endregion

        #region Parameter provider
        string[] paramNames = {
            "Data entry form is displayed in transition before test"
        };

        TestMethodCfg()
        {
            // Also the XML serializer's constructor, so a loaded configuration has its test parameters too.
            TestParams = new TestParams(true);
        }

        public TestMethodCfg(String name, Generic.IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            // InitializeAll resets only DataEntryInTransBefore; TestParams was already created by
            // this().
            InitializeAll();
        }

        #region IComponentCfg Members

        public String ComponentName { get { return Name; } }

        #endregion

        #region IParamsProvider Members

        public void InitializeAll()
        {
            DataEntryInTransBefore = false;
        }

        public String ParamName(int i)
        {
            // Throws IndexOutOfRangeException for i outside 0..ParamsCount()-1.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public System.Collections.Generic.ICollection<string> ParamValues(int i)
        {
            return null;
        }

        public String ToString(int i)
        {
            // The -1 summary shows only the data-entry setting; TestParams values are not
            // included.
            if (i == -1)
            {
                return string.Format("{0}: DataEntryInTransitionBefore = {1}",
                    Name, DataEntryInTransBefore);
            }

            switch (i)
            {
                case 0:
                    return DataEntryInTransBefore ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
            }
            return String.Empty;
        }

        public Common.CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // Any text other than the yes string stores false; the Reconfigure result is
                    // returned only for index 0.
                    DataEntryInTransBefore = strValue == MELSAVIA.Resources.Strings.yes;
                    return Common.CfgUpdateFlags.Reconfigure;
            }
            return Common.CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out String message)
        {
            message = String.Empty;

            switch (i)
            {
                case 0:
                    // Only the exact yes/no resource strings pass; unknown indices return "Invalid
                    // index" before ParamName is reached.
                    if (strValue == MELSAVIA.Resources.Strings.yes || strValue == MELSAVIA.Resources.Strings.no) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        #region Event related support
        void CopyContentTo(TestMethodCfg prms)
        {
            prms.DataEntryInTransBefore = DataEntryInTransBefore;
        }

        public Common.IParamsProvider Clone()
        {
            // The clone gets a new TestParams(true) from the private constructor, not a copy of
            // this one's values; only DataEntryInTransBefore is copied.
            TestMethodCfg clone = new TestMethodCfg();
            CopyContentTo(clone);
            return clone;
        }
        #endregion
        #endregion

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }

    /// <summary>
    /// Index i links paramNames[i] to the same case in ToString, UpdateParam and ValidateParam, so
    /// adding a parameter means changing all of them plus CopyContentTo.
    /// </summary>
    public class TestParams : TestParamsBase, IParamsProvider, Generic.ITestParams
    {
        #region Test parameters
        public float ErrorLimitLo;
        public float ErrorLimitHi;
        public bool EvaluateVolume, FlowMeasuredAtHiTempPipe;
        public float TempWarmLo, TempWarmHi, TempColdLo, TempColdHi;
        public float DeltaTempWarm, DeltaTempCold;
        public float ChangeInTimeWarm, ChangeInTimeCold;
        public String Prompt;
        #endregion

        #region Serialization
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        #endregion

        #region Parameter provider
        public override void InitializeAll()
        {
            // Resets only FlowMeasuredAtHiTempPipe; all other fields keep their current values,
            // which on a new object are 0, false and null.
            FlowMeasuredAtHiTempPipe = false;
        }

        /// <summary>
        /// The order differs from the field declarations: index 2 is EvaluateVolume, 3–6 are the
        /// warm and cold ranges, 7 is FlowMeasuredAtHiTempPipe, 8–9 are the deltas, 10–11 are the
        /// change-in-time values and 12 is Prompt.
        /// </summary>
        string[] paramNames = {MELSAVIA.Resources.Strings.Err_limit_neg_pct_chdr,MELSAVIA.Resources.Strings.Err_limit_pos_pct_chdr,MELSAVIA.Resources.Strings.Evaluate_volume,
                                  @"T hi min", @"T hi max",@"T lo min",@"T lo max",
                                  @"Flow measured at high temp.pipe",@"Delta T warm",@"Delta T cold",
                                  @"Change in time T warm",@"Change in time T cold",
                                   MELSAVIA.Resources.Strings.Prompt
                              };

        public override String ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override String ToString(int i)
        {
            switch (i)
            {
                // Floats are formatted by float.ToString() with the current culture.
                case 0: return ErrorLimitLo.ToString();
                case 1: return ErrorLimitHi.ToString();
                case 2: return (EvaluateVolume ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no);
                case 3: return TempWarmLo.ToString();
                case 4: return TempWarmHi.ToString();
                case 5: return TempColdLo.ToString();
                case 6: return TempColdHi.ToString();
                case 7: return (FlowMeasuredAtHiTempPipe ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no);
                case 8: return DeltaTempWarm.ToString();
                case 9: return DeltaTempCold.ToString();
                case 10: return ChangeInTimeWarm.ToString();
                case 11: return ChangeInTimeCold.ToString();
                // Prompt is returned as stored, which is null on a new object.
                case 12: return Prompt;
            }
            return String.Empty;
        }

        public Common.CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // Does no checking of its own and returns None for every index; ValidateParam
                // applies the matching Try parser for each index.
                case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); break;
                case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); break;
                // Any text other than Strings.yes stores false, and a null strValue throws here.
                case 2: EvaluateVolume = strValue.Equals(MELSAVIA.Resources.Strings.yes); break;
                case 3: TempWarmLo = Utils.ParseSFloat(strValue); break;
                case 4: TempWarmHi = Utils.ParseSFloat(strValue); break;
                case 5: TempColdLo = Utils.ParseSFloat(strValue); break;
                case 6: TempColdHi = Utils.ParseSFloat(strValue); break;
                case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(MELSAVIA.Resources.Strings.yes); break;
                // Indices 8–11 use ParseUFloat, while 0, 1 and 3–6 use ParseSFloat.
                case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); break;
                case 9: DeltaTempCold = Utils.ParseUFloat(strValue); break;
                case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); break;
                case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); break;
                case 12: Prompt = strValue; break;
            }
            return Common.CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out String message)
        {
            message = String.Empty;

            switch (i)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    {
                        float x;
                        // Indices 0, 1 and 3–6 are checked with TryParseSFloat, matching
                        // ParseSFloat in UpdateParam; a failure breaks out to the "<name> is
                        // invalid" message.
                        if (Utils.TryParseSFloat(strValue, out x)) return true;
                        break;
                    }
                case 2:
                case 7:
                    if (strValue.Equals(MELSAVIA.Resources.Strings.yes) || strValue.Equals(MELSAVIA.Resources.Strings.no)) return true;
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    {
                        float x;
                        // Indices 8–11 are checked with TryParseUFloat, matching ParseUFloat in
                        // UpdateParam.
                        if (Utils.TryParseUFloat(strValue, out x)) return true;
                        break;
                    }
                case 12:
                    // Prompt accepts any text, including an empty string.
                    return true;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        #region Event related support
        void CopyContentTo(TestParams prms)
        {
            prms.ErrorLimitLo = ErrorLimitLo;
            prms.ErrorLimitHi = ErrorLimitHi;
            prms.EvaluateVolume = EvaluateVolume;
            prms.TempWarmLo = TempWarmLo;
            prms.TempWarmHi = TempWarmHi;
            prms.TempColdLo = TempColdLo;
            prms.TempColdHi = TempColdHi;
            prms.FlowMeasuredAtHiTempPipe = FlowMeasuredAtHiTempPipe;
            prms.DeltaTempWarm = DeltaTempWarm;
            prms.DeltaTempCold = DeltaTempCold;
            prms.ChangeInTimeWarm = ChangeInTimeWarm;
            prms.ChangeInTimeCold = ChangeInTimeCold;
            prms.Prompt = Prompt;
        }

        public IParamsProvider Clone()
        {
            // The parameterless constructor skips InitializeAll, and then all thirteen values are
            // copied; the entity, component name and test references are not.
            TestParams clone = new TestParams();
            CopyContentTo(clone);
            return clone;
        }
        #endregion

        #region Runtime DB support
        public TestParams(Config.Entities.ComponentTest testParamsEntity, String componentName,
            Config.Entities.Test test)
        {
            // Keeps the entity, component name and test for later use; the parameter values stay
            // at their defaults until UpdateFromDbEntity fills them.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            // A null entity leaves the object unchanged.
            if (dbEntity == null) return;
            try
            {
                // If parsing throws, for example on a null or malformed Parameters string, the
                // empty catch leaves both the references and the values unchanged.
                TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                // The references switch to dbEntity only after parsing succeeds; if the result is
                // not a TestParams, they still change but the values stay as they were.
                this.testParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.test = dbEntity.Test;
                if (prms != null) prms.CopyContentTo(this);
            }
            catch { }
        }
        #endregion

        public TestParams() :
            base()
        {
        }

        public TestParams(bool initialize)
        {
            // With false, no field is reset.
            if (initialize)
                InitializeAll();
        }
    }

    #endregion

    #region Procedural sequence
    /// <summary>
    /// Test sequence component
    /// </summary>
    public class Component : ComponentBase, ITestMethod, ISequenceCondition
    {
        readonly TestMethodCfg testMethodCfg;
        private static readonly log4net.ILog log =
          log4net.LogManager.GetLogger(typeof(Component));

        #region General
        public override String ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool CanTest(MetersKind meters)
        {
            // Accepts heat meters only.
            return meters == MetersKind.HeatMeters;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FixedStartMassCollAdvancedSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component() { }

        public Component(Generic.IComponentCfg cfg)
            : base(cfg)
        {
            // Execute reads both DataEntryInTransBefore and TestParams through this field, so cfg
            // must be this namespace's TestMethodCfg.
            testMethodCfg = cfg as TestMethodCfg;

            log.Warn(ToString());
        }
        #endregion
        #region Sequence function
        public override void Initialize()
        {
        }

        public System.Collections.Generic.IList<Rig.Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // Unlike Single and Compound, this passes the config's TestParams; the fifth argument
            // is false, as in Single.
            return new FixedStartMassCollAdvancedSeq().Execute(test, repetNr, isLastRepetition,
                !testMethodCfg.DataEntryInTransBefore, false, testMethodCfg.TestParams, DebugLevel);
        }
        #endregion

        #region As SequenceCondition
        /// <summary>
        /// Exactly one condition, at index 0.
        /// </summary>
        public int ConditionsCount
        {
            get { return 1; }
        }

        public string ConditionName(int i)
        {
            if (i != 0)
                return String.Empty;
            return "Data Entry Form";
        }

        public IOperation ConditionOp(int i)
        {
            // The as cast gives null when the data entry component is missing or lacks
            // GenericDevices.IHasWMStatesForm, and then null is returned.
            var dataentry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as GenericDevices.IHasWMStatesForm;
            if (i == 0 && dataentry != null)
            {
                // Makes the same call as the Compound variant: the ProcessData register readers,
                // the batch results' WaterMeters, and true.
                return dataentry.ShowAdvancedTestStartFormOp(Rig.Sequences.ProcessData.RegisterReaders,
                    Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters, true);
            }
            return null;
        }
        #endregion
    }
    #endregion
}
