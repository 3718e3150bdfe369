namespace MELSAVIA.Rig.DataEntry.Uni
{
	partial class TestStartEndForm
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox largeTextBox;
		private System.Windows.Forms.Label largeExclamationLabel;
		private System.Windows.Forms.ComboBox unitComboBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.largeTextBox = new System.Windows.Forms.TextBox();
			this.largeExclamationLabel = new System.Windows.Forms.Label();
			this.unitComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.okButton.ForeColor = System.Drawing.Color.Black;
			this.okButton.Location = new System.Drawing.Point(860, 29);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(123, 63);
			this.okButton.TabIndex = 100;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// largeTextBox
			// 
			this.largeTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.largeTextBox.Location = new System.Drawing.Point(35, 29);
			this.largeTextBox.Name = "largeTextBox";
			this.largeTextBox.Size = new System.Drawing.Size(600, 80);
			this.largeTextBox.TabIndex = 101;
			// 
			// largeExclamationLabel
			// 
			this.largeExclamationLabel.AutoSize = true;
			this.largeExclamationLabel.Font = new System.Drawing.Font("Verdana", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.largeExclamationLabel.ForeColor = System.Drawing.Color.Red;
			this.largeExclamationLabel.Location = new System.Drawing.Point(640, 28);
			this.largeExclamationLabel.Name = "largeExclamationLabel";
			this.largeExclamationLabel.Size = new System.Drawing.Size(59, 78);
			this.largeExclamationLabel.TabIndex = 102;
			this.largeExclamationLabel.Text = "!";
			this.largeExclamationLabel.Visible = false;
			// 
			// unitComboBox
			// 
			this.unitComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.unitComboBox.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.unitComboBox.FormattingEnabled = true;
			this.unitComboBox.Location = new System.Drawing.Point(702, 46);
			this.unitComboBox.Name = "unitComboBox";
			this.unitComboBox.Size = new System.Drawing.Size(123, 31);
			this.unitComboBox.TabIndex = 103;
			this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
			this.unitComboBox.TextChanged += new System.EventHandler(this.unitComboBox_TextChanged);
			// 
			// TestStartEndForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(1024, 676);
			this.Controls.Add(this.unitComboBox);
			this.Controls.Add(this.largeExclamationLabel);
			this.Controls.Add(this.largeTextBox);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TestStartEndForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "End States";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestStartEndForm_FormClosed);
			this.Load += new System.EventHandler(this.TestStartEndForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
