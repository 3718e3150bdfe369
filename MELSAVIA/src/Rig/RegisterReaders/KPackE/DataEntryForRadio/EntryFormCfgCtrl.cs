/*
 * Lets a user edit the radio data-entry config. On load it lists those of the parent dialog's
 * component entities whose factory is the KPackE Radio factory. Redraw shows the current config,
 * and Unlock enables the fields, which start disabled. VerifyCfg rejects a radio name that is not
 * in the list, and UpdateCfg writes the name and radio back into the config.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using MELSAVIA.Rig.Generic;
using log4net;
using MELSAVIA.UI;
using MELSAVIA.UI.Bench.Components;
using Common;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio
{
    public class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private ComponentParametersDlg parent;
        private EntryFormCfg config;

        private System.ComponentModel.IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private Label radioLabel;
        private ComboBox radioComboBox;

        public bool ShowMore { get { return false; } }

        public IComponentCfg Config
        {
            get { return config; }
            // Setting a config redraws at once, so the fields fill even if Load returned early.
            set { config = value as EntryFormCfg; Redraw(); }
        }

        public EntryFormCfgCtrl()
        {
            InitializeComponent();
        }

        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();

            // Outside a ComponentParametersDlg no radios are listed, and Load stops here.
            parent = ParentForm as ComponentParametersDlg;
            if (parent == null) return;
            if (parent.CmpntEntities != null)
            {
                foreach (var ent in parent.CmpntEntities)
                {
                    if (MelsaviaComponents.CmpntFactoryFromClassName(ent.ClassName) is MELSAVIA.Rig.RegisterReaders.KPackE.Radio.Factory)
                        radioComboBox.Items.Add(ent.Name);
                }
            }

            Redraw();
        }

        private void Localize()
        {

        }


        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;

            radioComboBox.Text = config.Radio;
          
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            radioComboBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            CfgUpdateFlags f = CfgUpdateFlags.NoChanges;

            // With an empty list, as when no radio component exists, every entry fails. The
            // message is appended to, not replaced.
            if (!radioComboBox.Items.Contains(radioComboBox.Text))
            {
                f |= CfgUpdateFlags.CfgError;
                message += Environment.NewLine + "Invalid 'Radio'";
            }
            return f;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            CfgUpdateFlags flag = CfgUpdateFlags.Success;
            // Returns an error without reading the fields when no config has been set.
            if (config == null) return CfgUpdateFlags.CfgError;
            config.Name = (nameTextBox.Text);

            config.Radio = radioComboBox.Text;
           
            return flag;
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
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.classNameLabel = new Label();
            this.radioLabel = new Label();
            this.radioComboBox = new ComboBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(99, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(164, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(35, 60);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(96, 33);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // radioLabel
            // 
            this.radioLabel.AutoSize = true;
            this.radioLabel.Location = new System.Drawing.Point(35, 86);
            this.radioLabel.Name = "radioLabel";
            this.radioLabel.Size = new System.Drawing.Size(35, 13);
            this.radioLabel.TabIndex = 3;
            this.radioLabel.Text = "Radio";
            // 
            // radioComboBox
            // 
            this.radioComboBox.Enabled = false;
            this.radioComboBox.FormattingEnabled = true;
            this.radioComboBox.Location = new System.Drawing.Point(99, 83);
            this.radioComboBox.Name = "radioComboBox";
            this.radioComboBox.Size = new System.Drawing.Size(164, 21);
            this.radioComboBox.TabIndex = 4;
            // 
            // EntryFormCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.radioComboBox);
            this.Controls.Add(this.radioLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.Load += new EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
