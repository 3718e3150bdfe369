namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
	partial class FromHistoryCfgCtrl
	{
		private System.Windows.Forms.Label classNameLabel;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.CheckBox useLocalDBCheckBox;
		private System.Windows.Forms.Label procedureNameLabel;
		private System.Windows.Forms.TextBox procedureNameTextBox;
		private System.Windows.Forms.Label procedureNameAlt1Label;
		private System.Windows.Forms.TextBox procedureNameAlt1TextBox;
		private System.Windows.Forms.Label procedureNameAlt2Label;
		private System.Windows.Forms.TextBox procedureNameAlt2TextBox;
		private System.Windows.Forms.CheckBox useWebServiceCheckBox;
		private System.Windows.Forms.CheckBox useDefaultValuesCheckBox;
		private System.Windows.Forms.TextBox relativeUrlTextBox;
		private System.Windows.Forms.Label relativeUrlLabel;
		private System.Windows.Forms.TextBox baseUrlTextBox;
		private System.Windows.Forms.Label baseUrlLabel;
		private System.Windows.Forms.TextBox loginUserTextBox;
		private System.Windows.Forms.Label loginUserLabel;
		private System.Windows.Forms.TextBox loginPasswordTextBox;
		private System.Windows.Forms.Label loginPasswordLabel;

		private void InitializeComponent()
		{
			this.procedureNameTextBox = new System.Windows.Forms.TextBox();
			this.procedureNameLabel = new System.Windows.Forms.Label();
			this.useLocalDBCheckBox = new System.Windows.Forms.CheckBox();
			this.useWebServiceCheckBox = new System.Windows.Forms.CheckBox();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.classNameLabel = new System.Windows.Forms.Label();
			this.procedureNameAlt1TextBox = new System.Windows.Forms.TextBox();
			this.procedureNameAlt1Label = new System.Windows.Forms.Label();
			this.procedureNameAlt2TextBox = new System.Windows.Forms.TextBox();
			this.procedureNameAlt2Label = new System.Windows.Forms.Label();
			this.useDefaultValuesCheckBox = new System.Windows.Forms.CheckBox();
			this.relativeUrlTextBox = new System.Windows.Forms.TextBox();
			this.relativeUrlLabel = new System.Windows.Forms.Label();
			this.baseUrlTextBox = new System.Windows.Forms.TextBox();
			this.baseUrlLabel = new System.Windows.Forms.Label();
			this.loginUserTextBox = new System.Windows.Forms.TextBox();
			this.loginUserLabel = new System.Windows.Forms.Label();
			this.loginPasswordTextBox = new System.Windows.Forms.TextBox();
			this.loginPasswordLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// procedureNameTextBox
			// 
			this.procedureNameTextBox.Enabled = false;
			this.procedureNameTextBox.Location = new System.Drawing.Point(165, 222);
			this.procedureNameTextBox.Name = "procedureNameTextBox";
			this.procedureNameTextBox.Size = new System.Drawing.Size(217, 20);
			this.procedureNameTextBox.TabIndex = 10;
			// 
			// procedureNameLabel
			// 
			this.procedureNameLabel.AutoSize = true;
			this.procedureNameLabel.Location = new System.Drawing.Point(40, 225);
			this.procedureNameLabel.Name = "procedureNameLabel";
			this.procedureNameLabel.Size = new System.Drawing.Size(85, 13);
			this.procedureNameLabel.TabIndex = 9;
			this.procedureNameLabel.Text = "Procedure name";
			// 
			// useLocalDBCheckBox
			// 
			this.useLocalDBCheckBox.AutoSize = true;
			this.useLocalDBCheckBox.Enabled = false;
			this.useLocalDBCheckBox.Location = new System.Drawing.Point(13, 201);
			this.useLocalDBCheckBox.Name = "useLocalDBCheckBox";
			this.useLocalDBCheckBox.Size = new System.Drawing.Size(129, 17);
			this.useLocalDBCheckBox.TabIndex = 8;
			this.useLocalDBCheckBox.Text = "2. Use local database";
			this.useLocalDBCheckBox.UseVisualStyleBackColor = true;
			// 
			// useWebServiceCheckBox
			// 
			this.useWebServiceCheckBox.AutoSize = true;
			this.useWebServiceCheckBox.Enabled = false;
			this.useWebServiceCheckBox.Location = new System.Drawing.Point(13, 74);
			this.useWebServiceCheckBox.Name = "useWebServiceCheckBox";
			this.useWebServiceCheckBox.Size = new System.Drawing.Size(117, 17);
			this.useWebServiceCheckBox.TabIndex = 3;
			this.useWebServiceCheckBox.Text = "1. Use web service";
			this.useWebServiceCheckBox.UseVisualStyleBackColor = true;
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(165, 38);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(217, 20);
			this.nameTextBox.TabIndex = 2;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(107, 41);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(162, 14);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(89, 13);
			this.classNameLabel.TabIndex = 0;
			this.classNameLabel.Text = "ComponentName";
			// 
			// procedureNameAlt1TextBox
			// 
			this.procedureNameAlt1TextBox.Enabled = false;
			this.procedureNameAlt1TextBox.Location = new System.Drawing.Point(165, 245);
			this.procedureNameAlt1TextBox.Name = "procedureNameAlt1TextBox";
			this.procedureNameAlt1TextBox.Size = new System.Drawing.Size(217, 20);
			this.procedureNameAlt1TextBox.TabIndex = 12;
			// 
			// procedureNameAlt1Label
			// 
			this.procedureNameAlt1Label.AutoSize = true;
			this.procedureNameAlt1Label.Location = new System.Drawing.Point(40, 248);
			this.procedureNameAlt1Label.Name = "procedureNameAlt1Label";
			this.procedureNameAlt1Label.Size = new System.Drawing.Size(106, 13);
			this.procedureNameAlt1Label.TabIndex = 11;
			this.procedureNameAlt1Label.Text = "Procedure name Alt1";
			// 
			// procedureNameAlt2TextBox
			// 
			this.procedureNameAlt2TextBox.Enabled = false;
			this.procedureNameAlt2TextBox.Location = new System.Drawing.Point(165, 268);
			this.procedureNameAlt2TextBox.Name = "procedureNameAlt2TextBox";
			this.procedureNameAlt2TextBox.Size = new System.Drawing.Size(217, 20);
			this.procedureNameAlt2TextBox.TabIndex = 14;
			// 
			// procedureNameAlt2Label
			// 
			this.procedureNameAlt2Label.AutoSize = true;
			this.procedureNameAlt2Label.Location = new System.Drawing.Point(40, 271);
			this.procedureNameAlt2Label.Name = "procedureNameAlt2Label";
			this.procedureNameAlt2Label.Size = new System.Drawing.Size(106, 13);
			this.procedureNameAlt2Label.TabIndex = 13;
			this.procedureNameAlt2Label.Text = "Procedure name Alt2";
			// 
			// useDefaultValuesCheckBox
			// 
			this.useDefaultValuesCheckBox.AutoSize = true;
			this.useDefaultValuesCheckBox.Enabled = false;
			this.useDefaultValuesCheckBox.Location = new System.Drawing.Point(13, 304);
			this.useDefaultValuesCheckBox.Name = "useDefaultValuesCheckBox";
			this.useDefaultValuesCheckBox.Size = new System.Drawing.Size(126, 17);
			this.useDefaultValuesCheckBox.TabIndex = 15;
			this.useDefaultValuesCheckBox.Text = "3. Use default values";
			this.useDefaultValuesCheckBox.UseVisualStyleBackColor = true;
			// 
			// relativeUrlTextBox
			// 
			this.relativeUrlTextBox.Enabled = false;
			this.relativeUrlTextBox.Location = new System.Drawing.Point(120, 119);
			this.relativeUrlTextBox.Name = "relativeUrlTextBox";
			this.relativeUrlTextBox.Size = new System.Drawing.Size(262, 20);
			this.relativeUrlTextBox.TabIndex = 7;
			// 
			// relativeUrlLabel
			// 
			this.relativeUrlLabel.AutoSize = true;
			this.relativeUrlLabel.Location = new System.Drawing.Point(40, 122);
			this.relativeUrlLabel.Name = "relativeUrlLabel";
			this.relativeUrlLabel.Size = new System.Drawing.Size(71, 13);
			this.relativeUrlLabel.TabIndex = 6;
			this.relativeUrlLabel.Text = "Relative URL";
			// 
			// baseUrlTextBox
			// 
			this.baseUrlTextBox.Enabled = false;
			this.baseUrlTextBox.Location = new System.Drawing.Point(120, 96);
			this.baseUrlTextBox.Name = "baseUrlTextBox";
			this.baseUrlTextBox.Size = new System.Drawing.Size(262, 20);
			this.baseUrlTextBox.TabIndex = 5;
			// 
			// baseUrlLabel
			// 
			this.baseUrlLabel.AutoSize = true;
			this.baseUrlLabel.Location = new System.Drawing.Point(40, 99);
			this.baseUrlLabel.Name = "baseUrlLabel";
			this.baseUrlLabel.Size = new System.Drawing.Size(56, 13);
			this.baseUrlLabel.TabIndex = 4;
			this.baseUrlLabel.Text = "Base URL";
			// 
			// loginUserTextBox
			// 
			this.loginUserTextBox.Enabled = false;
			this.loginUserTextBox.Location = new System.Drawing.Point(120, 142);
			this.loginUserTextBox.Name = "loginUserTextBox";
			this.loginUserTextBox.Size = new System.Drawing.Size(262, 20);
			this.loginUserTextBox.TabIndex = 17;
			// 
			// loginUserLabel
			// 
			this.loginUserLabel.AutoSize = true;
			this.loginUserLabel.Location = new System.Drawing.Point(40, 145);
			this.loginUserLabel.Name = "loginUserLabel";
			this.loginUserLabel.Size = new System.Drawing.Size(55, 13);
			this.loginUserLabel.TabIndex = 16;
			this.loginUserLabel.Text = "Login user";
			// 
			// loginPasswordTextBox
			// 
			this.loginPasswordTextBox.Enabled = false;
			this.loginPasswordTextBox.Location = new System.Drawing.Point(120, 165);
			this.loginPasswordTextBox.Name = "loginPasswordTextBox";
			this.loginPasswordTextBox.Size = new System.Drawing.Size(262, 20);
			this.loginPasswordTextBox.TabIndex = 19;
			this.loginPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// loginPasswordLabel
			// 
			this.loginPasswordLabel.AutoSize = true;
			this.loginPasswordLabel.Location = new System.Drawing.Point(40, 168);
			this.loginPasswordLabel.Name = "loginPasswordLabel";
			this.loginPasswordLabel.Size = new System.Drawing.Size(53, 13);
			this.loginPasswordLabel.TabIndex = 18;
			this.loginPasswordLabel.Text = "Password";
			// 
			// FromHistoryCfgCtrl
			// 
			this.Controls.Add(this.loginPasswordTextBox);
			this.Controls.Add(this.loginPasswordLabel);
			this.Controls.Add(this.loginUserTextBox);
			this.Controls.Add(this.loginUserLabel);
			this.Controls.Add(this.relativeUrlTextBox);
			this.Controls.Add(this.relativeUrlLabel);
			this.Controls.Add(this.baseUrlTextBox);
			this.Controls.Add(this.baseUrlLabel);
			this.Controls.Add(this.useDefaultValuesCheckBox);
			this.Controls.Add(this.procedureNameAlt2TextBox);
			this.Controls.Add(this.procedureNameAlt2Label);
			this.Controls.Add(this.procedureNameAlt1TextBox);
			this.Controls.Add(this.procedureNameAlt1Label);
			this.Controls.Add(this.procedureNameTextBox);
			this.Controls.Add(this.procedureNameLabel);
			this.Controls.Add(this.useLocalDBCheckBox);
			this.Controls.Add(this.useWebServiceCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "FromHistoryCfgCtrl";
			this.Size = new System.Drawing.Size(400, 346);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
