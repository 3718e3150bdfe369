namespace MELSAVIA.Rig.DataEntry.Standard12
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
          this.alrenoExtensionsCheckBox = new System.Windows.Forms.CheckBox();
          this.plusKeyIsOkCheckBox = new System.Windows.Forms.CheckBox();
          this.SuspendLayout();
          // 
          // nameTextBox
          // 
          this.nameTextBox.Enabled = false;
          this.nameTextBox.Location = new System.Drawing.Point(99, 57);
          this.nameTextBox.Name = "nameTextBox";
          this.nameTextBox.Size = new System.Drawing.Size(130, 20);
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
          // showEndStateFormCheckBox
          // 
          this.showEndStateFormCheckBox.AutoSize = true;
          this.showEndStateFormCheckBox.Enabled = false;
          this.showEndStateFormCheckBox.Location = new System.Drawing.Point(99, 112);
          this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
          this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
          this.showEndStateFormCheckBox.TabIndex = 4;
          this.showEndStateFormCheckBox.Text = "Watermeter end state form";
          this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
          // 
          // enterSNsAtTheEndCheckBox
          // 
          this.enterSNsAtTheEndCheckBox.AutoSize = true;
          this.enterSNsAtTheEndCheckBox.Enabled = false;
          this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(99, 89);
          this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
          this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
          this.enterSNsAtTheEndCheckBox.TabIndex = 3;
          this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
          this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
          // 
          // alrenoExtensionsCheckBox
          // 
          this.alrenoExtensionsCheckBox.AutoSize = true;
          this.alrenoExtensionsCheckBox.Enabled = false;
          this.alrenoExtensionsCheckBox.Location = new System.Drawing.Point(99, 135);
          this.alrenoExtensionsCheckBox.Name = "alrenoExtensionsCheckBox";
          this.alrenoExtensionsCheckBox.Size = new System.Drawing.Size(114, 17);
          this.alrenoExtensionsCheckBox.TabIndex = 5;
          this.alrenoExtensionsCheckBox.Text = "Alreno extensions";
          this.alrenoExtensionsCheckBox.UseVisualStyleBackColor = true;
          // 
          // plusKeyIsOkCheckBox
          // 
          this.plusKeyIsOkCheckBox.AutoSize = true;
          this.plusKeyIsOkCheckBox.Enabled = false;
          this.plusKeyIsOkCheckBox.Location = new System.Drawing.Point(99, 158);
          this.plusKeyIsOkCheckBox.Name = "plusKeyIsOkCheckBox";
          this.plusKeyIsOkCheckBox.Size = new System.Drawing.Size(114, 17);
          this.plusKeyIsOkCheckBox.TabIndex = 6;
          this.plusKeyIsOkCheckBox.Text = "Plus key is OK";
          this.plusKeyIsOkCheckBox.UseVisualStyleBackColor = true;
          // 
          // EntryFormCfgCtrl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.plusKeyIsOkCheckBox);
          this.Controls.Add(this.alrenoExtensionsCheckBox);
          this.Controls.Add(this.enterSNsAtTheEndCheckBox);
          this.Controls.Add(this.showEndStateFormCheckBox);
          this.Controls.Add(this.nameTextBox);
          this.Controls.Add(this.nameLabel);
          this.Controls.Add(this.classNameLabel);
          this.Name = "EntryFormCfgCtrl";
          this.Size = new System.Drawing.Size(300, 200);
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
        private System.Windows.Forms.CheckBox alrenoExtensionsCheckBox;
        private System.Windows.Forms.CheckBox plusKeyIsOkCheckBox;
    }
}
