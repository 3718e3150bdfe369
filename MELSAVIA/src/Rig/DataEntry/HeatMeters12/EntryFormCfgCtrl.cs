/*
 * Edits an EntryFormCfg inside a host configuration dialog through the IComponentCfgCtrl contract.
 * Assigning Config copies the settings into the controls through Redraw. Load fills the unit list
 * and then redraws again, because the config can arrive before the controls have their items.
 * VerifyCfg checks the unit text against the listed names, and UpdateCfg writes the name, the
 * default unit and the three flags back into the same config object. Only the stored DefaultUnits
 * is edited here; the in-use Units field is never touched by this control.
 */
using Common;
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.HeatMeters12
{
    public class EntryFormCfgCtrl: UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Fixed at false whatever config is shown.
        /// </summary>
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Held by reference, so UpdateCfg changes the very object the caller assigned, not a copy
        /// of it.
        /// </summary>
        private EntryFormCfg config;
        public IComponentCfg Config
        {
            set
            {
                // A config of another type becomes null through 'as', and Redraw then leaves the
                // controls as they are.
                config = value as EntryFormCfg;
                Redraw();
            }
            get
            {
                return config;
            }
        }

        public EntryFormCfgCtrl() : base()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            // Lists only energy units, walking the enum up to but not including CNT. Items hold
            // the enum names, so UpdateCfg can map the text back with ToString.
            for (Unit unit = Unit.NONE; unit < Unit.CNT; unit++)
                if (Units.IsEnergy(unit))
                    defaultUnitsComboBox.Items.Add(unit.ToString());
            // Config may be assigned before Load; this second Redraw fills the controls once they
            // exist.
            Redraw();
        }

        private void Localize()
        {
            defaultUnitsLabel.Text = Strings.Default_units;
            enterSNsAtTheEndCheckBox.Text = Strings.Enter_SNs_at_the_end;
            showEndStateFormCheckBox.Text = Strings.Show_cycle_end_form;
            alrenoExtensionsCheckBox.Text = Strings.Alreno_extensions;
        }

        /// <summary>
        /// Nothing is released or saved on close; changes reach the config only through UpdateCfg.
        /// </summary>
        public void Closing()
        {
        }

        private void Redraw()
        {
            // Controls keep their designer defaults until a config is set.
            if (config == null)
                return;
            // Reads the class name through the config's Factory, which the public EntryFormCfg
            // constructor assigns.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
            showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
            alrenoExtensionsCheckBox.Checked = config.AlrenoExtensions;
            // Shows the stored unit by its enum name, the same form the combo items use, so
            // VerifyCfg accepts it unchanged.
            defaultUnitsComboBox.Text = config.DefaultUnits.ToString();
        }

        /// <summary>
        /// Editable controls start disabled in the designer and are enabled only here.
        /// </summary>
        public void Unlock()
        {
            // The unit combo box is not touched here, because the designer never disables it.
            nameTextBox.Enabled = true;
            enterSNsAtTheEndCheckBox.Enabled = true;
            showEndStateFormCheckBox.Enabled = true;
            alrenoExtensionsCheckBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // An empty flag set is the success result; the only other result is VERIFY_FAILED.
            CfgUpdateFlags flags = 0;
            // Passes only when the combo text exactly matches a listed name (ordinal and
            // case-sensitive). Empty or hand-typed text fails.
            foreach (object item in defaultUnitsComboBox.Items)
                if (item.ToString() == defaultUnitsComboBox.Text)
                    return flags;
            // The message names the default-units field, so the host can say which input was
            // rejected.
            message = string.Format(Strings.Invalid_0, Strings.Default_units);
            return CfgUpdateFlags.VERIFY_FAILED;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // REDRAW is the only flag returned after a successful write.
            CfgUpdateFlags flags = CfgUpdateFlags.REDRAW;
            // Without a config nothing is written back and the update counts as failed.
            if (config == null)
                return CfgUpdateFlags.VERIFY_FAILED;
            // Copied without checks, so an empty text box gives an empty Name.
            config.Name = nameTextBox.Text;
            // If no enum name matches, DefaultUnits keeps its previous value.
            for (Unit unit = Unit.NONE; unit < Unit.CNT; unit++)
                if (unit.ToString() == defaultUnitsComboBox.Text)
                    config.DefaultUnits = unit;
            config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
            config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
            config.AlrenoExtensions = alrenoExtensionsCheckBox.Checked;
            return flags;
        }

        #region designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.CheckBox showEndStateFormCheckBox;
        private System.Windows.Forms.CheckBox enterSNsAtTheEndCheckBox;
        private System.Windows.Forms.CheckBox alrenoExtensionsCheckBox;
        private System.Windows.Forms.Label defaultUnitsLabel;
        private System.Windows.Forms.ComboBox defaultUnitsComboBox;

        /// <summary>
        /// In this class components is never assigned, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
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
    }
}
