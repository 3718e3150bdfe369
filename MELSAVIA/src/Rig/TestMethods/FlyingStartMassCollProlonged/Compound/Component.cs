/*
 * Defines the compound-meter variant of this test method. The factory builds a default config
 * named after the namespace, or rebuilds one from a stored component entity, and creates a
 * Component from that config. The Component keeps the config as a TestMethodCfg and, on Execute,
 * hands that config's TestParams to a new FlyingStartMassCollProlongedSeq. TestMethodCfg keeps its
 * parameters out of the config XML and offers them to the UI only for tests whose Method equals
 * its Name. TestMethodCfgCtrl shows the factory's class name and the config name, and writes an
 * edited name back on UpdateCfg.
 */
namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound {
    using Common;
    using MELSAVIA.Rig.GenericDevices;
    using MELSAVIA.Rig.Generic;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Config;
    using MELSAVIA.Resources;
    
    /// <summary>
    /// Test method for compound meters; passes its parameters in the middle slot of the shared
    /// sequence.
    /// </summary>
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>
        /// One logger is shared by every instance, and the configuring constructor writes to it.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger (typeof (Component));

        /// <summary>
        /// Stays null when the parameterless constructor is used or when cfg is not a
        /// TestMethodCfg. Execute reads TestParams through it, so such instances must not be
        /// executed.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString ()
        {
            // When Cfg is a TestMethodCfg, the -1 index is ignored and the bracketed part reads
            // "Name=" followed by the config name.
            return string.Format ("{0}({1})", ClassName, Cfg.ToString(-1)); 
        }


        public bool CanTest (MetersKind meters)
        {
            // Every meter kind other than CMeter is refused.
            return meters == MetersKind.CMeter;
        }

        public bool DoTransitions ()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // The device check and its message come entirely from the sequence's static method.
            return FlyingStartMassCollProlongedSeq.CheckDeviceCaps (test, devices, out message);
        }


        public Component ()
        {
        }

        public Component (IComponentCfg cfg) : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            // Logs each configured instance at warning level as it is created.
            log.Warn (ToString ());
        }

        public override void Initialize ()
        {
        }


        public IList <Event> Execute (Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // A new sequence is made on every call, so no sequence state carries over between
            // repetitions.
            FlyingStartMassCollProlongedSeq seq = new FlyingStartMassCollProlongedSeq ();

            // Compound parameters go in the second slot, and the single and heat slots are null.
            return seq.Execute (test, repetNr, isLastRepetition
                , null, testMethodCfg.TestParams, null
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
                // The cut is 13 characters long, so for this namespace the name is
                // "TestMethods.FlyingStartMassCollProlonged.Compound".
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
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
        /// For this namespace the default name is "FlyingStartMassCollProlonged.Compound", which
        /// keeps the ".Compound" suffix.
        /// </summary>
        public IComponentCfg DefaultConfig ()
        {
            // Name is the namespace past its "MELSAVIA.Rig.TestMethods." prefix; it must match Test.Method for the
            // parameter panel to show.
            return new TestMethodCfg (GetType ().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }


		/*  DATABASE  */
		public IComponentCfg CmpntCfgFromCmpntEntity (Config.Entities.Component component)
		{
			// TestParams is marked XmlIgnore, so the stored XML of this config carries no
			// parameter values.
			return ComponentCfgBase.CreateFromDbEntity (TestMethodCfg.Serializer, component, this) ;
		}
    }


    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {

        #region Serialization

        /// <summary>
        /// Built once per type and returned by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new []{typeof(TestMethodCfg)})[0];

        #endregion Serialization


        /// <summary>
        /// TestParams here is the type visible in this namespace; it is kept out of the config XML.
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
            // Returns the same object that this config holds, so edits made through it are what
            // Execute passes on.
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            // Each call gives a new provider with default values, separate from the TestParams
            // field.
            return new TestParams (true);
        }

        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // Tests of other methods get no parameter panel from this component.
            if (test.Method != Name)
                return null;   // ovaj nije za mene
            return base.GetUITestParamsProvider(test);
        }


        /// <summary>
        /// For the XML serializer; always starts with default parameters.
        /// </summary>
        TestMethodCfg ()
        {
            // The public constructor chains here, so TestParams is filled with defaults whichever
            // constructor is used.
            TestParams = new TestParams (true);
        }

        public TestMethodCfg (string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }


        /// <summary>
        /// The index is ignored. This is the text that Component.ToString puts in brackets.
        /// </summary>
        public string ToString (int i)
        {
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

        public bool ShowMore {
            get {
                return false;
            }
        }


        public IComponentCfg Config {
            get { return config; }
            // A config of another type becomes null, so the panel keeps its old contents.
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

        /// <summary>
        /// Called by both the Config setter and the Load handler. It does nothing while no
        /// TestMethodCfg is set.
        /// </summary>
        void Redraw ()
        {
            if (config == null)
                return;

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        /// <summary>
        /// The name box is created disabled, and this is the only place that enables it.
        /// </summary>
        public void Unlock ()
        {
            nameTextBox.Enabled = true;
        }


        public CfgUpdateFlags VerifyCfg (ref string message)
        {
            // Returns the Data flag without checking the name, and leaves message unchanged.
            return CfgUpdateFlags.Data;
        }

        public CfgUpdateFlags UpdateCfg ()
        {
            // ItemChanged is reported whenever a config is present, even if the name text did not
            // change.
            var flg = CfgUpdateFlags.ItemChanged;
            // With no config loaded, nothing is saved and only a redraw is asked for.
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

        /// <summary>
        /// Builds the three child controls, sets their layout, and hooks the Load event.
        /// </summary>
        void InitializeComponent ()
        {
            nameTextBox = new TextBox ();
            nameLabel = new Label ();
            classNameLabel = new Label ();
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
            // Hooking Load means that a config assigned before the control is shown is drawn again
            // when the control loads.
            Load += new System.EventHandler (EntryFormCfgCtrl_Load);
            ResumeLayout (false);
            PerformLayout ();
        }

    }

}
