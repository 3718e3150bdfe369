/*
 * A WinForms editor for a RoiCfg that covers its name, parent camera, black-and-white and
 * low-resolution flags, and image rotation. On Load it takes the hosting ComponentParametersDlg,
 * fills the camera and rotation lists, and then redraws from the config. The host then calls
 * Unlock to allow edits, VerifyCfg to check the two lists, and UpdateCfg to copy the controls back
 * into the config. UpdateCfg returns the change flags and forwards image-setting changes through
 * Roi.OnCfgChange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStart
{
    /// <summary>
    /// Editor for a RoiCfg. The controls stay disabled until Unlock is called. Edits are written
    /// back only in UpdateCfg.
    /// </summary>
    public class RoiCfgCtrl : UserControl, Generic.IComponentCfgCtrl
    {
        /// <summary>
        /// Used only to log exceptions thrown by CmdResponseHandler subscribers.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(RoiCfgCtrl));
        /// <summary>
        /// Set in RoiCfgCtrl_Load. It stays null when the control is hosted in any other form.
        /// </summary>
        private UI.Bench.Components.ComponentParametersDlg parent;

        private IContainer components;
        private Label parentNameLabel;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private ComboBox parentNameComboBox;
        private Label label1;
        private TextBox textBox1;
        private ComboBox imageRotationComboBox;
        private Label imageRotationLabel;
        private CheckBox blackAndWhiteCheckBox;
        private CheckBox loResolutionCheckBox;

        public bool ShowMore => false;

        /// <summary>
        /// Null when Config is given something that is not a RoiCfg. In that case Redraw does
        /// nothing and UpdateCfg returns NOT_VALID.
        /// </summary>
        private RoiCfg config;

        /// <summary>
        /// Setting Config redraws at once. If this happens before Load, Load redraws again after
        /// the lists are filled.
        /// </summary>
        public Generic.IComponentCfg Config { get => config; set { config = value as RoiCfg; Redraw(); } }

        public RoiCfgCtrl()
        {
            InitializeComponent();
        }

        private void RoiCfgCtrl_Load(object sender, EventArgs e)
        {
            // Outside a ComponentParametersDlg the combo boxes are not filled, so VerifyCfg will
            // reject any parent and any rotation.
            parent = ParentForm as UI.Bench.Components.ComponentParametersDlg;
            if (parent == null)
                return;
            if (parent.CmpntEntities != null)
            {
                foreach (var ce in parent.CmpntEntities)
                {
                    // Only components built by the CLP1611 factory can be offered as the parent
                    // camera.
                    if (MelsaviaComponents.CmpntFactoryFromClassName(ce.ClassName) is CLP1611.Factory)
                        parentNameComboBox.Items.Add(ce.Name);
                }
            }
            // Relies on the ImageRotation values from Degrees_0 to Degrees_270 being consecutive.
            // UpdateCfg matches the text back using the same loop.
            for (ImageRotation i = ImageRotation.Degrees_0; i <= ImageRotation.Degrees_270; ++i) imageRotationComboBox.Items.Add(GetDescription.ToDescription(i));
            Redraw();
        }

        public void Closing()
        { }

        private void Redraw()
        {
            // Leaves the controls as they are when no RoiCfg has been set.
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            // "---" stands for an empty parent name. UpdateCfg turns it back into an empty string.
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            blackAndWhiteCheckBox.Checked = config.BlackAndWhite;
            loResolutionCheckBox.Checked = config.LowResolution;
            // Uses the same description text as the rotation list filled in Load, so a valid
            // rotation matches one of the items.
            imageRotationComboBox.Text = GetDescription.ToDescription(config.ImageRotation);
        }

        /// <summary>
        /// The class name label is never made editable.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            blackAndWhiteCheckBox.Enabled = true;
            loResolutionCheckBox.Enabled = true;
            imageRotationComboBox.Enabled = true;
        }

        /// <param name="message"></param>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Problems are appended to the caller's message, one per new line. With both lists
            // invalid, two lines are added and NOT_VALID is returned. The name text box is not
            // checked.
            var f = CfgUpdateFlags.NONE;

            // Typed text is accepted only if it exactly matches an item in the list.
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                f |= CfgUpdateFlags.NOT_VALID;
                message += Environment.NewLine + string.Format(Strings.Invalid_0, parentNameLabel.Text);
            }
            if (!imageRotationComboBox.Items.Contains(imageRotationComboBox.Text))
            {
                f |= CfgUpdateFlags.NOT_VALID;
                message += Environment.NewLine + string.Format(Strings.Invalid_0, imageRotationLabel.Text);
            }
            return f;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // Flags from every changed field are ORed together. For example, a rename plus a
            // black-and-white toggle gives COMPONENT and PARAMETER, with a single change
            // notification.
            var f = CfgUpdateFlags.NONE;

            if (config == null)
                return CfgUpdateFlags.NOT_VALID;
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                // A name or parent change sets COMPONENT, which is separate from the PARAMETER
                // flag used for live image settings.
                f |= CfgUpdateFlags.COMPONENT;
            }
            // Maps the "---" placeholder shown by Redraw back to an empty parent name.
            var p = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            if (config.ParentName != p)
            {
                config.ParentName = p;
                f |= CfgUpdateFlags.COMPONENT;
            }
            if (config.BlackAndWhite != blackAndWhiteCheckBox.Checked)
            {
                config.BlackAndWhite = blackAndWhiteCheckBox.Checked;
                f |= CfgUpdateFlags.PARAMETER;
            }
            if (config.LowResolution != loResolutionCheckBox.Checked)
            {
                config.LowResolution = loResolutionCheckBox.Checked;
                f |= CfgUpdateFlags.PARAMETER;
            }
            // If the text matches no description, the rotation is left unchanged. VerifyCfg is
            // expected to have rejected that case already.
            for (ImageRotation i = ImageRotation.Degrees_0; i <= ImageRotation.Degrees_270; ++i)
            {
                if (imageRotationComboBox.Text == GetDescription.ToDescription(i))
                {
                    if (config.ImageRotation != i)
                    {
                        config.ImageRotation = i;
                        f |= CfgUpdateFlags.PARAMETER;
                    }
                    // Stops at the first description that matches the text, whether or not the
                    // rotation changed.
                    break;
                }
            }
            // Only image-setting changes are sent to running Roi components, which copy them by
            // name.
            if ((f & CfgUpdateFlags.PARAMETER) != 0)
                Roi.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            return f;
        }

        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void OnCmdResponse(Object sender, CmdResponseArgs args)
        {
            // Handler exceptions are logged and do not reach the caller.
            if (CmdResponseHandler == null) return;
            // Runs every subscriber in one invocation, so an exception from one subscriber stops
            // the ones after it.
            try
            {
                CmdResponseHandler(sender, args);
            }
            catch (Exception exc)
            {
                log.Error("CmdResponseHandler(...) failed", exc);
            }
        }

        /// <summary>
        /// Static, so it is shared by every RoiCfgCtrl instance. Only OnCmdResponse raises it.
        /// </summary>
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

        /// <summary>
        /// This control never subscribes to CmdResponseHandler, so both the start and stop methods
        /// are empty.
        /// </summary>
        public void StartResponseHandler()
        { }

        public void StopResponseHandler()
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every editable control starts with Enabled set to false, and Unlock turns them on. The
        /// Load handler is attached here, so list filling waits until the control is loaded into a
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.parentNameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.parentNameComboBox = new ComboBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.imageRotationComboBox = new ComboBox();
            this.imageRotationLabel = new Label();
            this.blackAndWhiteCheckBox = new CheckBox();
            this.loResolutionCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new Point(20, 77);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new Size(43, 13);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Camera";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new Point(139, 49);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(174, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(20, 52);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new Point(136, 26);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new Size(114, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComponentClassName";
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new Point(139, 74);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new Size(174, 21);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(-211, -147);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Arguments";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new Point(-125, -150);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(372, 20);
            this.textBox1.TabIndex = 6;
            // 
            // imageRotationComboBox
            // 
            this.imageRotationComboBox.Enabled = false;
            this.imageRotationComboBox.FormattingEnabled = true;
            this.imageRotationComboBox.Location = new Point(139, 154);
            this.imageRotationComboBox.Name = "imageRotationComboBox";
            this.imageRotationComboBox.Size = new Size(93, 21);
            this.imageRotationComboBox.TabIndex = 8;
            // 
            // imageRotationLabel
            // 
            this.imageRotationLabel.AutoSize = true;
            this.imageRotationLabel.Location = new Point(20, 157);
            this.imageRotationLabel.Name = "imageRotationLabel";
            this.imageRotationLabel.Size = new Size(103, 13);
            this.imageRotationLabel.TabIndex = 7;
            this.imageRotationLabel.Text = "Image rotation (ccw)";
            // 
            // blackAndWhiteCheckBox
            // 
            this.blackAndWhiteCheckBox.AutoSize = true;
            this.blackAndWhiteCheckBox.Enabled = false;
            this.blackAndWhiteCheckBox.Location = new Point(139, 108);
            this.blackAndWhiteCheckBox.Name = "blackAndWhiteCheckBox";
            this.blackAndWhiteCheckBox.Size = new Size(93, 17);
            this.blackAndWhiteCheckBox.TabIndex = 5;
            this.blackAndWhiteCheckBox.Text = "Black && White";
            this.blackAndWhiteCheckBox.UseVisualStyleBackColor = true;
            // 
            // loResolutionCheckBox
            // 
            this.loResolutionCheckBox.AutoSize = true;
            this.loResolutionCheckBox.Enabled = false;
            this.loResolutionCheckBox.Location = new Point(139, 131);
            this.loResolutionCheckBox.Name = "loResolutionCheckBox";
            this.loResolutionCheckBox.Size = new Size(94, 17);
            this.loResolutionCheckBox.TabIndex = 6;
            this.loResolutionCheckBox.Text = "Low resolution";
            this.loResolutionCheckBox.UseVisualStyleBackColor = true;
            // 
            // RoiCfgCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.imageRotationComboBox);
            this.Controls.Add(this.imageRotationLabel);
            this.Controls.Add(this.blackAndWhiteCheckBox);
            this.Controls.Add(this.loResolutionCheckBox);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "RoiCfgCtrl";
            this.Size = new Size(500, 300);
            this.Load += new EventHandler(this.RoiCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
