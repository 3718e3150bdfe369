/*
 * Editor control for the heat-meter configuration that displays the factory's ClassName above an
 * editable name field. The field is disabled until Unlock. UpdateCfg is the only place where the
 * edited text reaches the configuration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters
{
    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private TestMethodCfg config;
        private IContainer components = null;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;

        public bool ShowMore { get { return false; } }
        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // Any value that is not a heat-meter TestMethodCfg, null included, leaves config
                // null, so Redraw returns without touching the controls.
                config = value as TestMethodCfg;
                Redraw();
            }
        }

        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // Fills the controls when the form loads, covering a Config that was set before
            // display.
            Redraw();
        }

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null)
                return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock()
        {
            // Only the name box is locked; enabling it is the only change Unlock makes.
            nameTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            return CfgUpdateFlags.None;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // ParamsChange is reported even when the text equals the old name. A missing
            // configuration yields Recreate, and nothing is written.
            CfgUpdateFlags flags = CfgUpdateFlags.ParamsChange;
            if (config == null)
                return CfgUpdateFlags.Recreate;
            config.Name = nameTextBox.Text;
            return flags;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(137, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 5;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(27, 60);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 4;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(134, 33);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 3;
            this.classNameLabel.Text = "ComonentName";
            // 
            // BasicPrinterCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "BasicPrinterCfgCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
