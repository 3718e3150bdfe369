/*
 * WinForms control for editing a DiverterTest configuration. It shows the factory's class name and
 * the config name, keeps the name box disabled until Unlock, and writes the edited name back in
 * UpdateCfg.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.DiverterTest
{
    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Null when no config was set or when the value set was not a TestMethodCfg.
        /// </summary>
        private TestMethodCfg config;

#region IComponentCfgCtrl property

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get
            {
                return this.config;
            }
            set
            {
                // The as cast turns any other config type into null, which makes Redraw do
                // nothing.
                this.config = value as TestMethodCfg;
                Redraw();
            }
        }

#endregion

#region Constructor
        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }
#endregion

#region UI handlers
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // Redraws on Load as well as in the Config setter, so a config set before the control
            // is shown is drawn again when it loads.
            Redraw();

        }
#endregion

#region IComponentCfgCtrl interface methods

        public void Closing()
        {
        }
        void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }
        public void Unlock()
        {
            // The designer creates the name box disabled, so the name can be edited only after
            // this call.
            nameTextBox.Enabled = true;
        }
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Performs no checks and leaves message unchanged.
            return CfgUpdateFlags.None;
        }
        public CfgUpdateFlags UpdateCfg()
        {
            // With no config there is nothing to update, and Component is returned. Otherwise the
            // text box value becomes the config name and Test is returned.
            CfgUpdateFlags result = CfgUpdateFlags.Test;
            if (config == null) return CfgUpdateFlags.Component;
            config.Name = this.nameTextBox.Text;
            return result;
        }
#endregion

#region Heder
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on an explicit Dispose call, not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
#endregion

        /// <summary>
        /// Designer-created controls, set up and laid out in InitializeComponent.
        /// </summary>
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
#endregion
    }
}
