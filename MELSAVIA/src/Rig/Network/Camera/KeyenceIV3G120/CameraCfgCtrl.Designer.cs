namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    partial class CameraCfgCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.hwAddressTextBox = new System.Windows.Forms.TextBox();
            this.hwAddressLabel = new System.Windows.Forms.Label();
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // hwAddressTextBox
            // 
            this.hwAddressTextBox.Enabled = false;
            this.hwAddressTextBox.Location = new System.Drawing.Point(198, 142);
            this.hwAddressTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.hwAddressTextBox.Name = "hwAddressTextBox";
            this.hwAddressTextBox.Size = new System.Drawing.Size(193, 26);
            this.hwAddressTextBox.TabIndex = 6;
            // 
            // hwAddressLabel
            // 
            this.hwAddressLabel.AutoSize = true;
            this.hwAddressLabel.Location = new System.Drawing.Point(42, 146);
            this.hwAddressLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.hwAddressLabel.Name = "hwAddressLabel";
            this.hwAddressLabel.Size = new System.Drawing.Size(107, 20);
            this.hwAddressLabel.TabIndex = 5;
            this.hwAddressLabel.Text = "Serial number";
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(42, 106);
            this.parentNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(100, 20);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Parent name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(198, 63);
            this.nameTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(193, 26);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(42, 68);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(194, 26);
            this.classNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(125, 20);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new System.Drawing.Point(198, 102);
            this.parentNameComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new System.Drawing.Size(193, 28);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // CameraCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hwAddressTextBox);
            this.Controls.Add(this.hwAddressLabel);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "CameraCfgCtrl";
            this.Size = new System.Drawing.Size(603, 391);
            this.Load += new System.EventHandler(this.CameraCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox hwAddressTextBox;
        private System.Windows.Forms.Label hwAddressLabel;
        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.ComboBox parentNameComboBox;
    }
}
