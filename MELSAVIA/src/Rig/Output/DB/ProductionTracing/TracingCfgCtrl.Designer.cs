namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
	partial class TracingCfgCtrl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.classNameLabel = new System.Windows.Forms.Label();
			this.connStrTextBox = new System.Windows.Forms.TextBox();
			this.connStrLabel = new System.Windows.Forms.Label();
			this.saveTracingRecordsCheckBox = new System.Windows.Forms.CheckBox();
			this.checkPreviousRecordsCheckBox = new System.Windows.Forms.CheckBox();
			this.netAdapterLabel = new System.Windows.Forms.Label();
			this.netAdapterComboBox = new System.Windows.Forms.ComboBox();
			this.connStr2TextBox = new System.Windows.Forms.TextBox();
			this.connStr2Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(117, 32);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(326, 20);
			this.nameTextBox.TabIndex = 2;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(5, 35);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(38, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name:";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(114, 10);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 0;
			this.classNameLabel.Text = "ComonentName";
			// 
			// connStrTextBox
			// 
			this.connStrTextBox.Enabled = false;
			this.connStrTextBox.Location = new System.Drawing.Point(8, 74);
			this.connStrTextBox.Name = "connStrTextBox";
			this.connStrTextBox.Size = new System.Drawing.Size(435, 20);
			this.connStrTextBox.TabIndex = 4;
			// 
			// connStrLabel
			// 
			this.connStrLabel.AutoSize = true;
			this.connStrLabel.Location = new System.Drawing.Point(5, 58);
			this.connStrLabel.Name = "connStrLabel";
			this.connStrLabel.Size = new System.Drawing.Size(92, 13);
			this.connStrLabel.TabIndex = 3;
			this.connStrLabel.Text = "Connection string:";
			// 
			// saveTracingRecordsCheckBox
			// 
			this.saveTracingRecordsCheckBox.AutoSize = true;
			this.saveTracingRecordsCheckBox.Enabled = false;
			this.saveTracingRecordsCheckBox.Location = new System.Drawing.Point(117, 221);
			this.saveTracingRecordsCheckBox.Name = "saveTracingRecordsCheckBox";
			this.saveTracingRecordsCheckBox.Size = new System.Drawing.Size(177, 17);
			this.saveTracingRecordsCheckBox.TabIndex = 10;
			this.saveTracingRecordsCheckBox.Text = "Save production tracing records";
			this.saveTracingRecordsCheckBox.UseVisualStyleBackColor = true;
			// 
			// checkPreviousRecordsCheckBox
			// 
			this.checkPreviousRecordsCheckBox.AutoSize = true;
			this.checkPreviousRecordsCheckBox.Enabled = false;
			this.checkPreviousRecordsCheckBox.Location = new System.Drawing.Point(117, 199);
			this.checkPreviousRecordsCheckBox.Name = "checkPreviousRecordsCheckBox";
			this.checkPreviousRecordsCheckBox.Size = new System.Drawing.Size(138, 17);
			this.checkPreviousRecordsCheckBox.TabIndex = 9;
			this.checkPreviousRecordsCheckBox.Text = "Check previous records";
			this.checkPreviousRecordsCheckBox.UseVisualStyleBackColor = true;
			// 
			// netAdapterLabel
			// 
			this.netAdapterLabel.AutoSize = true;
			this.netAdapterLabel.Location = new System.Drawing.Point(5, 147);
			this.netAdapterLabel.Name = "netAdapterLabel";
			this.netAdapterLabel.Size = new System.Drawing.Size(89, 13);
			this.netAdapterLabel.TabIndex = 7;
			this.netAdapterLabel.Text = "Network adapter:";
			// 
			// netAdapterComboBox
			// 
			this.netAdapterComboBox.Enabled = false;
			this.netAdapterComboBox.FormattingEnabled = true;
			this.netAdapterComboBox.Location = new System.Drawing.Point(8, 163);
			this.netAdapterComboBox.Name = "netAdapterComboBox";
			this.netAdapterComboBox.Size = new System.Drawing.Size(435, 21);
			this.netAdapterComboBox.TabIndex = 8;
			// 
			// connStr2TextBox
			// 
			this.connStr2TextBox.Enabled = false;
			this.connStr2TextBox.Location = new System.Drawing.Point(8, 118);
			this.connStr2TextBox.Name = "connStr2TextBox";
			this.connStr2TextBox.Size = new System.Drawing.Size(434, 20);
			this.connStr2TextBox.TabIndex = 6;
			// 
			// connStr2Label
			// 
			this.connStr2Label.AutoSize = true;
			this.connStr2Label.Location = new System.Drawing.Point(5, 102);
			this.connStr2Label.Name = "connStr2Label";
			this.connStr2Label.Size = new System.Drawing.Size(101, 13);
			this.connStr2Label.TabIndex = 5;
			this.connStr2Label.Text = "Connection string 2:";
			// 
			// TracingCfgCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.connStr2TextBox);
			this.Controls.Add(this.connStr2Label);
			this.Controls.Add(this.netAdapterComboBox);
			this.Controls.Add(this.netAdapterLabel);
			this.Controls.Add(this.saveTracingRecordsCheckBox);
			this.Controls.Add(this.checkPreviousRecordsCheckBox);
			this.Controls.Add(this.connStrTextBox);
			this.Controls.Add(this.connStrLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "TracingCfgCtrl";
			this.Size = new System.Drawing.Size(450, 250);
			this.Load += new System.EventHandler(this.TracingCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label classNameLabel;
		private System.Windows.Forms.TextBox connStrTextBox;
		private System.Windows.Forms.Label connStrLabel;
		private System.Windows.Forms.CheckBox saveTracingRecordsCheckBox;
		private System.Windows.Forms.CheckBox checkPreviousRecordsCheckBox;
		private System.Windows.Forms.Label netAdapterLabel;
		private System.Windows.Forms.ComboBox netAdapterComboBox;
		private System.Windows.Forms.TextBox connStr2TextBox;
		private System.Windows.Forms.Label connStr2Label;
	}
}
