/*
 * Builds and runs one test method component and its settings. Factory derives the class and method
 * names from this namespace, creates a TestMethodCfg that owns a default TestParams, and wraps
 * that configuration in a Component. Component accepts only IMeter meters. Each Execute call hands
 * the test, the repetition data and the configuration's TestParams to a new
 * FlyingStartMassCollProlongedSeq. TestMethodCfgCtrl shows and writes back the configured name.
 * TestParams holds a single volume input, converts it with ProcessData.VolumeUnit for display and
 * entry, validates it, and can reload it from a database entity's XML.
 */
namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Single {
    using Common;
    using MELSAVIA.Rig.GenericDevices;
    using MELSAVIA.Rig.Generic;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Config;




    public class Component : ComponentBase, ITestMethod
    {
        static readonly log4net.ILog log = log4net.LogManager.GetLogger (typeof (Component));

        /// <summary>
        /// Holds cfg cast to TestMethodCfg, and Execute reads TestParams from it; it is never set
        /// by the parameterless constructor used for dummy components.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString ()
        {
            // On a TestMethodCfg, ToString(-1) ignores the index and yields "Name=<name>", so the
            // whole string reads like "<ClassName>(Name=<name>)".
            return string.Format ("{0}({1})", ClassName, Cfg.ToString(-1)); 
        }


        /// <summary>
        /// Only IMeter meters are accepted; every other MetersKind value makes this method
        /// unavailable.
        /// </summary>
        public bool CanTest (MetersKind meters)
        {
            return meters == MetersKind.IMeter;
        }

        public bool DoTransitions ()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FlyingStartMassCollProlongedSeq.CheckDeviceCaps (test, devices, out message);
        }


        /// <summary>
        /// Used by Factory.DummyComponent; no configuration is attached, so testMethodCfg stays
        /// null.
        /// </summary>
        public Component ()
        {
        }

        public Component (IComponentCfg cfg) : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            // Logs the component's description at warning level each time a configured instance is
            // built.
            log.Warn (ToString ());
        }

        public override void Initialize ()
        {
        }


        /// <summary>
        /// A new sequence object is created on every call, so the sequence object itself carries
        /// nothing from one repetition to the next.
        /// </summary>
        public IList <Event> Execute (Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            FlyingStartMassCollProlongedSeq seq = new FlyingStartMassCollProlongedSeq ();

            return seq.Execute (test, repetNr, isLastRepetition
                , testMethodCfg.TestParams, null, null
                , DebugLevel);
        }

    }



    /*
    factory from the component that this class represents in the configuration file
     */
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Example: namespace "MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Single" gives
        /// "TestMethods.FlyingStartMassCollProlonged.Single".
        /// </summary>
        public string ClassName {
            get {
                // Drops the "MELSAVIA.Rig." prefix of the namespace; the result is the class name
                // shown in the settings panel.
                return GetType ().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }

        public override string ToString ()
        {
            return ClassName ;
        }

        public IComponent DummyComponent ()
        {
            return new Component ();
        }

        public IComponent GetComponent (IComponentCfg cfg, IList <IComponent> components)
        {
            return new Component (cfg);
        }

        /// <summary>
        /// Example: the Substring gives "FlyingStartMassCollProlonged.Single" and the Replace gives
        /// "FlyingStartMassCollProlonged". GetUITestParamsProvider compares test.Method against
        /// this name.
        /// </summary>
        public IComponentCfg DefaultConfig ()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace and removes ".Single", so the single
            // variant gets the bare method name.
            return new TestMethodCfg (GetType ().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }


		/*  DATABASE  */
		public IComponentCfg CmpntCfgFromCmpntEntity (Config.Entities.Component component)
		{
			// Rebuilds the configuration from a stored component entity, using the shared
			// TestMethodCfg serializer.
			return ComponentCfgBase.CreateFromDbEntity (TestMethodCfg.Serializer, component, this);
		}


    }


    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {

        #region Serialization

        /// <summary>
        /// Created once and shared by all instances; GetSerializer returns this same object.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new []{typeof(TestMethodCfg)})[0];

        #endregion Serialization


        /// <summary>
        /// Excluded from the configuration's XML; the constructors instead fill it with a
        /// TestParams that holds defaults.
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
            // Returns the live instance rather than a copy, so edits made through it are the
            // values Execute passes to the sequence.
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams (true);
        }

        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // A test that belongs to another method gets null here, so this configuration never
            // supplies UI parameters for it.
            if (test.Method != Name)
                return null;   // ovaj nije za mene
            return base.GetUITestParamsProvider(test);
        }


        /// <summary>
        /// The public constructor chains to this one, so every configuration starts with
        /// VolumeToTank at its default of 10.
        /// </summary>
        TestMethodCfg ()
        {
            TestParams = new TestParams (true);
        }

        public TestMethodCfg (string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }


        /// <summary>
        /// The index is ignored; the result is always "Name=" followed by the name.
        /// </summary>
        public string ToString (int i)
        {
            return string.Format ("Name={0}", Name);
        }


    }

    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Becomes null when Config is set to anything that is not a TestMethodCfg; Redraw and
        /// UpdateCfg then do nothing to the configuration.
        /// </summary>
        private TestMethodCfg config;
        private System.ComponentModel.IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;

        public bool ShowMore {
            get {
                return false;
            }
        }


        public IComponentCfg Config {
            get { return config; }
            // Setting the configuration refreshes the labels immediately, and the Load handler
            // redraws again once the control loads.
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

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        /// <summary>
        /// The name box is created disabled in InitializeComponent and becomes editable only after
        /// this call.
        /// </summary>
        public void Unlock ()
        {
            nameTextBox.Enabled = true;
        }


        /// <summary>
        /// Performs no checks and leaves message unchanged; the result is always Data.
        /// </summary>
        public CfgUpdateFlags VerifyCfg (ref string message)
        {
            return CfgUpdateFlags.Data;
        }

        /// <summary>
        /// With no configuration it returns Redraw and changes nothing. Otherwise it copies the
        /// text box into Name and returns ItemChanged.
        /// </summary>
        public CfgUpdateFlags UpdateCfg ()
        {
            var flg = CfgUpdateFlags.ItemChanged;
            if (config == null)
                return CfgUpdateFlags.Redraw;

            config.Name = nameTextBox.Text;

            return flg;
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
                components.Dispose ();
            base.Dispose (disposing);
        }

        void InitializeComponent ()
        {
            nameTextBox = new TextBox ();
            nameLabel = new Label ();
            classNameLabel = new Label ();
            // Layout is suspended while the child controls are set up and is resumed at the end of
            // this method.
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
            Load += new System.EventHandler (EntryFormCfgCtrl_Load);
            ResumeLayout (false);
            PerformLayout ();
        }

    }




    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        #region Serialization

        public static XmlSerializer Serializer = XmlSerializer.FromTypes (new []{ typeof(TestParams) })[0];

        #endregion Serialization


        // Input parameters:
        public float VolumeToTank;

        /// <summary>
        /// Holds a single entry, so ParamsCount is 1 and only index 0 is a valid parameter. The
        /// label embeds the volume unit as it stands when the instance is built.
        /// </summary>
        private string[] paramNames = new string[] {
           $"{MELSAVIA.Resources.Strings.Volume_to_tank} [{ GetDescription.ToDescription (MELSAVIA.Rig.Sequences.ProcessData.VolumeUnit) }]"
        };

        public override XmlSerializer GetSerializer() { return Serializer; }


        #region IParamsProvider

        public override void InitializeAll()
        {
            VolumeToTank = 10F;
        }

        public override string ParamName (int i)
        {
            // An index other than 0 throws IndexOutOfRangeException from the array.
            return paramNames [i];
        }

        public override int ParamsCount ()
        {
            return paramNames.Length;
        }

        public override string ToString (int i)
        {
            switch (i) {
                // The stored value is shown through Units.ConvertTo in ProcessData.VolumeUnit; any
                // other index gives an empty string.
                case 0: return Units.ConvertTo (MELSAVIA.Rig.Sequences.ProcessData.VolumeUnit, VolumeToTank).ToString();
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam (int i, string str)
        {
            switch (i) {
                // The text is parsed and then converted back with Units.ConvertFrom; other indexes
                // change nothing but still report Data.
                case 0: VolumeToTank = (float)Units.ConvertFrom (MELSAVIA.Rig.Sequences.ProcessData.VolumeUnit, MELSAVIA.Utils.ParseUFloat(str)); break;
                default: break;
            }
            return CfgUpdateFlags.Data;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i) 
            {
                case 0:
                    // Accepts only text that parses as an unsigned float above float.Epsilon, so
                    // "0" fails and the message becomes the label followed by " is invalid".
                    if (MELSAVIA.Utils.TryParseUFloat(strValue, out float f) && f > float.Epsilon) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies only the input values; the database entity, the component name and the test stay
        /// as they are in the target.
        /// </summary>
        void CopyContentTo (TestParams prms)
        {
            // Input parameters:
            prms.VolumeToTank = VolumeToTank;

        }

        public IParamsProvider Clone ()
        {
            
            // The parameterless constructor skips InitializeAll, and CopyContentTo then sets the
            // value. The clone carries no entity, component name or test.
            TestParams p = new TestParams ();

            CopyContentTo (p);

            return p;
        }

        #endregion IParamsProvider

        #region ITestParams

        /// <summary>
        /// A null entity is ignored. The entity, name and test are recorded only after
        /// deserialization succeeds, and the values are copied afterwards. Any exception is
        /// swallowed: if the XML is bad, this instance keeps all of its earlier state.
        /// </summary>
        public override void UpdateFromDbEntity (Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;

            try {
                TestParams p = Serializer.Deserialize (new StringReader (dbEntity.Parameters)) as TestParams;

                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                if (p != null)
                    p.CopyContentTo (this);
            } catch { }
        }

        /// <summary>
        /// Leaves VolumeToTank at 0; Clone relies on this and overwrites the value afterwards.
        /// </summary>
        public TestParams ()
        {
        }

        /// <summary>
        /// Passing true sets VolumeToTank to 10 through InitializeAll; passing false leaves it at
        /// 0.
        /// </summary>
        public TestParams (bool initialize)
        {
            if (initialize)
                InitializeAll ();
        }

        /// <summary>
        /// Records where the parameters come from but does not call InitializeAll, so VolumeToTank
        /// stays 0 until it is loaded or updated.
        /// </summary>
        public TestParams (Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion ITestParams
    }

}
