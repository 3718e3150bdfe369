namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    partial class PumpCfgCtrl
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
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.componentNameLabel = new System.Windows.Forms.Label();
            this.modbusAddressLabel = new System.Windows.Forms.Label();
            this.modbusAddressTextBox = new System.Windows.Forms.TextBox();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.bitPositionTextBox = new System.Windows.Forms.TextBox();
            this.bitPositionLabel = new System.Windows.Forms.Label();
            this.delayTextBox = new System.Windows.Forms.TextBox();
            this.delayLabel = new System.Windows.Forms.Label();
            this.unitsComboBox = new System.Windows.Forms.ComboBox();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.formatTextBox = new System.Windows.Forms.TextBox();
            this.formatLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(36, 81);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(69, 13);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Parent Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(146, 52);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(36, 55);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // componentNameLabel
            // 
            this.componentNameLabel.AutoSize = true;
            this.componentNameLabel.Location = new System.Drawing.Point(143, 28);
            this.componentNameLabel.Name = "componentNameLabel";
            this.componentNameLabel.Size = new System.Drawing.Size(83, 13);
            this.componentNameLabel.TabIndex = 0;
            this.componentNameLabel.Text = "ComonentName";
            // 
            // modbusAddressLabel
            // 
            this.modbusAddressLabel.AutoSize = true;
            this.modbusAddressLabel.Location = new System.Drawing.Point(36, 157);
            this.modbusAddressLabel.Name = "modbusAddressLabel";
            this.modbusAddressLabel.Size = new System.Drawing.Size(86, 13);
            this.modbusAddressLabel.TabIndex = 7;
            this.modbusAddressLabel.Text = "Modbus Address";
            // 
            // modbusAddressTextBox
            // 
            this.modbusAddressTextBox.Enabled = false;
            this.modbusAddressTextBox.Location = new System.Drawing.Point(146, 154);
            this.modbusAddressTextBox.Name = "modbusAddressTextBox";
            this.modbusAddressTextBox.Size = new System.Drawing.Size(46, 20);
            this.modbusAddressTextBox.TabIndex = 8;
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
            // bitPositionTextBox
            // 
            this.bitPositionTextBox.Enabled = false;
            this.bitPositionTextBox.Location = new System.Drawing.Point(146, 104);
            this.bitPositionTextBox.Name = "bitPositionTextBox";
            this.bitPositionTextBox.Size = new System.Drawing.Size(46, 20);
            this.bitPositionTextBox.TabIndex = 22;
            // 
            // bitPositionLabel
            // 
            this.bitPositionLabel.AutoSize = true;
            this.bitPositionLabel.Location = new System.Drawing.Point(36, 107);
            this.bitPositionLabel.Name = "bitPositionLabel";
            this.bitPositionLabel.Size = new System.Drawing.Size(89, 13);
            this.bitPositionLabel.TabIndex = 21;
            this.bitPositionLabel.Text = "Valve Bit Position";
            // 
            // delayTextBox
            // 
            this.delayTextBox.Enabled = false;
            this.delayTextBox.Location = new System.Drawing.Point(146, 129);
            this.delayTextBox.Name = "delayTextBox";
            this.delayTextBox.Size = new System.Drawing.Size(46, 20);
            this.delayTextBox.TabIndex = 24;
            // 
            // delayLabel
            // 
            this.delayLabel.AutoSize = true;
            this.delayLabel.Location = new System.Drawing.Point(35, 131);
            this.delayLabel.Name = "delayLabel";
            this.delayLabel.Size = new System.Drawing.Size(45, 13);
            this.delayLabel.TabIndex = 23;
            this.delayLabel.Text = "Delay[s]";
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.Enabled = false;
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Location = new System.Drawing.Point(146, 206);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new System.Drawing.Size(80, 21);
            this.unitsComboBox.TabIndex = 28;
            // 
            // unitsLabel
            // 
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Location = new System.Drawing.Point(36, 209);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(71, 13);
            this.unitsLabel.TabIndex = 27;
            this.unitsLabel.Text = "Setpoint units";
            // 
            // formatTextBox
            // 
            this.formatTextBox.Enabled = false;
            this.formatTextBox.Location = new System.Drawing.Point(146, 180);
            this.formatTextBox.Name = "formatTextBox";
            this.formatTextBox.Size = new System.Drawing.Size(130, 20);
            this.formatTextBox.TabIndex = 26;
            // 
            // formatLabel
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(36, 183);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(78, 13);
            this.formatLabel.TabIndex = 25;
            this.formatLabel.Text = "Setpoint format";
            // 
            // PumpCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.unitsComboBox);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.formatTextBox);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.delayTextBox);
            this.Controls.Add(this.delayLabel);
            this.Controls.Add(this.bitPositionTextBox);
            this.Controls.Add(this.bitPositionLabel);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.modbusAddressTextBox);
            this.Controls.Add(this.modbusAddressLabel);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.componentNameLabel);
            this.Name = "PumpCfgCtrl";
            this.Size = new System.Drawing.Size(400, 250);
            this.Load += new System.EventHandler(this.PumpCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label componentNameLabel;
        private System.Windows.Forms.Label modbusAddressLabel;
        private System.Windows.Forms.TextBox modbusAddressTextBox;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.Windows.Forms.TextBox bitPositionTextBox;
        private System.Windows.Forms.Label bitPositionLabel;
        private System.Windows.Forms.TextBox delayTextBox;
        private System.Windows.Forms.Label delayLabel;
        private System.Windows.Forms.ComboBox unitsComboBox;
        private System.Windows.Forms.Label unitsLabel;
        private System.Windows.Forms.TextBox formatTextBox;
        private System.Windows.Forms.Label formatLabel;
    }
}
