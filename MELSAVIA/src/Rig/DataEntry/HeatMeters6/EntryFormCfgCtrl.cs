/*
 * Shows one EntryFormCfg in a WinForms panel and writes edits back to it: the name, the default
 * units and three flags. Assigning Config and the Load event both call Redraw to copy config
 * values into the controls. Load first sets the localized captions and fills the units list. The
 * edit fields start disabled until Unlock is called. A host can check the entry with VerifyCfg and
 * then copy it back with UpdateCfg.
 */
using System;
using System.Windows.Forms;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

using Common;

namespace MELSAVIA.Rig.DataEntry.HeatMeters6 {
    /// <summary>Config control interface for component EntryForm.</summary>
    public class EntryFormCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl {
        #region Member variables

        /// <summary>Config of the component.</summary>
        EntryFormCfg config;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private CheckBox showEndStateFormCheckBox;
        private CheckBox enterSNsAtTheEndCheckBox;
        private CheckBox alrenoExtensionsCheckBox;
        private Label defaultUnitsLabel;
        /// <summary>
        /// Holds energy units by their enum names; its text is what VerifyCfg checks and UpdateCfg
        /// parses.
        /// </summary>
        private ComboBox defaultUnitsComboBox;
        #endregion

        #region Properties

        /// <summary>Returns false - this component has no extensions</summary>
		public bool ShowMore { get { return false; } }

        /// <summary>Config of the component.</summary>
        public IComponentCfg Config {
            get { return this.config; }
            // The as cast yields null for any other config type, so Redraw then shows nothing and
            // UpdateCfg returns Error.
            set { this.config = value as EntryFormCfg; this.Redraw(); }
        }
        #endregion

        #region Constructor
        /// <summary>Constructor.</summary>
        public EntryFormCfgCtrl() { InitializeComponent(); }
        #endregion

        #region Event handling

        #region Control

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e) {
            Localize();
            // Steps through each integer value from Unit.Byte up to, but not including,
            // Unit.NotDefined and adds the name of each value that Units.IsEnergy accepts.
            for (Unit ut = Unit.Byte; ut < Unit.NotDefined; ut++) if (Units.IsEnergy(ut)) defaultUnitsComboBox.Items.Add(ut.ToString());
            // Config may be assigned before the control loads, so the fields are refreshed again
            // once captions and list items exist.
            Redraw();
        }
        private void Localize() {
            defaultUnitsLabel.Text = Resources.Strings.Default_units;
            enterSNsAtTheEndCheckBox.Text = Resources.Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Resources.Strings.Show_cycle_end_form;
            alrenoExtensionsCheckBox.Text = Resources.Strings.Alreno_extensions;            
        }
        #endregion
        #endregion

        #region Methods

        public void Closing() { }

        /// <summary>Contains redrawing</summary>
        void Redraw() {
            // With no config the controls keep whatever they showed before.
            if (this.config == null) return;

            this.classNameLabel.Text = this.config.Factory.ClassName;
            this.nameTextBox.Text = this.config.Name;
            this.enterSNsAtTheEndCheckBox.Checked = this.config.EnterSerialNrsAtTheEnd;
            this.showEndStateFormCheckBox.Checked = this.config.ShowCycleEndForm;
            this.alrenoExtensionsCheckBox.Checked = this.config.AlrenoExtensions;
            // Sets the combo text to the enum name, which matches the item strings added in the
            // Load handler.
            this.defaultUnitsComboBox.Text = this.config.DefaultUnits.ToString();
        }

        /// <summary>Make value entry fields enabled</summary>
        public void Unlock() {
            // The designer creates these four controls disabled; the units combo box is not
            // touched here.
            this.nameTextBox.Enabled = true;
            this.enterSNsAtTheEndCheckBox.Enabled = true;
            this.showEndStateFormCheckBox.Enabled = true;
            this.alrenoExtensionsCheckBox.Enabled = true;
        }

        /// <summary>Checks if the component is OK to be saved.</summary>
        /// <param name="message">Error message for a non-verifying component.</param>
        /// <returns>None, if the component is OK to be saved.</returns>
        public CfgUpdateFlags VerifyCfg(ref string message) {
            CfgUpdateFlags flags = CfgUpdateFlags.None;
            // Exact, case-sensitive match against the listed names; typing "kwh" when only "kWh"
            // is listed fails and falls through to the error below.
            foreach (object o in defaultUnitsComboBox.Items) if (o.ToString() == defaultUnitsComboBox.Text) return flags;
            message = string.Format(Resources.Strings.Invalid_0, Resources.Strings.Default_units);
            return CfgUpdateFlags.Error;
        }

