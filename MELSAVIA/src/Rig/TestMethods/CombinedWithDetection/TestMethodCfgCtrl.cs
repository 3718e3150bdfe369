/*
 * Edit control for the test method config. Setting Config fills the name box, the class-name label
 * and the rise checkbox from the config, and UpdateCfg writes any changes back and reports them as
 * flags. Both inputs start disabled, so nothing can be edited until Unlock is called. Redraw also
 * runs on Load.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    ///
    public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private TestMethodCfg config;

        private System.ComponentModel.IContainer components = null;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private CheckBox riseCheckBox;

        ///
        public bool ShowMore => false;

        ///
        public IComponentCfg Config
        {
            set
            {
                // A config of another type becomes null, and Redraw then leaves the fields as they
                // are.
                config = value as TestMethodCfg;
                Redraw();
            }
            get { return config; }
        }

        ///
        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

        ///
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Redraw();
        }

        ///
        public void Closing()
        {
        }

        ///
        private void Redraw()
        {
            if (config == null) return;
            // Dereferences the config's Factory and shows its ClassName as read-only text.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            riseCheckBox.Checked = config.IsRise;
        }

        ///
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            riseCheckBox.Enabled = true;
        }

        ///
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // No checks are made: the message is left untouched and NO_UPDATE is always returned.
            return CfgUpdateFlags.NO_UPDATE;
        }

        ///
        public CfgUpdateFlags UpdateCfg()
        {
            var f = CfgUpdateFlags.NO_UPDATE;
            // ERROR is returned before any field is compared when no config is bound.
            if (config == null) return CfgUpdateFlags.ERROR;

            // A rename is flagged as a component change, e.g. changing only the name gives
            // UPDATED_NOT_SAVED and COMPONENT_UPDATED.
            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                f |= CfgUpdateFlags.UPDATED_NOT_SAVED |
                     CfgUpdateFlags.COMPONENT_UPDATED;
            }
            
            // A direction change is flagged as a parameter change, and its flags combine with the
            // rename flags when both changed.
            if (config.IsRise != riseCheckBox.Checked)
            {
                config.IsRise = riseCheckBox.Checked;
                f |= CfgUpdateFlags.UPDATED_NOT_SAVED |
                     CfgUpdateFlags.PARAMS_UPDATED;
            }

            return f;
        }

        ///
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
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.riseCheckBox = new CheckBox();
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
            // riseCheckBox
            // 
            this.riseCheckBox.AutoSize = true;
            this.riseCheckBox.Enabled = false;
            this.riseCheckBox.Location = new System.Drawing.Point(137, 86);
            this.riseCheckBox.Name = "riseCheckBox";
            this.riseCheckBox.Size = new System.Drawing.Size(138, 17);
            this.riseCheckBox.TabIndex = 6;
            this.riseCheckBox.Text = "Rise (unchecked = Fall)";
            this.riseCheckBox.UseVisualStyleBackColor = true;
            // 
            // TestMethodCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.riseCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "TestMethodCfgCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.Load += new EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
