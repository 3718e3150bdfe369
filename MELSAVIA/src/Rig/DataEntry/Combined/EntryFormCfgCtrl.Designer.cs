namespace MELSAVIA.Rig.DataEntry.Combined
{
    partial class EntryFormCfgCtrl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.showCycleEndFormCheckBox = new System.Windows.Forms.CheckBox();
            this.remarkEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(114, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 5;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(39, 60);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 4;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(111, 33);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 3;
            this.classNameLabel.Text = "ComonentName";
            // 
            // showCycleEndFormCheckBox
            // 
            this.showCycleEndFormCheckBox.AutoSize = true;
            this.showCycleEndFormCheckBox.Enabled = false;
            this.showCycleEndFormCheckBox.Location = new System.Drawing.Point(114, 90);
            this.showCycleEndFormCheckBox.Name = "showCycleEndFormCheckBox";
            this.showCycleEndFormCheckBox.Size = new System.Drawing.Size(125, 17);
            this.showCycleEndFormCheckBox.TabIndex = 14;
            this.showCycleEndFormCheckBox.Text = "Show cycle end form";
            this.showCycleEndFormCheckBox.UseVisualStyleBackColor = true;
            // 
            // remarkEnabledCheckBox
            // 
            this.remarkEnabledCheckBox.AutoSize = true;
            this.remarkEnabledCheckBox.Enabled = false;
            this.remarkEnabledCheckBox.Location = new System.Drawing.Point(114, 113);
            this.remarkEnabledCheckBox.Name = "remarkEnabledCheckBox";
            this.remarkEnabledCheckBox.Size = new System.Drawing.Size(99, 17);
            this.remarkEnabledCheckBox.TabIndex = 15;
            this.remarkEnabledCheckBox.Text = "Enable remarks";
            this.remarkEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // EntryFormCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.remarkEnabledCheckBox);
            this.Controls.Add(this.showCycleEndFormCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.CheckBox showCycleEndFormCheckBox;
        private System.Windows.Forms.CheckBox remarkEnabledCheckBox;
    }
}