        /// <summary>Updates config from controls.</summary>
        /// <returns>Flags describing the update.</returns>
        public CfgUpdateFlags UpdateCfg() {
            // Represent is the result when the config exists and all values were copied.
            CfgUpdateFlags flags = CfgUpdateFlags.Represent;
            if (this.config == null) return CfgUpdateFlags.Error;
            this.config.Name = this.nameTextBox.Text;
            // If no enum name in the range equals the combo text, DefaultUnits keeps its previous
            // value.
            for(Unit ut=Unit.Byte; ut<Unit.NotDefined; ut++) if (ut.ToString()==defaultUnitsComboBox.Text) config.DefaultUnits = ut;
            this.config.EnterSerialNrsAtTheEnd = this.enterSNsAtTheEndCheckBox.Checked;
            this.config.ShowCycleEndForm = this.showEndStateFormCheckBox.Checked;
            this.config.AlrenoExtensions = this.alrenoExtensionsCheckBox.Checked;
            return flags;
        }
        #endregion

        #region Windows designer

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing) {
            // The container is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.showEndStateFormCheckBox = new System.Windows.Forms.CheckBox();
            this.enterSNsAtTheEndCheckBox = new System.Windows.Forms.CheckBox();
            this.alrenoExtensionsCheckBox = new System.Windows.Forms.CheckBox();
            this.defaultUnitsLabel = new System.Windows.Forms.Label();
            this.defaultUnitsComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(113, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(23, 60);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(110, 33);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // showEndStateFormCheckBox
            // 
            this.showEndStateFormCheckBox.AutoSize = true;
            this.showEndStateFormCheckBox.Enabled = false;
            this.showEndStateFormCheckBox.Location = new System.Drawing.Point(113, 139);
            this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
            this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
            this.showEndStateFormCheckBox.TabIndex = 4;
            this.showEndStateFormCheckBox.Text = "Watermeter end state form";
            this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
            // 
            // enterSNsAtTheEndCheckBox
            // 
            this.enterSNsAtTheEndCheckBox.AutoSize = true;
            this.enterSNsAtTheEndCheckBox.Enabled = false;
            this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(113, 116);
            this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
            this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
            this.enterSNsAtTheEndCheckBox.TabIndex = 3;
            this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
            this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
            // 
            // alrenoExtensionsCheckBox
            // 
            this.alrenoExtensionsCheckBox.AutoSize = true;
            this.alrenoExtensionsCheckBox.Enabled = false;
            this.alrenoExtensionsCheckBox.Location = new System.Drawing.Point(113, 162);
            this.alrenoExtensionsCheckBox.Name = "alrenoExtensionsCheckBox";
            this.alrenoExtensionsCheckBox.Size = new System.Drawing.Size(114, 17);
            this.alrenoExtensionsCheckBox.TabIndex = 5;
            this.alrenoExtensionsCheckBox.Text = "Alreno extensions";
            this.alrenoExtensionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // defaultUnitsLabel
            // 
            this.defaultUnitsLabel.AutoSize = true;
            this.defaultUnitsLabel.Location = new System.Drawing.Point(23, 87);
            this.defaultUnitsLabel.Name = "defaultUnitsLabel";
            this.defaultUnitsLabel.Size = new System.Drawing.Size(66, 13);
            this.defaultUnitsLabel.TabIndex = 6;
            this.defaultUnitsLabel.Text = "Default units";
            // 
            // defaultUnitsComboBox
            // 
            this.defaultUnitsComboBox.FormattingEnabled = true;
            this.defaultUnitsComboBox.Location = new System.Drawing.Point(113, 84);
            this.defaultUnitsComboBox.Name = "defaultUnitsComboBox";
            this.defaultUnitsComboBox.Size = new System.Drawing.Size(130, 21);
            this.defaultUnitsComboBox.TabIndex = 7;
            // 
            // EntryFormCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.defaultUnitsComboBox);
            this.Controls.Add(this.defaultUnitsLabel);
            this.Controls.Add(this.alrenoExtensionsCheckBox);
            this.Controls.Add(this.enterSNsAtTheEndCheckBox);
            this.Controls.Add(this.showEndStateFormCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

    }
}
