/*
 * Heat-meter variant of the flying-start prolonged mass collection test method. The factory builds
 * a TestMethodCfg named after the namespace and a Component bound to it. On each repetition the
 * Component starts the shared FlyingStartMassCollProlongedSeq with the config's TestParams.
 * TestMethodCfgCtrl edits only the config name, while TestParams holds fourteen per-test settings
 * addressed by index. The paramNames, ToString, UpdateParam and ValidateParam members of
 * TestParams use that same index order, and UpdateFromDbEntity reads the settings from a test
 * record's XML.
 */
namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters {
    using Common;
    using MELSAVIA.Rig.GenericDevices;
    using MELSAVIA.Rig.Generic;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Config;
    using MELSAVIA.Resources;

    /// <summary>
    /// Test method for heat meters; passes its parameters in the third slot of the shared sequence.
    /// </summary>
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>
        /// One logger is shared by all heat-meter Component instances and named after this type.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger (typeof (Component));

        /// <summary>
        /// Stays null when the component comes from the parameterless constructor (as
        /// DummyComponent does) or when cfg is not a TestMethodCfg; Execute reads TestParams from
        /// it.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString ()
        {
            // When Cfg is a TestMethodCfg, its ToString(int) ignores the index and gives "Name="
            // followed by the config name.
            return string.Format ("{0}({1})", ClassName, Cfg.ToString(-1)); 
        }


        public bool CanTest (MetersKind meters)
        {
            // Only heat meters are accepted; any other MetersKind makes this method unavailable
            // for the test.
            return meters == MetersKind.HMeter;
        }

        public bool DoTransitions ()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // Device checks are the same for every variant, so the shared sequence decides and
            // fills in the message.
            return FlyingStartMassCollProlongedSeq.CheckDeviceCaps (test, devices, out message);
        }


        public Component ()
        {
        }

        public Component (IComponentCfg cfg) : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            // The creation is logged at Warn level so it shows even when lower levels are
            // filtered.
            log.Warn (ToString ());
        }

        public override void Initialize ()
        {
        }


        public IList <Event> Execute (Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // A new sequence object is created for each call, so nothing is kept from one
            // repetition to the next.
            FlyingStartMassCollProlongedSeq seq = new FlyingStartMassCollProlongedSeq ();

            // Heat-meter parameters go in the third slot; the sequence reads the variant from the
            // slot position.
            return seq.Execute (test, repetNr, isLastRepetition
                , null, null, testMethodCfg.TestParams
                , DebugLevel);
        }

    }

    /*
    factory from the component that this class represents in the configuration file
     */
    public class Factory : IComponentFactory
    {
        public string ClassName {
            get {
                // Removes the "MELSAVIA.Rig." prefix, so this type gives
                // "TestMethods.FlyingStartMassCollProlonged.HeatMeters".
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }

        public override string ToString ()
        {
            return ClassName ;
        }

        public IComponent DummyComponent ()
        {
            // Has no config, so testMethodCfg stays null in the returned component.
            return new Component ();
        }

        public IComponent GetComponent (IComponentCfg cfg, IList <IComponent> components)
        {
            // The list of other components is not used; the new component depends only on cfg.
            return new Component (cfg);
        }

        /// <summary>
        /// For this namespace the default name is "FlyingStartMassCollProlonged.HeatMeters", and
        /// GetUITestParamsProvider compares test.Method with it.
        /// </summary>
        public IComponentCfg DefaultConfig ()
        {
            // Name is the namespace without its "MELSAVIA.Rig.TestMethods." prefix characters; no suffix is removed here,
            // unlike the single variant.
            return new TestMethodCfg (GetType ().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }


		/*  DATABASE  */
		public IComponentCfg CmpntCfgFromCmpntEntity (Config.Entities.Component component)
		{
			// Config XML is read with this type's serializer; TestParams is not part of that XML,
			// so it keeps the defaults set by the constructor.
			return ComponentCfgBase.CreateFromDbEntity (TestMethodCfg.Serializer, component, this);
		}

    }

    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {

        #region Serialization

        /// <summary>
        /// Built once and shared, so every config of this type is read and written by the same
        /// serializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new []{typeof(TestMethodCfg)})[0];

        #endregion Serialization


        /// <summary>
        /// Left out of the config XML; per-test values are stored in ComponentTest.Parameters
        /// through TestParams.Serializer.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        public override XmlSerializer GetSerializer() { return Serializer; }
        
        public IComponentCfgCtrl GetControl (IList <Config.Entities.Component> cmpntEntities)
        {
            return new TestMethodCfgCtrl ();
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            // Returns the config's own instance, which is the same object Execute hands to the
            // sequence.
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            // Each call makes a separate instance with defaults (10 litres, flow not at the hot
            // pipe), so it is not the runtime instance.
            return new TestParams (true);
        }

        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // Returns no parameter panel for tests that belong to another method.
            if (test.Method != Name)
                return null;   // ovaj nije za mene
            return base.GetUITestParamsProvider(test);
        }


        /// <summary>
        /// Parameterless for the XML serializer; starts with default parameters.
        /// </summary>
        TestMethodCfg ()
        {
            // Every config, including a deserialized one, therefore starts with a non-null
            // TestParams.
            TestParams = new TestParams (true);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the default parameters exist before name and
        /// factory are set.
        /// </summary>
        public TestMethodCfg (string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }


        public string ToString (int i)
        {
            // The index is ignored; every index gives the same "Name=..." text.
            return string.Format ("Name={0}", Name);
        }


    }

    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private TestMethodCfg config;
        private System.ComponentModel.IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;

        /// <summary>
        /// Always false, so this panel has no extra section to show.
        /// </summary>
        public bool ShowMore {
            get {
                return false;
            }
        }


        /// <summary>
        /// Setting Config redraws the panel immediately; the Load handler redraws it again once the
        /// control loads.
        /// </summary>
        public IComponentCfg Config {
            get { return config; }
            // A config of another type leaves the field null, and Redraw then does nothing.
            set { config = value as TestMethodCfg; Redraw (); }
        }



        public TestMethodCfgCtrl ()
        {
            InitializeComponent ();
        }

        void EntryFormCfgCtrl_Load (object sender, System.EventArgs e)
        {
            Redraw ();
        }

        public void Closing ()
        {
        }

        void Redraw ()
        {
            if (config == null)
                return;

            // The label shows the factory's ClassName, e.g.
            // "TestMethods.FlyingStartMassCollProlonged.HeatMeters".
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock ()
        {
            // The name box starts disabled in InitializeComponent, so the name can only be edited
            // after Unlock.
            nameTextBox.Enabled = true;
        }


        public CfgUpdateFlags VerifyCfg (ref string message)
        {
            // Never rejects anything and leaves message as it was.
            return CfgUpdateFlags.Data;
        }

        public CfgUpdateFlags UpdateCfg ()
        {
            // The typed name is stored as is, with no trimming and no check for an empty name.
            var flg = CfgUpdateFlags.ItemChanged;
            if (config == null)
                return CfgUpdateFlags.Redraw;
            config.Name = nameTextBox.Text;
            return flg;
        }

        protected override void Dispose (bool disposing)
        {
            // Only the designer container is disposed here; the three child controls are disposed
            // by the base class through Controls.
            if (disposing && components != null)
                components.Dispose ();
            base.Dispose (disposing);
        }

        void InitializeComponent ()
        {
            nameTextBox = new TextBox ();
            nameLabel = new Label ();
            classNameLabel = new Label ();
            // Layout is suspended while the child controls are set up, then resumed once, avoiding
            // repeated layout passes.
            SuspendLayout ();

            // nameTextBox
            nameTextBox.Enabled = false;
            nameTextBox.Location = new System.Drawing.Point (137, 57);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new System.Drawing.Size (130, 20);
            nameTextBox.TabIndex = 5;

            // nameLabel
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point (27, 60);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size (35, 13);
            nameLabel.TabIndex = 4;
            nameLabel.Text = "Name";

            // classNameLabel
            classNameLabel.AutoSize = true;
            classNameLabel.Location = new System.Drawing.Point (134, 33);
            classNameLabel.Name = "classNameLabel";
            classNameLabel.Size = new System.Drawing.Size (83, 13);
            classNameLabel.TabIndex = 3;
            classNameLabel.Text = "ComonentName";

            // control
            AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add (nameTextBox);
            Controls.Add (nameLabel);
            Controls.Add (classNameLabel);
            Name = "BasicPrinterCfgCtrl";
            Size = new System.Drawing.Size (300, 200);
            // Redraw is hooked to Load so the fields fill in even when Config was set before the
            // control loaded.
            Load += new System.EventHandler (EntryFormCfgCtrl_Load);
            ResumeLayout (false);
            PerformLayout ();
        }

    }


    /// <summary>
    /// Settings for one heat-meter test; each value is read and written as text by its index, 0 to
    /// 13.
    /// </summary>
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        #region Serialization

        /// <summary>
        /// Shared by every instance and used to read ComponentTest.Parameters in
        /// UpdateFromDbEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes (new []{ typeof(TestParams) })[0];

        #endregion Serialization


        // Input parameters:
        public float VolumeToTank;
        /// <summary>
        /// Signed error limits in percent; validation doesn't require Lo to be at most Hi.
        /// </summary>
        public float ErrorLimitLo;
        /// <summary>
        /// The upper signed error limit in percent, set and checked like ErrorLimitLo.
        /// </summary>
        public float ErrorLimitHi;
        public bool EvaluateVolume;
        /// <summary>
        /// The warm fields are the "T hi" rows and the cold fields the "T lo" rows, with Lo as min
        /// and Hi as max (indexes 4 to 7).
        /// </summary>
        public float TempWarmLo;
        public float TempWarmHi;
        public float TempColdLo;
        public float TempColdHi;
        /// <summary>
        /// Set from the yes/no strings; any text other than the localized yes counts as no.
        /// </summary>
        public bool FlowMeasuredAtHiTempPipe;
        /// <summary>
        /// The two delta and two change-in-time values go through the parser used for volume, and
        /// ValidateParam treats them as non-negative.
        /// </summary>
        public float DeltaTempWarm;
        public float DeltaTempCold;
        public float ChangeInTimeWarm;
        public float ChangeInTimeCold;
        /// <summary>
        /// Free text taken as typed; stays null until it is set or loaded.
        /// </summary>
        public string Prompt;

        /// <summary>
        /// The order must match the case indices in ToString, UpdateParam and ValidateParam; index
        /// 0 is in litres, with no unit conversion.
        /// </summary>
        private string[] paramNames = new string[] {
            $"{Strings.Volume_to_tank} [l]",
            Strings.Err_limit_neg_pct_chdr,
            Strings.Err_limit_pos_pct_chdr,
            Strings.Evaluate_volume,
            "T hi min",
            "T hi max",
            "T lo min",
            "T lo max",
            "Flow measured at high temp.pipe",
            "Delta T warm",
            "Delta T cold",
            "Change in time T warm",
            "Change in time T cold",
            Strings.Prompt
        };


        public override XmlSerializer GetSerializer() { return Serializer; }


        #region IParamsProvider

        public override void InitializeAll()
        {
            // Only these two are set; the remaining numbers start at zero and Prompt stays null.
            VolumeToTank = 10F;
            FlowMeasuredAtHiTempPipe = false;
        }

        public override string ParamName (int i)
        {
            // Indexing the array directly means an index outside 0 to 13 throws instead of
            // returning an empty name.
            return paramNames [i];
        }

        public override int ParamsCount ()
        {
            // Returns 14, one for each entry in paramNames.
            return paramNames.Length;
        }

        public override string ToString (int i)
        {
            switch (i) {
                // float.ToString() uses the current culture, so 10.5 can show as "10,5" on systems
                // that use a decimal comma.
                case 0: return VolumeToTank.ToString ();
                case 1: return ErrorLimitLo.ToString();
                case 2: return ErrorLimitHi.ToString();
                case 3: return EvaluateVolume ? Strings.yes : Strings.no;
                case 4: return TempWarmLo.ToString();
                case 5: return TempWarmHi.ToString();
                case 6: return TempColdLo.ToString();
                case 7: return TempColdHi.ToString();
                case 8: return FlowMeasuredAtHiTempPipe ? Strings.yes : Strings.no;
                case 9: return DeltaTempWarm.ToString();
                case 10: return DeltaTempCold.ToString();
                case 11: return ChangeInTimeWarm.ToString();
                case 12: return ChangeInTimeCold.ToString();
                // Prompt can be null, so callers may get null here instead of an empty string.
                case 13: return Prompt;
                // Returning an empty string for unknown indexes keeps callers that loop over the
                // indexes working.
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam (int i, string strValue)
        {
            switch (i) {
                // Volume and the four rate fields use ParseUFloat, and the limits and temperatures
                // use ParseSFloat, matching the TryParse calls in ValidateParam.
                case 0: VolumeToTank = MELSAVIA.Utils.ParseUFloat(strValue); break;
                case 1: ErrorLimitLo = MELSAVIA.Utils.ParseSFloat(strValue); break;
                case 2: ErrorLimitHi = MELSAVIA.Utils.ParseSFloat(strValue); break;
                // Compares with the localized yes string exactly; any other input stores false.
                case 3: EvaluateVolume = strValue.Equals(Strings.yes); break;
                case 4: TempWarmLo = MELSAVIA.Utils.ParseSFloat(strValue); break;
                case 5: TempWarmHi = MELSAVIA.Utils.ParseSFloat(strValue); break;
                case 6: TempColdLo = MELSAVIA.Utils.ParseSFloat(strValue); break;
                case 7: TempColdHi = MELSAVIA.Utils.ParseSFloat(strValue); break;
                case 8: FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes); break;
                case 9: DeltaTempWarm = MELSAVIA.Utils.ParseUFloat(strValue); break;
                case 10: DeltaTempCold = MELSAVIA.Utils.ParseUFloat(strValue); break;
                case 11: ChangeInTimeWarm = MELSAVIA.Utils.ParseUFloat(strValue); break;
                case 12: ChangeInTimeCold = MELSAVIA.Utils.ParseUFloat(strValue); break;
                 // An out-of-range index changes nothing, but the caller still gets Data.
                 case 13: Prompt = strValue; break;
            }
            // Every index, including ones that change nothing, returns Data.
            return CfgUpdateFlags.Data;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i) 
            {
                case 0:
                    // Minimum volume is 0.1; zero and smaller values fail.
                    if (MELSAVIA.Utils.TryParseUFloat(strValue, out float f) && f >= 0.1f) return true;
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                    // Any signed value is accepted; there is no range or order check between the
                    // limits.
                    if (MELSAVIA.Utils.TryParseSFloat(strValue, out f)) return true;
                    break;
                case 3:
                case 8:
                    // Only the exact localized yes or no strings pass, which are the same strings
                    // ToString produces.
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no))
                        return true;
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                    // Deltas and rates must be non-negative; zero is allowed.
                    if (MELSAVIA.Utils.TryParseUFloat(strValue, out f)) return true;
                    break;
                case 13: 
                    // Prompt is free text and is never rejected.
                    return true;
                default:
                    message = "Invalid index";
                    return false;
            }
            // For example, a bad entry at index 4 gives "T hi min is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Each new parameter must be added here, or Clone and loading from the database will lose
        /// it.
        /// </summary>
        void CopyContentTo (TestParams prms)
        {
            // Input parameters:
            prms.VolumeToTank = VolumeToTank;
            // All fourteen fields are copied; the record, component name and test are not.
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

        public IParamsProvider Clone ()
        {
            
            // The parameterless constructor skips InitializeAll, and the copy then sets every
            // parameter field.
            TestParams p = new TestParams ();

            CopyContentTo (p);

            return p;
        }

        #endregion IParamsProvider

        #region ITestParams

        public override void UpdateFromDbEntity (Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;

            try {
                // A null Parameters string or bad XML throws, and the empty catch then leaves this
                // object fully unchanged.
                TestParams p = Serializer.Deserialize (new StringReader (dbEntity.Parameters)) as TestParams;

                // The record links are set before the null check, so a record whose XML gives no
                // TestParams still links this object to it.
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                if (p != null)
                    p.CopyContentTo (this);
            } catch { }
        }

        public TestParams ()
        {
        }

        public TestParams (bool initialize)
        {
            // Without initialize, all numbers start at zero, both flags are false and Prompt is
            // null.
            if (initialize)
                InitializeAll ();
        }

        public TestParams (Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            // Values are not initialized here; they stay zero until UpdateFromDbEntity or
            // UpdateParam sets them.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion ITestParams
    }


}
