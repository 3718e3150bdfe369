/*
 * Holds the configuration of one Roi component and a WinForms control that edits it. RoiCfg keeps
 * the name, the parent link and the previous ROI link. Only PreviousRoi of its own fields goes
 * into the XML, while the image flags and procedure parameters stay in memory. RoiCfgCtrl copies a
 * RoiCfg into its controls in Redraw, fills the choice lists from the host dialog when it loads,
 * and checks entries in VerifyCfg. UpdateCfg writes entries back and returns flags that say what
 * must follow. An empty link is shown as "---" and stored as an empty string.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Network.Camera.CLP1611;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using System.Linq;

namespace MELSAVIA.Rig.Network.Camera.Roi
{
    /// <summary>
    /// The detection parameters in ProcParams are not serialized with the config. They come from
    /// the procedure parameter set.
    /// </summary>
    public class RoiCfg : ComponentCfgBase, IChildComponentCfg
    {
        #region Fileds saved in Configuration Data base
        /// <summary>
        /// Name of another Roi component, or empty when there is none.
        /// </summary>
        public string PreviousRoi;
        #endregion

        
        #region Fileds not saved in Configuration Data base
        /// <summary>
        /// Not written to XML, so this flag lives only in the in-memory object. VerifyCfg rejects
        /// it being true together with SaveImages.
        /// </summary>
        [XmlIgnore]
        public bool LoadImages;
        [XmlIgnore]
        public bool SaveImages;

        [XmlIgnore]
        public ProcedureParams ProcParams;
        #endregion

        #region Constructors
        /// <summary>
        /// The public constructor chains here, so ProcParams is set after either constructor runs.
        /// </summary>
        private RoiCfg()
        {
            ProcParams = new ProcedureParams(true);
        }

        /// <summary>
        /// New Roi configs start under the parent "Camera" with the Full and NoSync debug flags
        /// combined.
        /// </summary>
        public RoiCfg(string name, IComponentFactory factory):this()
        {
            Name = name;
            Factory = factory;
            ParentName = "Camera";
            DebugLevel = DebugMode.Full | DebugMode.NoSync;
        }

        #endregion


        #region IComponentCfg Members

        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// Built once when the type is initialised and shared by every instance. FromTypes returns
        /// one serializer per type passed in, so index 0 is the one for RoiCfg.
        /// </summary>
        static public XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(RoiCfg) })[0];

        /// <summary>
        /// The argument is ignored and a new control is made each call. The control reads the
        /// component list from its parent dialog in Load.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new RoiCfgCtrl();
        }

        #endregion

		#region ICfg Members

		/// <summary>
		/// Returns this instance's own ProcParams, so changes made through the provider are seen by
		/// the properties below.
		/// </summary>
		public override IParamsProvider GetRuntimeProcParamsProvider()
		{
			return ProcParams;
		}

		/// <summary>
		/// Makes a fresh set each call that is not attached to this config.
		/// </summary>
		public override IParamsProvider CreateProcParamsProvider()
		{
			return new ProcedureParams(true);
		}
		#endregion


        /// <summary>
        /// These read through ProcParams on each call and hold no copy.
        /// </summary>
        public int DetectionImagesCount { get { return ProcParams.DetectionImagesCount; } }
        public int DetectionPeriod1 { get { return ProcParams.DetectionPeriod1; } }
        public int DetectionPeriod2 { get { return ProcParams.DetectionPeriod2; } }
        public string RoiParams { get { return ProcParams.RoiParams; } }

        /// <summary>
        /// The index argument is not used. It always returns the summary line.
        /// </summary>
        public string ToString(int i)
		{
            // LoadImages takes precedence over SaveImages. Name "Roi1", ParentName "Camera", empty
            // PreviousRoi and LoadImages true give "Roi1 (Camera) PreviousRoi=---  load images",
            // with two spaces before "load".
            return string.Format("{0} ({1}) PreviousRoi={2} {3}", Name, ParentName,
                string.IsNullOrEmpty(PreviousRoi)? "---":PreviousRoi,
                LoadImages ? " load images": (SaveImages? " save images": "")); 
        }
    }

    public class RoiCfgCtrl : UserControl, IComponentCfgCtrl
    {
        public bool ShowMore { get { return false; } }

        #region private fields

        ComponentParametersDlg parent;
        RoiCfg config;

        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
		private System.ComponentModel.IContainer components;
        private ComboBox previousRoiComboBox;
        private Label previousRoiLabel;
        private Label helpLabel1;
		private Label label2;
        private CheckBox loadImagesCheckBox;
        private CheckBox saveImagesCheckBox;
        #endregion

        #region public members
        #region Implementation of IComponentCfgCtrl

        public IComponentCfg Config
        {
            get { return config; }
            set 
            { 
                // A config of any other type becomes null, and then Redraw leaves the controls
                // unchanged.
                config = value as RoiCfg;
                Redraw();
            }
        }
        #endregion
        #endregion
        #region Constructors
        // constructors
        public RoiCfgCtrl()
        {
            InitializeComponent();
        }
        #endregion

		private void RoiCfgCtrl_Load(object sender, EventArgs e)
		{
			{
				// Without a ComponentParametersDlg host, nothing is added to either list, not even
				// "---", so VerifyCfg then fails both names.
				parent = this.ParentForm as ComponentParametersDlg;
                if (parent == null)
                    return;

                // "---" stands for no previous ROI. UpdateCfg stores it as an empty string.
                this.previousRoiComboBox.Items.Add("---");
				// With no entity list, only "---" is offered, and the parent list stays empty.
				if (parent.CmpntEntities != null )
				{
                    foreach (Component cmpnt in parent.CmpntEntities)
                    {
                        // Only camera components can be chosen as parents, and only Roi components
                        // as the previous ROI.
                        if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is Network.Camera.CLP1611.Factory)
                            this.parentNameComboBox.Items.Add(cmpnt.Name);
                        if (MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName) is MELSAVIA.Rig.Network.Camera.Roi.Factory)
                            this.previousRoiComboBox.Items.Add(cmpnt.Name);
                    }
				}
				// The Config setter may run before Load. This second Redraw shows the values again
				// once the lists are filled.
				this.Redraw();
			}
		}
		#region ~Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The base class handles the child
			// controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Every input starts disabled until Unlock is called. label1 and textBox1 sit at negative
		/// coordinates, outside the visible area.
		/// </summary>
		private void InitializeComponent()
		{
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.previousRoiComboBox = new System.Windows.Forms.ComboBox();
            this.previousRoiLabel = new System.Windows.Forms.Label();
            this.helpLabel1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.loadImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.saveImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(13, 60);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(69, 13);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Parent Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(99, 34);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(174, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(13, 37);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(96, 11);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(114, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComponentClassName";
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new System.Drawing.Point(99, 57);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new System.Drawing.Size(174, 21);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-211, -147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Arguments";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(-125, -150);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(372, 20);
            this.textBox1.TabIndex = 6;
            // 
            // previousRoiComboBox
            // 
            this.previousRoiComboBox.Enabled = false;
            this.previousRoiComboBox.FormattingEnabled = true;
            this.previousRoiComboBox.Location = new System.Drawing.Point(99, 81);
            this.previousRoiComboBox.Name = "previousRoiComboBox";
            this.previousRoiComboBox.Size = new System.Drawing.Size(174, 21);
            this.previousRoiComboBox.TabIndex = 6;
            // 
            // previousRoiLabel
            // 
            this.previousRoiLabel.AutoSize = true;
            this.previousRoiLabel.Location = new System.Drawing.Point(13, 84);
            this.previousRoiLabel.Name = "previousRoiLabel";
            this.previousRoiLabel.Size = new System.Drawing.Size(68, 13);
            this.previousRoiLabel.TabIndex = 5;
            this.previousRoiLabel.Text = "Previous RoI";
            // 
            // helpLabel1
            // 
            this.helpLabel1.AutoSize = true;
            this.helpLabel1.Location = new System.Drawing.Point(38, 186);
            this.helpLabel1.Name = "helpLabel1";
            this.helpLabel1.Size = new System.Drawing.Size(379, 13);
            this.helpLabel1.TabIndex = 2;
            this.helpLabel1.Text = "roiWid  roiHgh  cx  cy  innerR  outerR  R3  ang1  ang2  fullAngle  teethCount" +
    " ...";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(68, 204);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(350, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "... angSpeed( - ccw +cw)  initSpeed  minMvmt  maxFwdMvmt  bkgndCorr";
            // 
            // loadImagesCheckBox
            // 
            this.loadImagesCheckBox.AutoSize = true;
            this.loadImagesCheckBox.Enabled = false;
            this.loadImagesCheckBox.Location = new System.Drawing.Point(99, 117);
            this.loadImagesCheckBox.Name = "loadImagesCheckBox";
            this.loadImagesCheckBox.Size = new System.Drawing.Size(112, 17);
            this.loadImagesCheckBox.TabIndex = 6;
            this.loadImagesCheckBox.Text = "Load images (test)";
            this.loadImagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // saveImagesCheckBox
            // 
            this.saveImagesCheckBox.AutoSize = true;
            this.saveImagesCheckBox.Enabled = false;
            this.saveImagesCheckBox.Location = new System.Drawing.Point(99, 140);
            this.saveImagesCheckBox.Name = "saveImagesCheckBox";
            this.saveImagesCheckBox.Size = new System.Drawing.Size(132, 17);
            this.saveImagesCheckBox.TabIndex = 7;
            this.saveImagesCheckBox.Text = "Save images (analyze)";
            this.saveImagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // RoiCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.helpLabel1);
            this.Controls.Add(this.saveImagesCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.previousRoiComboBox);
            this.Controls.Add(this.previousRoiLabel);
            this.Controls.Add(this.loadImagesCheckBox);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "RoiCfgCtrl";
            this.Size = new System.Drawing.Size(500, 300);
            this.Load += new System.EventHandler(this.RoiCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion


        #region IComponentCfgCtrl Members

        /// <summary>
        /// Nothing to release when the dialog closes.
        /// </summary>
        public void Closing()
        {
        }

        void Redraw()
        {
            // Controls keep whatever they showed before.
            if (this.config == null)
                return;

            classNameLabel.Text = this.config.Factory.ClassName;
            nameTextBox.Text = this.config.Name;
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            previousRoiComboBox.Text = string.IsNullOrEmpty(config.PreviousRoi) ? "---" : config.PreviousRoi;
            loadImagesCheckBox.Checked = config.LoadImages;
            saveImagesCheckBox.Checked = config.SaveImages;
        }

        /// <summary>
        /// Turns on the inputs the designer created disabled. classNameLabel and the help labels
        /// stay display-only.
        /// </summary>
        public void Unlock() 
		{
            nameTextBox.Enabled= true;
            parentNameComboBox.Enabled = true;
            previousRoiComboBox.Enabled = true;
            loadImagesCheckBox.Enabled = true;
            saveImagesCheckBox.Enabled = true;
		}
        #endregion

        #region IComponentCfgCtrl Members

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Each failed check ORs in Failed and adds its own line to message, so several errors
            // are reported together.
            CfgUpdateFlags flags = CfgUpdateFlags.None;

            // The text must match a listed entry. The list is filled in Load, so it stays empty if
            // the control has no ComponentParametersDlg parent.
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                flags |= CfgUpdateFlags.Failed;
                message = message + Environment.NewLine + "Invalid 'Parent Name'";
            }

            if (!previousRoiComboBox.Items.Contains(previousRoiComboBox.Text))
            {
                flags |= CfgUpdateFlags.Failed;
                message = message + Environment.NewLine + "Invalid 'Previous RoI'";
            }

            // Loading test images and saving images for analysis exclude each other.
            if (loadImagesCheckBox.Checked && saveImagesCheckBox.Checked)
            {
                flags |= CfgUpdateFlags.Failed;
                message = message + Environment.NewLine + "Images cannot be Loaded and Saved at the same time";
            }

            return flags;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flags = CfgUpdateFlags.None;
            // Nothing is written back and no change notice is sent.
            if (config == null)
                return CfgUpdateFlags.Failed;

            // Maps the "---" placeholder back to an empty name before comparing and storing.
            string par = parentNameComboBox.Text.Equals("---")? string.Empty: parentNameComboBox.Text;
            string prv = previousRoiComboBox.Text.Equals("---") ? string.Empty : previousRoiComboBox.Text;
            // The string comparison is by value, so retyping the same name sets no flags.
            if (config.Name != nameTextBox.Text ||
                config.ParentName != par ||
                config.PreviousRoi != prv)
            {
                config.Name = nameTextBox.Text;
                config.ParentName = par;
                config.PreviousRoi = prv;
                // Changing the name or any link requires a rig reset and a database write.
                flags |= CfgUpdateFlags.ResetRig | CfgUpdateFlags.DatabaseRecord;
            }

            // Both image flags are compared, so turning one off while turning the other on still
            // counts as one change.
            if (config.LoadImages != loadImagesCheckBox.Checked ||
            config.SaveImages != saveImagesCheckBox.Checked)
            {
                config.LoadImages = loadImagesCheckBox.Checked;
                config.SaveImages = saveImagesCheckBox.Checked;
                // The image flags are runtime only. They are pushed to the live Roi through
                // OnCfgChange and not written to the database.
                flags |= CfgUpdateFlags.ConfigUpdate | CfgUpdateFlags.ValidateAllCfg;
            }

            // Only the image-flag branch sets ConfigUpdate. A name or link change alone sends no
            // notice here and relies on ResetRig.
            if ((flags & CfgUpdateFlags.ConfigUpdate) == CfgUpdateFlags.ConfigUpdate)
                Roi.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            // Returns None when nothing differs from the stored config.
            return flags;
        }
        #endregion
    }
}
