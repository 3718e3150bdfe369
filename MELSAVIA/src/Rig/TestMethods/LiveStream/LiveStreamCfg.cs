/*
 * Holds the live-stream component's configuration and the WinForms control that edits it.
 * LiveStreamCfg keeps the name and the HiResolution flag in the shared XmlSerializer's form, while
 * its TestParams is kept out of that XML and exposed only through the params-provider methods.
 * CfgCtrl shows whatever config is assigned to its Config property, and its editors stay disabled
 * until Unlock. UpdateCfg then copies edited values back into that same LiveStreamCfg object and
 * reports what changed through CfgUpdateFlags.
 */
namespace MELSAVIA.Rig.TestMethods.LiveStream
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Common;
    using MELSAVIA.Rig.Generic;

    public class LiveStreamCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(LiveStreamCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        public bool HiResolution;

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new CfgCtrl();
        }

        /// <summary>
        /// Excluded from the config XML. The private constructor gives every instance a default
        /// TestParams, and GetRuntimeTestParamsProvider returns this object.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;
        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }
        public override IParamsProvider CreateTestParamsProvider()
        {
            return new TestParams(true);
        }
        public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // Tests of another method get no provider here; only a test whose Method equals this
            // config's Name reaches the base lookup.
            if (test.Method != Name)
            {
                return null;
            }
            return base.GetUITestParamsProvider(test);
        }

        private LiveStreamCfg()
        {
            TestParams = new TestParams(true);
        }
        public LiveStreamCfg(IComponentFactory factory, string name) : this()
        {
            Factory = factory;
            Name = name;
            ParentName = string.Empty;
            HiResolution = false;
        }
        /// <summary>
        /// The index is ignored: every call gives the name and a localized yes or no for
        /// HiResolution.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, HiResolution={1}", Name, HiResolution ? Resources.Strings.yes : Resources.Strings.no);
        }
    }
    public class CfgCtrl : UserControl, IComponentCfgCtrl
    {
        public bool ShowMore => false;

        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                // A config of another type becomes null, and Redraw then leaves the controls
                // unchanged.
                config = value as LiveStreamCfg;
                Redraw();
            }
        }

        public CfgCtrl()
        {
            InitializeComponent();
        }
        
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }
        
        public void Closing()
        {
        }
        
        private void Redraw()
        {
            if (config == null)
            {
                return;
            }

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            hiResolutionCheckBox.Checked = config.HiResolution;
        }

        /// <summary>
        /// InitializeComponent creates both editors disabled, so the config is read-only until this
        /// runs.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            hiResolutionCheckBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.NoUpdate;
        }
        public CfgUpdateFlags UpdateCfg()
        {
            // Each field that differs from its editor is copied into the config and adds
            // CfgChanged and CfgChangedDB. For example, toggling only the check box returns both
            // flags, while no edits return NoUpdate.
            CfgUpdateFlags flags = CfgUpdateFlags.NoUpdate;
            if (config == null)
            {
                return CfgUpdateFlags.Fail;
            }

            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                flags |= (CfgUpdateFlags.CfgChanged | CfgUpdateFlags.CfgChangedDB);
            }

            if (config.HiResolution != hiResolutionCheckBox.Checked)
            {
                config.HiResolution = hiResolutionCheckBox.Checked;
                flags |= (CfgUpdateFlags.CfgChanged | CfgUpdateFlags.CfgChangedDB);
            }

            return flags;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.hiResolutionCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(134, 69);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 7;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(24, 72);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 6;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(131, 43);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 5;
            this.classNameLabel.Text = "ComonentName";
            // 
            // hiResolutionCheckBox
            // 
            this.hiResolutionCheckBox.AutoSize = true;
            this.hiResolutionCheckBox.Enabled = false;
            this.hiResolutionCheckBox.Location = new System.Drawing.Point(134, 104);
            this.hiResolutionCheckBox.Name = "hiResolutionCheckBox";
            this.hiResolutionCheckBox.Size = new System.Drawing.Size(96, 17);
            this.hiResolutionCheckBox.TabIndex = 8;
            this.hiResolutionCheckBox.Text = "High resolution";
            this.hiResolutionCheckBox.UseVisualStyleBackColor = true;
            // 
            // CfgCtrl
            // 
            this.Controls.Add(this.hiResolutionCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "CfgCtrl";
            this.Size = new System.Drawing.Size(300, 240);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private LiveStreamCfg config;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.CheckBox hiResolutionCheckBox;
    }
}
