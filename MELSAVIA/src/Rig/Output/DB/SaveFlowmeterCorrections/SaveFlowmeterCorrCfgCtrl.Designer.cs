namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
    partial class SaveFlowmeterCorrCfgCtrl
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
            this.flowmeter1Label = new System.Windows.Forms.Label();
            this.flowmeter1ComboBox = new System.Windows.Forms.ComboBox();
            this.flowm1Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm1Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm1Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm1Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm1Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter2ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter2Label = new System.Windows.Forms.Label();
            this.flowm3Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm3Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm3Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm3Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm3Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter3ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter3Label = new System.Windows.Forms.Label();
            this.flowm4Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm4Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm4Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm4Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm4Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter4ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter4Label = new System.Windows.Forms.Label();
            this.flowm5Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm5Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm5Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm5Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm5Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter5ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter5Label = new System.Windows.Forms.Label();
            this.flowm5Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm4Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm3Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm2Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm1Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flowm6Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm6Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm6Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm6Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm6Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm6Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter6ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter6Label = new System.Windows.Forms.Label();
            this.flowm7Rng0CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm7Rng5CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm7Rng4CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm7Rng3CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm7Rng2CheckBox = new System.Windows.Forms.CheckBox();
            this.flowm7Rng1CheckBox = new System.Windows.Forms.CheckBox();
            this.flowmeter7ComboBox = new System.Windows.Forms.ComboBox();
            this.flowmeter7Label = new System.Windows.Forms.Label();
            this.certificateTextBox = new System.Windows.Forms.TextBox();
            this.certificateLabel = new System.Windows.Forms.Label();
            this.validityTextBox = new System.Windows.Forms.TextBox();
            this.validityLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(95, 31);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(212, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(15, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(107, 9);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // flowmeter1Label
            // 
            this.flowmeter1Label.AutoSize = true;
            this.flowmeter1Label.Location = new System.Drawing.Point(15, 80);
            this.flowmeter1Label.Name = "flowmeter1Label";
            this.flowmeter1Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter1Label.TabIndex = 3;
            this.flowmeter1Label.Text = "Flowmeter 1";
            // 
            // flowmeter1ComboBox
            // 
            this.flowmeter1ComboBox.Enabled = false;
            this.flowmeter1ComboBox.FormattingEnabled = true;
            this.flowmeter1ComboBox.Location = new System.Drawing.Point(95, 77);
            this.flowmeter1ComboBox.Name = "flowmeter1ComboBox";
            this.flowmeter1ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter1ComboBox.TabIndex = 4;
            // 
            // flowm1Rng1CheckBox
            // 
            this.flowm1Rng1CheckBox.AutoSize = true;
            this.flowm1Rng1CheckBox.Enabled = false;
            this.flowm1Rng1CheckBox.Location = new System.Drawing.Point(245, 80);
            this.flowm1Rng1CheckBox.Name = "flowm1Rng1CheckBox";
            this.flowm1Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng1CheckBox.TabIndex = 6;
            this.flowm1Rng1CheckBox.Text = "1";
            this.flowm1Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm1Rng2CheckBox
            // 
            this.flowm1Rng2CheckBox.AutoSize = true;
            this.flowm1Rng2CheckBox.Enabled = false;
            this.flowm1Rng2CheckBox.Location = new System.Drawing.Point(275, 80);
            this.flowm1Rng2CheckBox.Name = "flowm1Rng2CheckBox";
            this.flowm1Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng2CheckBox.TabIndex = 7;
            this.flowm1Rng2CheckBox.Text = "2";
            this.flowm1Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm1Rng3CheckBox
            // 
            this.flowm1Rng3CheckBox.AutoSize = true;
            this.flowm1Rng3CheckBox.Enabled = false;
            this.flowm1Rng3CheckBox.Location = new System.Drawing.Point(305, 80);
            this.flowm1Rng3CheckBox.Name = "flowm1Rng3CheckBox";
            this.flowm1Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng3CheckBox.TabIndex = 8;
            this.flowm1Rng3CheckBox.Text = "3";
            this.flowm1Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm1Rng4CheckBox
            // 
            this.flowm1Rng4CheckBox.AutoSize = true;
            this.flowm1Rng4CheckBox.Enabled = false;
            this.flowm1Rng4CheckBox.Location = new System.Drawing.Point(335, 80);
            this.flowm1Rng4CheckBox.Name = "flowm1Rng4CheckBox";
            this.flowm1Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng4CheckBox.TabIndex = 9;
            this.flowm1Rng4CheckBox.Text = "4";
            this.flowm1Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm1Rng5CheckBox
            // 
            this.flowm1Rng5CheckBox.AutoSize = true;
            this.flowm1Rng5CheckBox.Enabled = false;
            this.flowm1Rng5CheckBox.Location = new System.Drawing.Point(365, 80);
            this.flowm1Rng5CheckBox.Name = "flowm1Rng5CheckBox";
            this.flowm1Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng5CheckBox.TabIndex = 10;
            this.flowm1Rng5CheckBox.Text = "5";
            this.flowm1Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng5CheckBox
            // 
            this.flowm2Rng5CheckBox.AutoSize = true;
            this.flowm2Rng5CheckBox.Enabled = false;
            this.flowm2Rng5CheckBox.Location = new System.Drawing.Point(365, 104);
            this.flowm2Rng5CheckBox.Name = "flowm2Rng5CheckBox";
            this.flowm2Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng5CheckBox.TabIndex = 18;
            this.flowm2Rng5CheckBox.Text = "5";
            this.flowm2Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng4CheckBox
            // 
            this.flowm2Rng4CheckBox.AutoSize = true;
            this.flowm2Rng4CheckBox.Enabled = false;
            this.flowm2Rng4CheckBox.Location = new System.Drawing.Point(335, 104);
            this.flowm2Rng4CheckBox.Name = "flowm2Rng4CheckBox";
            this.flowm2Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng4CheckBox.TabIndex = 17;
            this.flowm2Rng4CheckBox.Text = "4";
            this.flowm2Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng3CheckBox
            // 
            this.flowm2Rng3CheckBox.AutoSize = true;
            this.flowm2Rng3CheckBox.Enabled = false;
            this.flowm2Rng3CheckBox.Location = new System.Drawing.Point(305, 104);
            this.flowm2Rng3CheckBox.Name = "flowm2Rng3CheckBox";
            this.flowm2Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng3CheckBox.TabIndex = 16;
            this.flowm2Rng3CheckBox.Text = "3";
            this.flowm2Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng2CheckBox
            // 
            this.flowm2Rng2CheckBox.AutoSize = true;
            this.flowm2Rng2CheckBox.Enabled = false;
            this.flowm2Rng2CheckBox.Location = new System.Drawing.Point(275, 104);
            this.flowm2Rng2CheckBox.Name = "flowm2Rng2CheckBox";
            this.flowm2Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng2CheckBox.TabIndex = 15;
            this.flowm2Rng2CheckBox.Text = "2";
            this.flowm2Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng1CheckBox
            // 
            this.flowm2Rng1CheckBox.AutoSize = true;
            this.flowm2Rng1CheckBox.Enabled = false;
            this.flowm2Rng1CheckBox.Location = new System.Drawing.Point(245, 104);
            this.flowm2Rng1CheckBox.Name = "flowm2Rng1CheckBox";
            this.flowm2Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng1CheckBox.TabIndex = 14;
            this.flowm2Rng1CheckBox.Text = "1";
            this.flowm2Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter2ComboBox
            // 
            this.flowmeter2ComboBox.Enabled = false;
            this.flowmeter2ComboBox.FormattingEnabled = true;
            this.flowmeter2ComboBox.Location = new System.Drawing.Point(95, 101);
            this.flowmeter2ComboBox.Name = "flowmeter2ComboBox";
            this.flowmeter2ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter2ComboBox.TabIndex = 12;
            // 
            // flowmeter2Label
            // 
            this.flowmeter2Label.AutoSize = true;
            this.flowmeter2Label.Location = new System.Drawing.Point(15, 104);
            this.flowmeter2Label.Name = "flowmeter2Label";
            this.flowmeter2Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter2Label.TabIndex = 11;
            this.flowmeter2Label.Text = "Flowmeter 2";
            // 
            // flowm3Rng5CheckBox
            // 
            this.flowm3Rng5CheckBox.AutoSize = true;
            this.flowm3Rng5CheckBox.Enabled = false;
            this.flowm3Rng5CheckBox.Location = new System.Drawing.Point(365, 128);
            this.flowm3Rng5CheckBox.Name = "flowm3Rng5CheckBox";
            this.flowm3Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng5CheckBox.TabIndex = 26;
            this.flowm3Rng5CheckBox.Text = "5";
            this.flowm3Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm3Rng4CheckBox
            // 
            this.flowm3Rng4CheckBox.AutoSize = true;
            this.flowm3Rng4CheckBox.Enabled = false;
            this.flowm3Rng4CheckBox.Location = new System.Drawing.Point(335, 128);
            this.flowm3Rng4CheckBox.Name = "flowm3Rng4CheckBox";
            this.flowm3Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng4CheckBox.TabIndex = 25;
            this.flowm3Rng4CheckBox.Text = "4";
            this.flowm3Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm3Rng3CheckBox
            // 
            this.flowm3Rng3CheckBox.AutoSize = true;
            this.flowm3Rng3CheckBox.Enabled = false;
            this.flowm3Rng3CheckBox.Location = new System.Drawing.Point(305, 128);
            this.flowm3Rng3CheckBox.Name = "flowm3Rng3CheckBox";
            this.flowm3Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng3CheckBox.TabIndex = 24;
            this.flowm3Rng3CheckBox.Text = "3";
            this.flowm3Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm3Rng2CheckBox
            // 
            this.flowm3Rng2CheckBox.AutoSize = true;
            this.flowm3Rng2CheckBox.Enabled = false;
            this.flowm3Rng2CheckBox.Location = new System.Drawing.Point(275, 128);
            this.flowm3Rng2CheckBox.Name = "flowm3Rng2CheckBox";
            this.flowm3Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng2CheckBox.TabIndex = 23;
            this.flowm3Rng2CheckBox.Text = "2";
            this.flowm3Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm3Rng1CheckBox
            // 
            this.flowm3Rng1CheckBox.AutoSize = true;
            this.flowm3Rng1CheckBox.Enabled = false;
            this.flowm3Rng1CheckBox.Location = new System.Drawing.Point(245, 128);
            this.flowm3Rng1CheckBox.Name = "flowm3Rng1CheckBox";
            this.flowm3Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng1CheckBox.TabIndex = 22;
            this.flowm3Rng1CheckBox.Text = "1";
            this.flowm3Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter3ComboBox
            // 
            this.flowmeter3ComboBox.Enabled = false;
            this.flowmeter3ComboBox.FormattingEnabled = true;
            this.flowmeter3ComboBox.Location = new System.Drawing.Point(95, 125);
            this.flowmeter3ComboBox.Name = "flowmeter3ComboBox";
            this.flowmeter3ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter3ComboBox.TabIndex = 20;
            // 
            // flowmeter3Label
            // 
            this.flowmeter3Label.AutoSize = true;
            this.flowmeter3Label.Location = new System.Drawing.Point(15, 128);
            this.flowmeter3Label.Name = "flowmeter3Label";
            this.flowmeter3Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter3Label.TabIndex = 19;
            this.flowmeter3Label.Text = "Flowmeter 3";
            // 
            // flowm4Rng5CheckBox
            // 
            this.flowm4Rng5CheckBox.AutoSize = true;
            this.flowm4Rng5CheckBox.Enabled = false;
            this.flowm4Rng5CheckBox.Location = new System.Drawing.Point(365, 152);
            this.flowm4Rng5CheckBox.Name = "flowm4Rng5CheckBox";
            this.flowm4Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng5CheckBox.TabIndex = 34;
            this.flowm4Rng5CheckBox.Text = "5";
            this.flowm4Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm4Rng4CheckBox
            // 
            this.flowm4Rng4CheckBox.AutoSize = true;
            this.flowm4Rng4CheckBox.Enabled = false;
            this.flowm4Rng4CheckBox.Location = new System.Drawing.Point(335, 152);
            this.flowm4Rng4CheckBox.Name = "flowm4Rng4CheckBox";
            this.flowm4Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng4CheckBox.TabIndex = 33;
            this.flowm4Rng4CheckBox.Text = "4";
            this.flowm4Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm4Rng3CheckBox
            // 
            this.flowm4Rng3CheckBox.AutoSize = true;
            this.flowm4Rng3CheckBox.Enabled = false;
            this.flowm4Rng3CheckBox.Location = new System.Drawing.Point(305, 152);
            this.flowm4Rng3CheckBox.Name = "flowm4Rng3CheckBox";
            this.flowm4Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng3CheckBox.TabIndex = 32;
            this.flowm4Rng3CheckBox.Text = "3";
            this.flowm4Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm4Rng2CheckBox
            // 
            this.flowm4Rng2CheckBox.AutoSize = true;
            this.flowm4Rng2CheckBox.Enabled = false;
            this.flowm4Rng2CheckBox.Location = new System.Drawing.Point(275, 152);
            this.flowm4Rng2CheckBox.Name = "flowm4Rng2CheckBox";
            this.flowm4Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng2CheckBox.TabIndex = 31;
            this.flowm4Rng2CheckBox.Text = "2";
            this.flowm4Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm4Rng1CheckBox
            // 
            this.flowm4Rng1CheckBox.AutoSize = true;
            this.flowm4Rng1CheckBox.Enabled = false;
            this.flowm4Rng1CheckBox.Location = new System.Drawing.Point(245, 152);
            this.flowm4Rng1CheckBox.Name = "flowm4Rng1CheckBox";
            this.flowm4Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng1CheckBox.TabIndex = 30;
            this.flowm4Rng1CheckBox.Text = "1";
            this.flowm4Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter4ComboBox
            // 
            this.flowmeter4ComboBox.Enabled = false;
            this.flowmeter4ComboBox.FormattingEnabled = true;
            this.flowmeter4ComboBox.Location = new System.Drawing.Point(95, 149);
            this.flowmeter4ComboBox.Name = "flowmeter4ComboBox";
            this.flowmeter4ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter4ComboBox.TabIndex = 28;
            // 
            // flowmeter4Label
            // 
            this.flowmeter4Label.AutoSize = true;
            this.flowmeter4Label.Location = new System.Drawing.Point(15, 152);
            this.flowmeter4Label.Name = "flowmeter4Label";
            this.flowmeter4Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter4Label.TabIndex = 27;
            this.flowmeter4Label.Text = "Flowmeter 4";
            // 
            // flowm5Rng5CheckBox
            // 
            this.flowm5Rng5CheckBox.AutoSize = true;
            this.flowm5Rng5CheckBox.Enabled = false;
            this.flowm5Rng5CheckBox.Location = new System.Drawing.Point(365, 176);
            this.flowm5Rng5CheckBox.Name = "flowm5Rng5CheckBox";
            this.flowm5Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng5CheckBox.TabIndex = 42;
            this.flowm5Rng5CheckBox.Text = "5";
            this.flowm5Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm5Rng4CheckBox
            // 
            this.flowm5Rng4CheckBox.AutoSize = true;
            this.flowm5Rng4CheckBox.Enabled = false;
            this.flowm5Rng4CheckBox.Location = new System.Drawing.Point(335, 176);
            this.flowm5Rng4CheckBox.Name = "flowm5Rng4CheckBox";
            this.flowm5Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng4CheckBox.TabIndex = 41;
            this.flowm5Rng4CheckBox.Text = "4";
            this.flowm5Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm5Rng3CheckBox
            // 
            this.flowm5Rng3CheckBox.AutoSize = true;
            this.flowm5Rng3CheckBox.Enabled = false;
            this.flowm5Rng3CheckBox.Location = new System.Drawing.Point(305, 176);
            this.flowm5Rng3CheckBox.Name = "flowm5Rng3CheckBox";
            this.flowm5Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng3CheckBox.TabIndex = 40;
            this.flowm5Rng3CheckBox.Text = "3";
            this.flowm5Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm5Rng2CheckBox
            // 
            this.flowm5Rng2CheckBox.AutoSize = true;
            this.flowm5Rng2CheckBox.Enabled = false;
            this.flowm5Rng2CheckBox.Location = new System.Drawing.Point(275, 176);
            this.flowm5Rng2CheckBox.Name = "flowm5Rng2CheckBox";
            this.flowm5Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng2CheckBox.TabIndex = 39;
            this.flowm5Rng2CheckBox.Text = "2";
            this.flowm5Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm5Rng1CheckBox
            // 
            this.flowm5Rng1CheckBox.AutoSize = true;
            this.flowm5Rng1CheckBox.Enabled = false;
            this.flowm5Rng1CheckBox.Location = new System.Drawing.Point(245, 176);
            this.flowm5Rng1CheckBox.Name = "flowm5Rng1CheckBox";
            this.flowm5Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng1CheckBox.TabIndex = 38;
            this.flowm5Rng1CheckBox.Text = "1";
            this.flowm5Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter5ComboBox
            // 
            this.flowmeter5ComboBox.Enabled = false;
            this.flowmeter5ComboBox.FormattingEnabled = true;
            this.flowmeter5ComboBox.Location = new System.Drawing.Point(95, 173);
            this.flowmeter5ComboBox.Name = "flowmeter5ComboBox";
            this.flowmeter5ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter5ComboBox.TabIndex = 36;
            // 
            // flowmeter5Label
            // 
            this.flowmeter5Label.AutoSize = true;
            this.flowmeter5Label.Location = new System.Drawing.Point(15, 176);
            this.flowmeter5Label.Name = "flowmeter5Label";
            this.flowmeter5Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter5Label.TabIndex = 35;
            this.flowmeter5Label.Text = "Flowmeter 5";
            // 
            // flowm5Rng0CheckBox
            // 
            this.flowm5Rng0CheckBox.AutoSize = true;
            this.flowm5Rng0CheckBox.Enabled = false;
            this.flowm5Rng0CheckBox.Location = new System.Drawing.Point(196, 176);
            this.flowm5Rng0CheckBox.Name = "flowm5Rng0CheckBox";
            this.flowm5Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm5Rng0CheckBox.TabIndex = 37;
            this.flowm5Rng0CheckBox.Text = "0";
            this.flowm5Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm4Rng0CheckBox
            // 
            this.flowm4Rng0CheckBox.AutoSize = true;
            this.flowm4Rng0CheckBox.Enabled = false;
            this.flowm4Rng0CheckBox.Location = new System.Drawing.Point(196, 152);
            this.flowm4Rng0CheckBox.Name = "flowm4Rng0CheckBox";
            this.flowm4Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm4Rng0CheckBox.TabIndex = 29;
            this.flowm4Rng0CheckBox.Text = "0";
            this.flowm4Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm3Rng0CheckBox
            // 
            this.flowm3Rng0CheckBox.AutoSize = true;
            this.flowm3Rng0CheckBox.Enabled = false;
            this.flowm3Rng0CheckBox.Location = new System.Drawing.Point(196, 128);
            this.flowm3Rng0CheckBox.Name = "flowm3Rng0CheckBox";
            this.flowm3Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm3Rng0CheckBox.TabIndex = 21;
            this.flowm3Rng0CheckBox.Text = "0";
            this.flowm3Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm2Rng0CheckBox
            // 
            this.flowm2Rng0CheckBox.AutoSize = true;
            this.flowm2Rng0CheckBox.Enabled = false;
            this.flowm2Rng0CheckBox.Location = new System.Drawing.Point(196, 104);
            this.flowm2Rng0CheckBox.Name = "flowm2Rng0CheckBox";
            this.flowm2Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm2Rng0CheckBox.TabIndex = 13;
            this.flowm2Rng0CheckBox.Text = "0";
            this.flowm2Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm1Rng0CheckBox
            // 
            this.flowm1Rng0CheckBox.AutoSize = true;
            this.flowm1Rng0CheckBox.Enabled = false;
            this.flowm1Rng0CheckBox.Location = new System.Drawing.Point(196, 80);
            this.flowm1Rng0CheckBox.Name = "flowm1Rng0CheckBox";
            this.flowm1Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm1Rng0CheckBox.TabIndex = 5;
            this.flowm1Rng0CheckBox.Text = "0";
            this.flowm1Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(193, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 13);
            this.label1.TabIndex = 43;
            this.label1.Text = "Ranges to calibrate (either 0 or 1...5)";
            // 
            // flowm6Rng0CheckBox
            // 
            this.flowm6Rng0CheckBox.AutoSize = true;
            this.flowm6Rng0CheckBox.Enabled = false;
            this.flowm6Rng0CheckBox.Location = new System.Drawing.Point(196, 200);
            this.flowm6Rng0CheckBox.Name = "flowm6Rng0CheckBox";
            this.flowm6Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng0CheckBox.TabIndex = 46;
            this.flowm6Rng0CheckBox.Text = "0";
            this.flowm6Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm6Rng5CheckBox
            // 
            this.flowm6Rng5CheckBox.AutoSize = true;
            this.flowm6Rng5CheckBox.Enabled = false;
            this.flowm6Rng5CheckBox.Location = new System.Drawing.Point(365, 200);
            this.flowm6Rng5CheckBox.Name = "flowm6Rng5CheckBox";
            this.flowm6Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng5CheckBox.TabIndex = 51;
            this.flowm6Rng5CheckBox.Text = "5";
            this.flowm6Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm6Rng4CheckBox
            // 
            this.flowm6Rng4CheckBox.AutoSize = true;
            this.flowm6Rng4CheckBox.Enabled = false;
            this.flowm6Rng4CheckBox.Location = new System.Drawing.Point(335, 200);
            this.flowm6Rng4CheckBox.Name = "flowm6Rng4CheckBox";
            this.flowm6Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng4CheckBox.TabIndex = 50;
            this.flowm6Rng4CheckBox.Text = "4";
            this.flowm6Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm6Rng3CheckBox
            // 
            this.flowm6Rng3CheckBox.AutoSize = true;
            this.flowm6Rng3CheckBox.Enabled = false;
            this.flowm6Rng3CheckBox.Location = new System.Drawing.Point(305, 200);
            this.flowm6Rng3CheckBox.Name = "flowm6Rng3CheckBox";
            this.flowm6Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng3CheckBox.TabIndex = 49;
            this.flowm6Rng3CheckBox.Text = "3";
            this.flowm6Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm6Rng2CheckBox
            // 
            this.flowm6Rng2CheckBox.AutoSize = true;
            this.flowm6Rng2CheckBox.Enabled = false;
            this.flowm6Rng2CheckBox.Location = new System.Drawing.Point(275, 200);
            this.flowm6Rng2CheckBox.Name = "flowm6Rng2CheckBox";
            this.flowm6Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng2CheckBox.TabIndex = 48;
            this.flowm6Rng2CheckBox.Text = "2";
            this.flowm6Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm6Rng1CheckBox
            // 
            this.flowm6Rng1CheckBox.AutoSize = true;
            this.flowm6Rng1CheckBox.Enabled = false;
            this.flowm6Rng1CheckBox.Location = new System.Drawing.Point(245, 200);
            this.flowm6Rng1CheckBox.Name = "flowm6Rng1CheckBox";
            this.flowm6Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm6Rng1CheckBox.TabIndex = 47;
            this.flowm6Rng1CheckBox.Text = "1";
            this.flowm6Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter6ComboBox
            // 
            this.flowmeter6ComboBox.Enabled = false;
            this.flowmeter6ComboBox.FormattingEnabled = true;
            this.flowmeter6ComboBox.Location = new System.Drawing.Point(95, 197);
            this.flowmeter6ComboBox.Name = "flowmeter6ComboBox";
            this.flowmeter6ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter6ComboBox.TabIndex = 45;
            // 
            // flowmeter6Label
            // 
            this.flowmeter6Label.AutoSize = true;
            this.flowmeter6Label.Location = new System.Drawing.Point(15, 200);
            this.flowmeter6Label.Name = "flowmeter6Label";
            this.flowmeter6Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter6Label.TabIndex = 44;
            this.flowmeter6Label.Text = "Flowmeter 6";
            // 
            // flowm7Rng0CheckBox
            // 
            this.flowm7Rng0CheckBox.AutoSize = true;
            this.flowm7Rng0CheckBox.Enabled = false;
            this.flowm7Rng0CheckBox.Location = new System.Drawing.Point(196, 224);
            this.flowm7Rng0CheckBox.Name = "flowm7Rng0CheckBox";
            this.flowm7Rng0CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng0CheckBox.TabIndex = 54;
            this.flowm7Rng0CheckBox.Text = "0";
            this.flowm7Rng0CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm7Rng5CheckBox
            // 
            this.flowm7Rng5CheckBox.AutoSize = true;
            this.flowm7Rng5CheckBox.Enabled = false;
            this.flowm7Rng5CheckBox.Location = new System.Drawing.Point(365, 224);
            this.flowm7Rng5CheckBox.Name = "flowm7Rng5CheckBox";
            this.flowm7Rng5CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng5CheckBox.TabIndex = 59;
            this.flowm7Rng5CheckBox.Text = "5";
            this.flowm7Rng5CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm7Rng4CheckBox
            // 
            this.flowm7Rng4CheckBox.AutoSize = true;
            this.flowm7Rng4CheckBox.Enabled = false;
            this.flowm7Rng4CheckBox.Location = new System.Drawing.Point(335, 224);
            this.flowm7Rng4CheckBox.Name = "flowm7Rng4CheckBox";
            this.flowm7Rng4CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng4CheckBox.TabIndex = 58;
            this.flowm7Rng4CheckBox.Text = "4";
            this.flowm7Rng4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm7Rng3CheckBox
            // 
            this.flowm7Rng3CheckBox.AutoSize = true;
            this.flowm7Rng3CheckBox.Enabled = false;
            this.flowm7Rng3CheckBox.Location = new System.Drawing.Point(305, 224);
            this.flowm7Rng3CheckBox.Name = "flowm7Rng3CheckBox";
            this.flowm7Rng3CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng3CheckBox.TabIndex = 57;
            this.flowm7Rng3CheckBox.Text = "3";
            this.flowm7Rng3CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm7Rng2CheckBox
            // 
            this.flowm7Rng2CheckBox.AutoSize = true;
            this.flowm7Rng2CheckBox.Enabled = false;
            this.flowm7Rng2CheckBox.Location = new System.Drawing.Point(275, 224);
            this.flowm7Rng2CheckBox.Name = "flowm7Rng2CheckBox";
            this.flowm7Rng2CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng2CheckBox.TabIndex = 56;
            this.flowm7Rng2CheckBox.Text = "2";
            this.flowm7Rng2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowm7Rng1CheckBox
            // 
            this.flowm7Rng1CheckBox.AutoSize = true;
            this.flowm7Rng1CheckBox.Enabled = false;
            this.flowm7Rng1CheckBox.Location = new System.Drawing.Point(245, 224);
            this.flowm7Rng1CheckBox.Name = "flowm7Rng1CheckBox";
            this.flowm7Rng1CheckBox.Size = new System.Drawing.Size(32, 17);
            this.flowm7Rng1CheckBox.TabIndex = 55;
            this.flowm7Rng1CheckBox.Text = "1";
            this.flowm7Rng1CheckBox.UseVisualStyleBackColor = true;
            // 
            // flowmeter7ComboBox
            // 
            this.flowmeter7ComboBox.Enabled = false;
            this.flowmeter7ComboBox.FormattingEnabled = true;
            this.flowmeter7ComboBox.Location = new System.Drawing.Point(95, 221);
            this.flowmeter7ComboBox.Name = "flowmeter7ComboBox";
            this.flowmeter7ComboBox.Size = new System.Drawing.Size(69, 21);
            this.flowmeter7ComboBox.TabIndex = 53;
            // 
            // flowmeter7Label
            // 
            this.flowmeter7Label.AutoSize = true;
            this.flowmeter7Label.Location = new System.Drawing.Point(15, 224);
            this.flowmeter7Label.Name = "flowmeter7Label";
            this.flowmeter7Label.Size = new System.Drawing.Size(64, 13);
            this.flowmeter7Label.TabIndex = 52;
            this.flowmeter7Label.Text = "Flowmeter 7";
            // 
            // certificateTextBox
            // 
            this.certificateTextBox.Enabled = false;
            this.certificateTextBox.Location = new System.Drawing.Point(95, 249);
            this.certificateTextBox.Name = "certificateTextBox";
            this.certificateTextBox.Size = new System.Drawing.Size(212, 20);
            this.certificateTextBox.TabIndex = 61;
            // 
            // certificateLabel
            // 
            this.certificateLabel.AutoSize = true;
            this.certificateLabel.Location = new System.Drawing.Point(15, 252);
            this.certificateLabel.Name = "certificateLabel";
            this.certificateLabel.Size = new System.Drawing.Size(54, 13);
            this.certificateLabel.TabIndex = 60;
            this.certificateLabel.Text = "Certificate";
            // 
            // validityTextBox
            // 
            this.validityTextBox.Enabled = false;
            this.validityTextBox.Location = new System.Drawing.Point(95, 273);
            this.validityTextBox.Name = "validityTextBox";
            this.validityTextBox.Size = new System.Drawing.Size(69, 20);
            this.validityTextBox.TabIndex = 63;
            // 
            // validityLabel
            // 
            this.validityLabel.AutoSize = true;
            this.validityLabel.Location = new System.Drawing.Point(15, 276);
            this.validityLabel.Name = "validityLabel";
            this.validityLabel.Size = new System.Drawing.Size(71, 13);
            this.validityLabel.TabIndex = 62;
            this.validityLabel.Text = "Validity (days)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(313, 252);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 64;
            this.label2.Text = "(0=start 1-end, 2=batch)";
            // 
            // SaveFlowmeterCorrCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.validityTextBox);
            this.Controls.Add(this.validityLabel);
            this.Controls.Add(this.certificateTextBox);
            this.Controls.Add(this.certificateLabel);
            this.Controls.Add(this.flowm7Rng0CheckBox);
            this.Controls.Add(this.flowm7Rng5CheckBox);
            this.Controls.Add(this.flowm7Rng4CheckBox);
            this.Controls.Add(this.flowm7Rng3CheckBox);
            this.Controls.Add(this.flowm7Rng2CheckBox);
            this.Controls.Add(this.flowm7Rng1CheckBox);
            this.Controls.Add(this.flowmeter7ComboBox);
            this.Controls.Add(this.flowmeter7Label);
            this.Controls.Add(this.flowm6Rng0CheckBox);
            this.Controls.Add(this.flowm6Rng5CheckBox);
            this.Controls.Add(this.flowm6Rng4CheckBox);
            this.Controls.Add(this.flowm6Rng3CheckBox);
            this.Controls.Add(this.flowm6Rng2CheckBox);
            this.Controls.Add(this.flowm6Rng1CheckBox);
            this.Controls.Add(this.flowmeter6ComboBox);
            this.Controls.Add(this.flowmeter6Label);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flowm5Rng0CheckBox);
            this.Controls.Add(this.flowm4Rng0CheckBox);
            this.Controls.Add(this.flowm3Rng0CheckBox);
            this.Controls.Add(this.flowm2Rng0CheckBox);
            this.Controls.Add(this.flowm1Rng0CheckBox);
            this.Controls.Add(this.flowm5Rng5CheckBox);
            this.Controls.Add(this.flowm5Rng4CheckBox);
            this.Controls.Add(this.flowm5Rng3CheckBox);
            this.Controls.Add(this.flowm5Rng2CheckBox);
            this.Controls.Add(this.flowm5Rng1CheckBox);
            this.Controls.Add(this.flowmeter5ComboBox);
            this.Controls.Add(this.flowmeter5Label);
            this.Controls.Add(this.flowm4Rng5CheckBox);
            this.Controls.Add(this.flowm4Rng4CheckBox);
            this.Controls.Add(this.flowm4Rng3CheckBox);
            this.Controls.Add(this.flowm4Rng2CheckBox);
            this.Controls.Add(this.flowm4Rng1CheckBox);
            this.Controls.Add(this.flowmeter4ComboBox);
            this.Controls.Add(this.flowmeter4Label);
            this.Controls.Add(this.flowm3Rng5CheckBox);
            this.Controls.Add(this.flowm3Rng4CheckBox);
            this.Controls.Add(this.flowm3Rng3CheckBox);
            this.Controls.Add(this.flowm3Rng2CheckBox);
            this.Controls.Add(this.flowm3Rng1CheckBox);
            this.Controls.Add(this.flowmeter3ComboBox);
            this.Controls.Add(this.flowmeter3Label);
            this.Controls.Add(this.flowm2Rng5CheckBox);
            this.Controls.Add(this.flowm2Rng4CheckBox);
            this.Controls.Add(this.flowm2Rng3CheckBox);
            this.Controls.Add(this.flowm2Rng2CheckBox);
            this.Controls.Add(this.flowm2Rng1CheckBox);
            this.Controls.Add(this.flowmeter2ComboBox);
            this.Controls.Add(this.flowmeter2Label);
            this.Controls.Add(this.flowm1Rng5CheckBox);
            this.Controls.Add(this.flowm1Rng4CheckBox);
            this.Controls.Add(this.flowm1Rng3CheckBox);
            this.Controls.Add(this.flowm1Rng2CheckBox);
            this.Controls.Add(this.flowm1Rng1CheckBox);
            this.Controls.Add(this.flowmeter1ComboBox);
            this.Controls.Add(this.flowmeter1Label);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "SaveFlowmeterCorrCfgCtrl";
            this.Size = new System.Drawing.Size(450, 300);
            this.Load += new System.EventHandler(this.SaveFlowmeterCorrCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.Label flowmeter1Label;
        private System.Windows.Forms.ComboBox flowmeter1ComboBox;
        private System.Windows.Forms.CheckBox flowm1Rng1CheckBox;
        private System.Windows.Forms.CheckBox flowm1Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm1Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm1Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm1Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter2ComboBox;
        private System.Windows.Forms.Label flowmeter2Label;
        private System.Windows.Forms.CheckBox flowm3Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm3Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm3Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm3Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm3Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter3ComboBox;
        private System.Windows.Forms.Label flowmeter3Label;
        private System.Windows.Forms.CheckBox flowm4Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm4Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm4Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm4Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm4Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter4ComboBox;
        private System.Windows.Forms.Label flowmeter4Label;
        private System.Windows.Forms.CheckBox flowm5Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm5Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm5Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm5Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm5Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter5ComboBox;
        private System.Windows.Forms.Label flowmeter5Label;
        private System.Windows.Forms.CheckBox flowm5Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm4Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm3Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm2Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm1Rng0CheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox flowm6Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm6Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm6Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm6Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm6Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm6Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter6ComboBox;
        private System.Windows.Forms.Label flowmeter6Label;
        private System.Windows.Forms.CheckBox flowm7Rng0CheckBox;
        private System.Windows.Forms.CheckBox flowm7Rng5CheckBox;
        private System.Windows.Forms.CheckBox flowm7Rng4CheckBox;
        private System.Windows.Forms.CheckBox flowm7Rng3CheckBox;
        private System.Windows.Forms.CheckBox flowm7Rng2CheckBox;
        private System.Windows.Forms.CheckBox flowm7Rng1CheckBox;
        private System.Windows.Forms.ComboBox flowmeter7ComboBox;
        private System.Windows.Forms.Label flowmeter7Label;
        private System.Windows.Forms.TextBox certificateTextBox;
        private System.Windows.Forms.Label certificateLabel;
        private System.Windows.Forms.TextBox validityTextBox;
        private System.Windows.Forms.Label validityLabel;
        private System.Windows.Forms.Label label2;
    }
}
