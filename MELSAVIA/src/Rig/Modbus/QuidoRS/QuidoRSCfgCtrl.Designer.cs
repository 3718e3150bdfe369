namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    partial class QuidoRSCfgCtrl
    {
        /// <summary>Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.componentNameLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.modbusAddressLabel = new System.Windows.Forms.Label();
            this.modbusAddressTextBox = new System.Windows.Forms.TextBox();
            this.variantLabel = new System.Windows.Forms.Label();
            this.variantComboBox = new System.Windows.Forms.ComboBox();
            this.readInputsLabel = new System.Windows.Forms.Label();
            this.readInputsCheckBox = new System.Windows.Forms.CheckBox();
            this.watchdogLabel = new System.Windows.Forms.Label();
            this.watchdogCheckBox = new System.Windows.Forms.CheckBox();
            this.watchdogBitLabel = new System.Windows.Forms.Label();
            this.watchdogBitTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // componentNameLabel
            // 
            this.componentNameLabel.AutoSize = true;
            this.componentNameLabel.Location = new System.Drawing.Point(143, 28);
            this.componentNameLabel.Name = "componentNameLabel";
            this.componentNameLabel.Size = new System.Drawing.Size(83, 13);
            this.componentNameLabel.TabIndex = 0;
            this.componentNameLabel.Text = "ComponentName";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(36, 55);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(80, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(146, 52);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(36, 81);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(80, 13);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Parent Name";
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new System.Drawing.Point(146, 78);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new System.Drawing.Size(130, 21);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // modbusAddressLabel
            // 
            this.modbusAddressLabel.AutoSize = true;
            this.modbusAddressLabel.Location = new System.Drawing.Point(36, 107);
            this.modbusAddressLabel.Name = "modbusAddressLabel";
            this.modbusAddressLabel.Size = new System.Drawing.Size(80, 13);
            this.modbusAddressLabel.TabIndex = 5;
            this.modbusAddressLabel.Text = "Modbus Address";
            // 
            // modbusAddressTextBox
            // 
            this.modbusAddressTextBox.Enabled = false;
            this.modbusAddressTextBox.Location = new System.Drawing.Point(146, 104);
            this.modbusAddressTextBox.Name = "modbusAddressTextBox";
            this.modbusAddressTextBox.Size = new System.Drawing.Size(46, 20);
            this.modbusAddressTextBox.TabIndex = 6;
            // 
            // variantLabel
            // 
            this.variantLabel.AutoSize = true;
            this.variantLabel.Location = new System.Drawing.Point(36, 133);
            this.variantLabel.Name = "variantLabel";
            this.variantLabel.Size = new System.Drawing.Size(80, 13);
            this.variantLabel.TabIndex = 7;
            this.variantLabel.Text = "Variant";
            // 
            // variantComboBox
            // 
            this.variantComboBox.Enabled = false;
            this.variantComboBox.FormattingEnabled = true;
            this.variantComboBox.Location = new System.Drawing.Point(146, 130);
            this.variantComboBox.Name = "variantComboBox";
            this.variantComboBox.Size = new System.Drawing.Size(130, 21);
            this.variantComboBox.TabIndex = 8;
            // 
            // readInputsLabel
            // 
            this.readInputsLabel.AutoSize = true;
            this.readInputsLabel.Location = new System.Drawing.Point(36, 159);
            this.readInputsLabel.Name = "readInputsLabel";
            this.readInputsLabel.Size = new System.Drawing.Size(80, 13);
            this.readInputsLabel.TabIndex = 9;
            this.readInputsLabel.Text = "Read Inputs";
            // 
            // readInputsCheckBox
            // 
            this.readInputsCheckBox.Enabled = false;
            this.readInputsCheckBox.Location = new System.Drawing.Point(146, 156);
            this.readInputsCheckBox.Name = "readInputsCheckBox";
            this.readInputsCheckBox.Size = new System.Drawing.Size(20, 17);
            this.readInputsCheckBox.TabIndex = 10;
            this.readInputsCheckBox.UseVisualStyleBackColor = true;
            // 
            // watchdogLabel
            // 
            this.watchdogLabel.AutoSize = true;
            this.watchdogLabel.Location = new System.Drawing.Point(36, 185);
            this.watchdogLabel.Name = "watchdogLabel";
            this.watchdogLabel.Size = new System.Drawing.Size(80, 13);
            this.watchdogLabel.TabIndex = 11;
            this.watchdogLabel.Text = "Watchdog";
            // 
            // watchdogCheckBox
            // 
            this.watchdogCheckBox.Enabled = false;
            this.watchdogCheckBox.Location = new System.Drawing.Point(146, 182);
            this.watchdogCheckBox.Name = "watchdogCheckBox";
            this.watchdogCheckBox.Size = new System.Drawing.Size(20, 17);
            this.watchdogCheckBox.TabIndex = 12;
            this.watchdogCheckBox.UseVisualStyleBackColor = true;
            // 
            // watchdogBitLabel
            // 
            this.watchdogBitLabel.AutoSize = true;
            this.watchdogBitLabel.Location = new System.Drawing.Point(36, 211);
            this.watchdogBitLabel.Name = "watchdogBitLabel";
            this.watchdogBitLabel.Size = new System.Drawing.Size(80, 13);
            this.watchdogBitLabel.TabIndex = 13;
            this.watchdogBitLabel.Text = "Watchdog Bit";
            // 
            // watchdogBitTextBox
            // 
            this.watchdogBitTextBox.Enabled = false;
            this.watchdogBitTextBox.Location = new System.Drawing.Point(146, 208);
            this.watchdogBitTextBox.Name = "watchdogBitTextBox";
            this.watchdogBitTextBox.Size = new System.Drawing.Size(46, 20);
            this.watchdogBitTextBox.TabIndex = 14;
            // 
            // QuidoRSCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.componentNameLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.modbusAddressLabel);
            this.Controls.Add(this.modbusAddressTextBox);
            this.Controls.Add(this.variantLabel);
            this.Controls.Add(this.variantComboBox);
            this.Controls.Add(this.readInputsLabel);
            this.Controls.Add(this.readInputsCheckBox);
            this.Controls.Add(this.watchdogLabel);
            this.Controls.Add(this.watchdogCheckBox);
            this.Controls.Add(this.watchdogBitLabel);
            this.Controls.Add(this.watchdogBitTextBox);
            this.Name = "QuidoRSCfgCtrl";
            this.Size = new System.Drawing.Size(320, 257);
            this.Load += new System.EventHandler(this.QuidoRSCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label componentNameLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.Windows.Forms.Label modbusAddressLabel;
        private System.Windows.Forms.TextBox modbusAddressTextBox;
        private System.Windows.Forms.Label variantLabel;
        private System.Windows.Forms.ComboBox variantComboBox;
        private System.Windows.Forms.Label readInputsLabel;
        private System.Windows.Forms.CheckBox readInputsCheckBox;
        private System.Windows.Forms.Label watchdogLabel;
        private System.Windows.Forms.CheckBox watchdogCheckBox;
        private System.Windows.Forms.Label watchdogBitLabel;
        private System.Windows.Forms.TextBox watchdogBitTextBox;
    }
}
