/*
 * Settings page for the component. Setting Config stores the object and fills the name box and the
 * four check boxes, and Unlock enables them for editing. UpdateCfg writes their values back into
 * that same config object. The controls start disabled, so the page is read-only until Unlock is
 * called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UiBridge;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private EntryFormCfg config;

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return this.config; }
            // A config of another type becomes null, and Redraw then leaves the controls
            // untouched.
            set { this.config = value as EntryFormCfg; Redraw(); }
        }

        #region -- component designer part --

        #region - constructor -

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        #endregion

        #region - event handlers -

        /// <summary>
        /// Redrawing here as well as in the Config setter fills the fields with the current config
        /// whichever of the two happens later.
        /// </summary>
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            Redraw();
        }

        #endregion

        #region - IComponentCfgCtrl -

        private void Localize()
        {
            this.enterSNsAtTheEndCheckBox.Text = Strings.Enter_SNs_at_the_end;
            this.showEndStateFormCheckBox.Text = Strings.Show_cycle_end_form;
            this.saveImagesCheckBox.Text = "Save images";
        }

        public void Closing()
        {
        }

        #endregion

        #region - GUI update -

        /// <summary>
        /// Needs the config's Factory to be set, as the public EntryFormCfg constructor sets it,
        /// because the class name label reads it.
        /// </summary>
        private void Redraw()
        {
            if (this.config == null) return;

            classNameLabel.Text = this.config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            this.hideOrderCheckBox.Checked = config.HideOrder;
            this.enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            this.showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            this.saveImagesCheckBox.Checked = config.SaveImages;
        }

        public void Unlock()
        {
            this.nameTextBox.Enabled = true;
            this.hideOrderCheckBox.Enabled = true;
            this.enterSNsAtTheEndCheckBox.Enabled = true;
            this.showEndStateFormCheckBox.Enabled = true;
            this.saveImagesCheckBox.Enabled = true;
        }

        #endregion

        #region - IComponentCfgCtrl: validate and store -

        /// <summary>
        /// No checks are made, so any entered values pass.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.NoChanges;
        }

        /// <summary>
        /// Reports AnyChanges whenever a config is attached, even if nothing was edited; returns
        /// Error only when there is no config.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags updateFlags = CfgUpdateFlags.AnyChanges;

            if (this.config == null) return CfgUpdateFlags.Error;
            this.config.Name = this.nameTextBox.Text;
            this.config.HideOrder = this.hideOrderCheckBox.Checked;
            this.config.EnterSerialNrsAtTheEnd = this.enterSNsAtTheEndCheckBox.Checked;
            this.config.ShowCycleEndForm = this.showEndStateFormCheckBox.Checked;
            this.config.SaveImages = this.saveImagesCheckBox.Checked;
            return updateFlags;
        }

        #endregion

        #region - [component dessigner code] - 

        private IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private CheckBox showEndStateFormCheckBox;
        private CheckBox enterSNsAtTheEndCheckBox;
        private CheckBox saveImagesCheckBox;
        private CheckBox hideOrderCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout setup: every editable control is created disabled, and the tab order runs name,
        /// hide order, serial numbers at the end, end form, save images.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.showEndStateFormCheckBox = new CheckBox();
            this.enterSNsAtTheEndCheckBox = new CheckBox();
            this.saveImagesCheckBox = new CheckBox();
            this.hideOrderCheckBox = new CheckBox();

            this.SuspendLayout();

            // nameTextBox
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new Point(136, 31);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // nameLabel
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(26, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // classNameLabel
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new Point(133, 10);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new Size(61, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "Class name";
            // showEndStateFormCheckBox
            this.showEndStateFormCheckBox.AutoSize = true;
            this.showEndStateFormCheckBox.Enabled = false;
            this.showEndStateFormCheckBox.Location = new Point(136, 103);
            this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
            this.showEndStateFormCheckBox.Size = new Size(151, 17);
            this.showEndStateFormCheckBox.TabIndex = 5;
            this.showEndStateFormCheckBox.Text = "Watermeter end state form";
            this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
            // enterSNsAtTheEndCheckBox
            this.enterSNsAtTheEndCheckBox.AutoSize = true;
            this.enterSNsAtTheEndCheckBox.Enabled = false;
            this.enterSNsAtTheEndCheckBox.Location = new Point(136, 82);
            this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
            this.enterSNsAtTheEndCheckBox.Size = new Size(167, 17);
            this.enterSNsAtTheEndCheckBox.TabIndex = 4;
            this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
            this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
            // saveImagesCheckBox
            this.saveImagesCheckBox.AutoSize = true;
            this.saveImagesCheckBox.Enabled = false;
            this.saveImagesCheckBox.Location = new Point(136, 124);
            this.saveImagesCheckBox.Name = "saveImagesCheckBox";
            this.saveImagesCheckBox.Size = new Size(87, 17);
            this.saveImagesCheckBox.TabIndex = 6;
            this.saveImagesCheckBox.Text = "Save images";
            this.saveImagesCheckBox.UseVisualStyleBackColor = true;
            // hideOrderCheckBox
            this.hideOrderCheckBox.AutoSize = true;
            this.hideOrderCheckBox.Enabled = false;
            this.hideOrderCheckBox.Location = new Point(136, 61);
            this.hideOrderCheckBox.Name = "hideOrderCheckBox";
            this.hideOrderCheckBox.Size = new Size(103, 17);
            this.hideOrderCheckBox.TabIndex = 3;
            this.hideOrderCheckBox.Text = "Hide 'Order' field";
            this.hideOrderCheckBox.UseVisualStyleBackColor = true;
            // EntryFormCfgCtrl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.hideOrderCheckBox);
            this.Controls.Add(this.saveImagesCheckBox);
            this.Controls.Add(this.enterSNsAtTheEndCheckBox);
            this.Controls.Add(this.showEndStateFormCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new Size(359, 275);
            this.Load += new EventHandler(this.EntryFormCfgCtrl_Load);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
