/*
 * WinForms control for editing a heat-meter method config, where only the name can change. Setting
 * Config redraws from it, and the Load handler redraws again when the control is shown. UpdateCfg
 * writes the text box back into the config. The name box starts disabled and only Unlock enables
 * it, so until Unlock is called the user cannot edit the name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters
{
    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        TestMethodCfg config;

        private IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;

        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Any value that is not a TestMethodCfg becomes null, and Redraw then leaves the fields as
        /// they are.
        /// </summary>
        public IComponentCfg Config { get { return config; } set { config = value as TestMethodCfg; Redraw(); } }

        public TestMethodCfgCtrl() : base() { InitializeComponent(); }

        void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }

        public void Closing() { /* Do nothing.  */ }

        void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock() { nameTextBox.Enabled = true; }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.EvrythingOk;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // Whenever a config is present this reports a name change, even if the text was not
            // edited.
            CfgUpdateFlags updateReason = CfgUpdateFlags.NameChanged;
            if (config == null) return CfgUpdateFlags.Inconsistency;
            config.Name = nameTextBox.Text;
            return updateReason;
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
            nameTextBox = new TextBox();
            nameLabel = new Label();
            classNameLabel = new Label();
            SuspendLayout();
            // 
            // nameTextBox
            // 
            nameTextBox.Enabled = false;
            nameTextBox.Location = new Point(137, 57);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new Size(130, 20);
            nameTextBox.TabIndex = 5;
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(27, 60);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(35, 13);
            nameLabel.TabIndex = 4;
            nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            classNameLabel.AutoSize = true;
            classNameLabel.Location = new Point(134, 33);
            classNameLabel.Name = "classNameLabel";
            classNameLabel.Size = new Size(83, 13);
            classNameLabel.TabIndex = 3;
            classNameLabel.Text = "ComonentName";
            // 
            // TestMethodCfgCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(nameTextBox);
            Controls.Add(nameLabel);
            Controls.Add(classNameLabel);
            Name = "BasicPrinterCfgCtrl";
            Size = new Size(300, 200);
            Load += new EventHandler(EntryFormCfgCtrl_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
