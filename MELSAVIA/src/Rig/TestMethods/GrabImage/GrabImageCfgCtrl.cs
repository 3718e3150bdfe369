/*
 * Edits a GrabImageCfg in a WinForms panel. Setting Config shows its values, and the inputs stay
 * disabled until Unlock is called. VerifyCfg checks the rotation text before UpdateCfg writes the
 * inputs back into the same config object. When UpdateCfg changes any image setting it raises
 * Component.OnCfgChange, so components with the same name pick up the new values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.GrabImage
{
    public class GrabImageCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(GrabImageCfgCtrl));

        private GrabImageCfg config;

        #region Windows Form Designer generated code

        private IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private CheckBox loResolutionCheckBox;
        private CheckBox blackAndWhiteCheckBox;
        private TextBox imageNameTextBox;
        private Label imageNameLabel;
        private Label imageRotationLabel;
        private ComboBox imageRotationComboBox;

        #endregion Windows Form Designer generated code

        public bool ShowMore { get { return false; } }
        public IComponentCfg Config {
            get { return config; }
            // A value that is not a GrabImageCfg leaves config null, and Redraw then changes
            // nothing.
            set { config = value as GrabImageCfg; Redraw(); }
        }

        public GrabImageCfgCtrl() {
            InitializeComponent();
        }

        private void GrabImageCfgCtrl_Load(object sender, EventArgs e) {
            // Adds one description per rotation, from rn0 through rn270 in enum order, so the loop
            // relies on those members being consecutive. Redraw runs again here so the rotation
            // text is set once the list is filled.
            for (Common.ImageRotation rotation = Common.ImageRotation.rn0; rotation <= Common.ImageRotation.rn270; rotation++)
                imageRotationComboBox.Items.Add(Common.GetDescription.ToDescription(rotation));
            Redraw();
        }

        public void Closing() {
        }

        private void Redraw() {
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            imageNameTextBox.Text = config.ImageFileName;
            blackAndWhiteCheckBox.Checked = config.BlackAndWhite;
            loResolutionCheckBox.Checked = config.LowResolution;
            // The rotation is shown by setting the combo text to its description, the same text
            // VerifyCfg and UpdateCfg match back to an enum value.
            imageRotationComboBox.Text = Common.GetDescription.ToDescription(config.ImageRotation);
        }

        /// <summary>
        /// Enables all five inputs, which the designer creates disabled.
        /// </summary>
        public void Unlock() {
            nameTextBox.Enabled =
                imageNameTextBox.Enabled =
                blackAndWhiteCheckBox.Enabled =
                loResolutionCheckBox.Enabled =
                imageRotationComboBox.Enabled = true;
        }

        /// <summary>
        /// Passes only if the combo text equals the description of some rotation. Otherwise a line
        /// naming the rotation label is appended to message and UpdateErr is returned.
        /// </summary>
        public Common.CfgUpdateFlags VerifyCfg(ref string message) {
            for (Common.ImageRotation ir = Common.ImageRotation.rn0; ir <= Common.ImageRotation.rn270; ir++) {
                if (imageRotationComboBox.Text.Equals(Common.GetDescription.ToDescription(ir)))
                    return Common.CfgUpdateFlags.NoChange;
            }
            message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, imageRotationLabel.Text);
            return Common.CfgUpdateFlags.UpdateErr;
        }

        public Common.CfgUpdateFlags UpdateCfg() {
            Common.CfgUpdateFlags hasUpdated = Common.CfgUpdateFlags.NoChange;
            if (config == null)
                return Common.CfgUpdateFlags.UpdateErr;
            if (config.Name != nameTextBox.Text) {
                config.Name = nameTextBox.Text;
                // A rename sets only the name flags and does not by itself raise the change event.
                hasUpdated |= Common.CfgUpdateFlags.NameChange | Common.CfgUpdateFlags.NameChangeX;
            }
            if (config.ImageFileName != imageNameTextBox.Text) {
                config.ImageFileName = imageNameTextBox.Text;
                hasUpdated |= Common.CfgUpdateFlags.CfgChange | Common.CfgUpdateFlags.CfgChangeX;
            }
            if (!config.BlackAndWhite.Equals(blackAndWhiteCheckBox.Checked)) {
                config.BlackAndWhite = blackAndWhiteCheckBox.Checked;
                hasUpdated |= Common.CfgUpdateFlags.CfgChange | Common.CfgUpdateFlags.CfgChangeX;
            }
            if (!config.LowResolution.Equals(loResolutionCheckBox.Checked)) {
                config.LowResolution = loResolutionCheckBox.Checked;
                hasUpdated |= Common.CfgUpdateFlags.CfgChange | Common.CfgUpdateFlags.CfgChangeX;
            }
            // Text matching no description leaves the stored rotation as it was. For example,
            // toggling only black and white yields CfgChange | CfgChangeX and fires the event
            // below.
            for (Common.ImageRotation ir = Common.ImageRotation.rn0; ir <= Common.ImageRotation.rn270; ir++) {
                if (imageRotationComboBox.Text.Equals(Common.GetDescription.ToDescription(ir)) && !config.ImageRotation.Equals(ir)) {
                    config.ImageRotation = ir;
                    hasUpdated |= Common.CfgUpdateFlags.CfgChange | Common.CfgUpdateFlags.CfgChangeX;
                    break;
                }
            }
            // Only CfgChange triggers the event, and the event carries this same config object.
            if ((hasUpdated & Common.CfgUpdateFlags.CfgChange) != 0)
                Component.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            return hasUpdated;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.loResolutionCheckBox = new System.Windows.Forms.CheckBox();
            this.blackAndWhiteCheckBox = new System.Windows.Forms.CheckBox();
            this.imageNameTextBox = new System.Windows.Forms.TextBox();
            this.imageNameLabel = new System.Windows.Forms.Label();
            this.imageRotationLabel = new System.Windows.Forms.Label();
            this.imageRotationComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new Point(149, 69);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(171, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(24, 72);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(95, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Test method name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new Point(146, 43);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // loResolutionCheckBox
            // 
            this.loResolutionCheckBox.AutoSize = true;
            this.loResolutionCheckBox.Enabled = false;
            this.loResolutionCheckBox.Location = new System.Drawing.Point(149, 149);
            this.loResolutionCheckBox.Name = "loResolutionCheckBox";
            this.loResolutionCheckBox.Size = new System.Drawing.Size(94, 17);
            this.loResolutionCheckBox.TabIndex = 6;
            this.loResolutionCheckBox.Text = "Low resolution";
            this.loResolutionCheckBox.UseVisualStyleBackColor = true;
            // 
            // blackAndWhiteCheckBox
            // 
            this.blackAndWhiteCheckBox.AutoSize = true;
            this.blackAndWhiteCheckBox.Enabled = false;
            this.blackAndWhiteCheckBox.Location = new System.Drawing.Point(149, 126);
            this.blackAndWhiteCheckBox.Name = "blackAndWhiteCheckBox";
            this.blackAndWhiteCheckBox.Size = new System.Drawing.Size(93, 17);
            this.blackAndWhiteCheckBox.TabIndex = 5;
            this.blackAndWhiteCheckBox.Text = "Black && White";
            this.blackAndWhiteCheckBox.UseVisualStyleBackColor = true;
            // 
            // imageNameTextBox
            // 
            this.imageNameTextBox.Enabled = false;
            this.imageNameTextBox.Location = new System.Drawing.Point(149, 95);
            this.imageNameTextBox.Name = "imageNameTextBox";
            this.imageNameTextBox.Size = new System.Drawing.Size(171, 20);
            this.imageNameTextBox.TabIndex = 4;
            // 
            // imageNameLabel
            // 
            this.imageNameLabel.AutoSize = true;
            this.imageNameLabel.Location = new System.Drawing.Point(24, 98);
            this.imageNameLabel.Name = "imageNameLabel";
            this.imageNameLabel.Size = new System.Drawing.Size(81, 13);
            this.imageNameLabel.TabIndex = 3;
            this.imageNameLabel.Text = "Image file name";
            // 
            // imageRotationLabel
            // 
            this.imageRotationLabel.AutoSize = true;
            this.imageRotationLabel.Location = new System.Drawing.Point(24, 175);
            this.imageRotationLabel.Name = "imageRotationLabel";
            this.imageRotationLabel.Size = new System.Drawing.Size(103, 13);
            this.imageRotationLabel.TabIndex = 7;
            this.imageRotationLabel.Text = "Image rotation (ccw)";
            // 
            // imageRotationComboBox
            // 
            this.imageRotationComboBox.Enabled = false;
            this.imageRotationComboBox.FormattingEnabled = true;
            this.imageRotationComboBox.Location = new System.Drawing.Point(149, 172);
            this.imageRotationComboBox.Name = "imageRotationComboBox";
            this.imageRotationComboBox.Size = new System.Drawing.Size(93, 21);
            this.imageRotationComboBox.TabIndex = 8;
            // 
            // GrabImageCfgCtrl
            // 
            this.Controls.Add(this.imageRotationComboBox);
            this.Controls.Add(this.imageRotationLabel);
            this.Controls.Add(this.imageNameTextBox);
            this.Controls.Add(this.imageNameLabel);
            this.Controls.Add(this.blackAndWhiteCheckBox);
            this.Controls.Add(this.loResolutionCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "GrabImageCfgCtrl";
            this.Size = new Size(400, 250);
            this.Load += new System.EventHandler(this.GrabImageCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
