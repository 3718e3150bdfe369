namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    partial class EntryFormCfgCtrl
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
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.showEndStateFormCheckBox = new System.Windows.Forms.CheckBox();
            this.enterSNsAtTheEndCheckBox = new System.Windows.Forms.CheckBox();
            this.saveImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.hideOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(136, 31);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(26, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(133, 10);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(61, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "Class name";
            // 
            // showEndStateFormCheckBox
            // 
            this.showEndStateFormCheckBox.AutoSize = true;
            this.showEndStateFormCheckBox.Enabled = false;
            this.showEndStateFormCheckBox.Location = new System.Drawing.Point(136, 103);
            this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
            this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
            this.showEndStateFormCheckBox.TabIndex = 5;
            this.showEndStateFormCheckBox.Text = "Watermeter end state form";
            this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
            // 
            // enterSNsAtTheEndCheckBox
            // 
            this.enterSNsAtTheEndCheckBox.AutoSize = true;
            this.enterSNsAtTheEndCheckBox.Enabled = false;
            this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(136, 82);
            this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
            this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
            this.enterSNsAtTheEndCheckBox.TabIndex = 4;
            this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
            this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
            // 
            // saveImagesCheckBox
            // 
            this.saveImagesCheckBox.AutoSize = true;
            this.saveImagesCheckBox.Enabled = false;
            this.saveImagesCheckBox.Location = new System.Drawing.Point(136, 124);
            this.saveImagesCheckBox.Name = "saveImagesCheckBox";
            this.saveImagesCheckBox.Size = new System.Drawing.Size(87, 17);
            this.saveImagesCheckBox.TabIndex = 6;
            this.saveImagesCheckBox.Text = "Save images";
            this.saveImagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // hideOrderCheckBox
            // 
            this.hideOrderCheckBox.AutoSize = true;
            this.hideOrderCheckBox.Enabled = false;
            this.hideOrderCheckBox.Location = new System.Drawing.Point(136, 61);
            this.hideOrderCheckBox.Name = "hideOrderCheckBox";
            this.hideOrderCheckBox.Size = new System.Drawing.Size(103, 17);
            this.hideOrderCheckBox.TabIndex = 3;
            this.hideOrderCheckBox.Text = "Hide \'Order\' field";
            this.hideOrderCheckBox.UseVisualStyleBackColor = true;
            // 
            // EntryFormCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hideOrderCheckBox);
            this.Controls.Add(this.saveImagesCheckBox);
            this.Controls.Add(this.enterSNsAtTheEndCheckBox);
            this.Controls.Add(this.showEndStateFormCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new System.Drawing.Size(359, 275);
            this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.CheckBox showEndStateFormCheckBox;
        private System.Windows.Forms.CheckBox enterSNsAtTheEndCheckBox;
        private System.Windows.Forms.CheckBox saveImagesCheckBox;
        private System.Windows.Forms.CheckBox hideOrderCheckBox;


    }
}
