using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.Standard24
{
	public partial class EntryFormCfgCtrl
    {
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.nameTextBox = new TextBox();
			this.nameLabel = new Label();
			this.classNameLabel = new Label();
			this.showEndStateFormCheckBox = new CheckBox();
			this.enterSNsAtTheEndCheckBox = new CheckBox();
			this.closeKeysTextBox = new TextBox();
			this.closeKeysLabel = new Label();
			this.SuspendLayout();
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(113, 57);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(130, 20);
			this.nameTextBox.TabIndex = 2;
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(24, 60);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name";
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(110, 33);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 0;
			this.classNameLabel.Text = "ComonentName";
			this.showEndStateFormCheckBox.AutoSize = true;
			this.showEndStateFormCheckBox.Enabled = false;
			this.showEndStateFormCheckBox.Location = new System.Drawing.Point(113, 112);
			this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
			this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
			this.showEndStateFormCheckBox.TabIndex = 4;
			this.showEndStateFormCheckBox.Text = "Watermeter end state form";
			this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
			this.enterSNsAtTheEndCheckBox.AutoSize = true;
			this.enterSNsAtTheEndCheckBox.Enabled = false;
			this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(113, 89);
			this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
			this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
			this.enterSNsAtTheEndCheckBox.TabIndex = 3;
			this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
			this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
			this.closeKeysTextBox.Enabled = false;
			this.closeKeysTextBox.Location = new System.Drawing.Point(113, 142);
			this.closeKeysTextBox.Name = "closeKeysTextBox";
			this.closeKeysTextBox.Size = new System.Drawing.Size(36, 20);
			this.closeKeysTextBox.TabIndex = 6;
			this.closeKeysLabel.AutoSize = true;
			this.closeKeysLabel.Location = new System.Drawing.Point(24, 145);
			this.closeKeysLabel.Name = "closeKeysLabel";
			this.closeKeysLabel.Size = new System.Drawing.Size(81, 13);
			this.closeKeysLabel.TabIndex = 5;
			this.closeKeysLabel.Text = "Close form keys";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.closeKeysTextBox);
			this.Controls.Add(this.closeKeysLabel);
			this.Controls.Add(this.enterSNsAtTheEndCheckBox);
			this.Controls.Add(this.showEndStateFormCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "EntryFormCfgCtrl";
			this.Size = new System.Drawing.Size(300, 200);
			base.Load += new System.EventHandler(EntryFormCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        private TextBox           nameTextBox;
        private Label             nameLabel;
        private Label             classNameLabel;
        private CheckBox          showEndStateFormCheckBox;
        private CheckBox          enterSNsAtTheEndCheckBox;
        private TextBox closeKeysTextBox;
        private Label closeKeysLabel;

		#endregion
	}
}
