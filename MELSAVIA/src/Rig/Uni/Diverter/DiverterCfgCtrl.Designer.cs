namespace MELSAVIA.Rig.Uni.Diverter
{
    partial class DiverterCfgCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.Label bitPositionLabel;
        private System.Windows.Forms.TextBox bitPositionTextBox;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.Windows.Forms.TextBox startingEdgeTextBox;
        private System.Windows.Forms.Label startingEdgeLabel;
        private System.Windows.Forms.TextBox thresholdLoTextBox;
        private System.Windows.Forms.Label thresholdLoLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.TextBox adcToTankTextBox;
        private System.Windows.Forms.Label adcTankLabel;
        private System.Windows.Forms.TextBox adcToSinkTextBox;
        private System.Windows.Forms.Label adcSinkLabel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox adcTextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button setButton2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button getButton2;
        private System.Windows.Forms.TextBox pctTextBox2;
        private System.Windows.Forms.TextBox adcTextBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button setButton1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label ADC;
        private System.Windows.Forms.Button getButton1;
        private System.Windows.Forms.TextBox pctTextBox1;
        private System.Windows.Forms.TextBox adcTextBox1;
        private System.Windows.Forms.TextBox adcNrTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox thresholdHiTextBox;
        private System.Windows.Forms.Label thresholdHiLabel;
        private System.Windows.Forms.TextBox dfltSwitchTimeEndTextBox;
        private System.Windows.Forms.Label dfltSwitchTimeEndLabel;
        private System.Windows.Forms.TextBox dfltSwitchTimeStartTextBox;
        private System.Windows.Forms.Label dfltSwitchTimeStartLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox divNr1TextBox;
        private System.Windows.Forms.Label divIx1Label;
        private System.Windows.Forms.ComboBox resolutionComboBox;
        private System.Windows.Forms.Label resolutionLabel;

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
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.bitPositionLabel = new System.Windows.Forms.Label();
            this.bitPositionTextBox = new System.Windows.Forms.TextBox();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.startingEdgeTextBox = new System.Windows.Forms.TextBox();
            this.startingEdgeLabel = new System.Windows.Forms.Label();
            this.thresholdLoTextBox = new System.Windows.Forms.TextBox();
            this.thresholdLoLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.adcToTankTextBox = new System.Windows.Forms.TextBox();
            this.adcTankLabel = new System.Windows.Forms.Label();
            this.adcToSinkTextBox = new System.Windows.Forms.TextBox();
            this.adcSinkLabel = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.adcTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.setButton2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.getButton2 = new System.Windows.Forms.Button();
            this.pctTextBox2 = new System.Windows.Forms.TextBox();
            this.adcTextBox2 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.setButton1 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.ADC = new System.Windows.Forms.Label();
            this.getButton1 = new System.Windows.Forms.Button();
            this.pctTextBox1 = new System.Windows.Forms.TextBox();
            this.adcTextBox1 = new System.Windows.Forms.TextBox();
            this.adcNrTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.thresholdHiTextBox = new System.Windows.Forms.TextBox();
            this.thresholdHiLabel = new System.Windows.Forms.Label();
            this.dfltSwitchTimeEndTextBox = new System.Windows.Forms.TextBox();
            this.dfltSwitchTimeEndLabel = new System.Windows.Forms.Label();
            this.dfltSwitchTimeStartTextBox = new System.Windows.Forms.TextBox();
            this.dfltSwitchTimeStartLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.divNr1TextBox = new System.Windows.Forms.TextBox();
            this.divIx1Label = new System.Windows.Forms.Label();
            this.resolutionComboBox = new System.Windows.Forms.ComboBox();
            this.resolutionLabel = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(144, 41);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(21, 44);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(141, 17);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(21, 67);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(69, 13);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Parent Name";
            // 
            // bitPositionLabel
            // 
            this.bitPositionLabel.AutoSize = true;
            this.bitPositionLabel.Location = new System.Drawing.Point(21, 114);
            this.bitPositionLabel.Name = "bitPositionLabel";
            this.bitPositionLabel.Size = new System.Drawing.Size(103, 13);
            this.bitPositionLabel.TabIndex = 5;
            this.bitPositionLabel.Text = "Bit position (0 .. 127)";
            // 
            // bitPositionTextBox
            // 
            this.bitPositionTextBox.Enabled = false;
            this.bitPositionTextBox.Location = new System.Drawing.Point(144, 111);
            this.bitPositionTextBox.Name = "bitPositionTextBox";
            this.bitPositionTextBox.Size = new System.Drawing.Size(46, 20);
            this.bitPositionTextBox.TabIndex = 6;
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new System.Drawing.Point(144, 64);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new System.Drawing.Size(130, 21);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // startingEdgeTextBox
            // 
            this.startingEdgeTextBox.Enabled = false;
            this.startingEdgeTextBox.Location = new System.Drawing.Point(144, 203);
            this.startingEdgeTextBox.Name = "startingEdgeTextBox";
            this.startingEdgeTextBox.Size = new System.Drawing.Size(46, 20);
            this.startingEdgeTextBox.TabIndex = 14;
            // 
            // startingEdgeLabel
            // 
            this.startingEdgeLabel.AutoSize = true;
            this.startingEdgeLabel.Location = new System.Drawing.Point(21, 206);
            this.startingEdgeLabel.Name = "startingEdgeLabel";
            this.startingEdgeLabel.Size = new System.Drawing.Size(68, 13);
            this.startingEdgeLabel.TabIndex = 13;
            this.startingEdgeLabel.Text = "Starting level";
            // 
            // thresholdLoTextBox
            // 
            this.thresholdLoTextBox.Enabled = false;
            this.thresholdLoTextBox.Location = new System.Drawing.Point(144, 226);
            this.thresholdLoTextBox.Name = "thresholdLoTextBox";
            this.thresholdLoTextBox.Size = new System.Drawing.Size(46, 20);
            this.thresholdLoTextBox.TabIndex = 17;
            // 
            // thresholdLoLabel
            // 
            this.thresholdLoLabel.AutoSize = true;
            this.thresholdLoLabel.Location = new System.Drawing.Point(21, 229);
            this.thresholdLoLabel.Name = "thresholdLoLabel";
            this.thresholdLoLabel.Size = new System.Drawing.Size(69, 13);
            this.thresholdLoLabel.TabIndex = 16;
            this.thresholdLoLabel.Text = "Threshold Lo";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(197, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(197, 206);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "%";
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(10, 557);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(55, 31);
            this.startButton.TabIndex = 22;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(71, 557);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(55, 31);
            this.stopButton.TabIndex = 23;
            this.stopButton.Text = "Stop";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.Enabled = false;
            this.updateButton.Location = new System.Drawing.Point(206, 557);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(85, 31);
            this.updateButton.TabIndex = 26;
            this.updateButton.Text = "Update Edge";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // adcToTankTextBox
            // 
            this.adcToTankTextBox.Enabled = false;
            this.adcToTankTextBox.Location = new System.Drawing.Point(144, 180);
            this.adcToTankTextBox.Name = "adcToTankTextBox";
            this.adcToTankTextBox.Size = new System.Drawing.Size(46, 20);
            this.adcToTankTextBox.TabIndex = 12;
            // 
            // adcTankLabel
            // 
            this.adcTankLabel.AutoSize = true;
            this.adcTankLabel.Location = new System.Drawing.Point(21, 183);
            this.adcTankLabel.Name = "adcTankLabel";
            this.adcTankLabel.Size = new System.Drawing.Size(94, 13);
            this.adcTankLabel.TabIndex = 11;
            this.adcTankLabel.Text = "ADC when to tank";
            // 
            // adcToSinkTextBox
            // 
            this.adcToSinkTextBox.Enabled = false;
            this.adcToSinkTextBox.Location = new System.Drawing.Point(144, 157);
            this.adcToSinkTextBox.Name = "adcToSinkTextBox";
            this.adcToSinkTextBox.Size = new System.Drawing.Size(46, 20);
            this.adcToSinkTextBox.TabIndex = 10;
            // 
            // adcSinkLabel
            // 
            this.adcSinkLabel.AutoSize = true;
            this.adcSinkLabel.Location = new System.Drawing.Point(21, 160);
            this.adcSinkLabel.Name = "adcSinkLabel";
            this.adcSinkLabel.Size = new System.Drawing.Size(92, 13);
            this.adcSinkLabel.TabIndex = 9;
            this.adcSinkLabel.Text = "ADC when to sink";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.adcTextBox);
            this.groupBox4.Location = new System.Drawing.Point(10, 352);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(279, 40);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "ADC:";
            // 
            // adcTextBox
            // 
            this.adcTextBox.Location = new System.Drawing.Point(47, 14);
            this.adcTextBox.Name = "adcTextBox";
            this.adcTextBox.Size = new System.Drawing.Size(44, 20);
            this.adcTextBox.TabIndex = 21;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.setButton2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.getButton2);
            this.groupBox2.Controls.Add(this.pctTextBox2);
            this.groupBox2.Controls.Add(this.adcTextBox2);
            this.groupBox2.Location = new System.Drawing.Point(10, 462);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 59);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Measured value 2";
            // 
            // setButton2
            // 
            this.setButton2.Location = new System.Drawing.Point(229, 17);
            this.setButton2.Name = "setButton2";
            this.setButton2.Size = new System.Drawing.Size(38, 33);
            this.setButton2.TabIndex = 5;
            this.setButton2.Text = "Set";
            this.setButton2.UseVisualStyleBackColor = true;
            this.setButton2.Click += new System.EventHandler(this.setButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(209, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "ADC:";
            // 
            // getButton2
            // 
            this.getButton2.Location = new System.Drawing.Point(101, 18);
            this.getButton2.Name = "getButton2";
            this.getButton2.Size = new System.Drawing.Size(38, 33);
            this.getButton2.TabIndex = 2;
            this.getButton2.Text = "Get";
            this.getButton2.UseVisualStyleBackColor = true;
            this.getButton2.Click += new System.EventHandler(this.getButton2_Click);
            // 
            // pctTextBox2
            // 
            this.pctTextBox2.Location = new System.Drawing.Point(160, 24);
            this.pctTextBox2.Name = "pctTextBox2";
            this.pctTextBox2.Size = new System.Drawing.Size(46, 20);
            this.pctTextBox2.TabIndex = 1;
            // 
            // adcTextBox2
            // 
            this.adcTextBox2.Location = new System.Drawing.Point(47, 24);
            this.adcTextBox2.Name = "adcTextBox2";
            this.adcTextBox2.Size = new System.Drawing.Size(44, 20);
            this.adcTextBox2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.setButton1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.ADC);
            this.groupBox1.Controls.Add(this.getButton1);
            this.groupBox1.Controls.Add(this.pctTextBox1);
            this.groupBox1.Controls.Add(this.adcTextBox1);
            this.groupBox1.Location = new System.Drawing.Point(10, 398);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 59);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Measured value 1";
            // 
            // setButton1
            // 
            this.setButton1.Location = new System.Drawing.Point(229, 17);
            this.setButton1.Name = "setButton1";
            this.setButton1.Size = new System.Drawing.Size(38, 33);
            this.setButton1.TabIndex = 5;
            this.setButton1.Text = "Set";
            this.setButton1.UseVisualStyleBackColor = true;
            this.setButton1.Click += new System.EventHandler(this.setButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(209, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "%";
            // 
            // ADC
            // 
            this.ADC.AutoSize = true;
            this.ADC.Location = new System.Drawing.Point(11, 28);
            this.ADC.Name = "ADC";
            this.ADC.Size = new System.Drawing.Size(32, 13);
            this.ADC.TabIndex = 3;
            this.ADC.Text = "ADC:";
            // 
            // getButton1
            // 
            this.getButton1.Location = new System.Drawing.Point(101, 18);
            this.getButton1.Name = "getButton1";
            this.getButton1.Size = new System.Drawing.Size(38, 33);
            this.getButton1.TabIndex = 2;
            this.getButton1.Text = "Get";
            this.getButton1.UseVisualStyleBackColor = true;
            this.getButton1.Click += new System.EventHandler(this.getButton1_Click);
            // 
            // pctTextBox1
            // 
            this.pctTextBox1.Location = new System.Drawing.Point(160, 24);
            this.pctTextBox1.Name = "pctTextBox1";
            this.pctTextBox1.Size = new System.Drawing.Size(46, 20);
            this.pctTextBox1.TabIndex = 1;
            // 
            // adcTextBox1
            // 
            this.adcTextBox1.Location = new System.Drawing.Point(47, 24);
            this.adcTextBox1.Name = "adcTextBox1";
            this.adcTextBox1.Size = new System.Drawing.Size(44, 20);
            this.adcTextBox1.TabIndex = 0;
            // 
            // adcNrTextBox
            // 
            this.adcNrTextBox.Enabled = false;
            this.adcNrTextBox.Location = new System.Drawing.Point(144, 134);
            this.adcNrTextBox.Name = "adcNrTextBox";
            this.adcNrTextBox.Size = new System.Drawing.Size(46, 20);
            this.adcNrTextBox.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 137);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Analog input nr. (0 .. 15)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(197, 251);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 13);
            this.label8.TabIndex = 29;
            this.label8.Text = "%";
            // 
            // thresholdHiTextBox
            // 
            this.thresholdHiTextBox.Enabled = false;
            this.thresholdHiTextBox.Location = new System.Drawing.Point(144, 249);
            this.thresholdHiTextBox.Name = "thresholdHiTextBox";
            this.thresholdHiTextBox.Size = new System.Drawing.Size(46, 20);
            this.thresholdHiTextBox.TabIndex = 28;
            // 
            // thresholdHiLabel
            // 
            this.thresholdHiLabel.AutoSize = true;
            this.thresholdHiLabel.Location = new System.Drawing.Point(21, 252);
            this.thresholdHiLabel.Name = "thresholdHiLabel";
            this.thresholdHiLabel.Size = new System.Drawing.Size(67, 13);
            this.thresholdHiLabel.TabIndex = 27;
            this.thresholdHiLabel.Text = "Threshold Hi";
            // 
            // dfltSwitchTimeEndTextBox
            // 
            this.dfltSwitchTimeEndTextBox.Enabled = false;
            this.dfltSwitchTimeEndTextBox.Location = new System.Drawing.Point(144, 295);
            this.dfltSwitchTimeEndTextBox.Name = "dfltSwitchTimeEndTextBox";
            this.dfltSwitchTimeEndTextBox.Size = new System.Drawing.Size(46, 20);
            this.dfltSwitchTimeEndTextBox.TabIndex = 33;
            // 
            // dfltSwitchTimeEndLabel
            // 
            this.dfltSwitchTimeEndLabel.AutoSize = true;
            this.dfltSwitchTimeEndLabel.Location = new System.Drawing.Point(21, 298);
            this.dfltSwitchTimeEndLabel.Name = "dfltSwitchTimeEndLabel";
            this.dfltSwitchTimeEndLabel.Size = new System.Drawing.Size(117, 13);
            this.dfltSwitchTimeEndLabel.TabIndex = 32;
            this.dfltSwitchTimeEndLabel.Text = "Default switch time end";
            // 
            // dfltSwitchTimeStartTextBox
            // 
            this.dfltSwitchTimeStartTextBox.Enabled = false;
            this.dfltSwitchTimeStartTextBox.Location = new System.Drawing.Point(144, 272);
            this.dfltSwitchTimeStartTextBox.Name = "dfltSwitchTimeStartTextBox";
            this.dfltSwitchTimeStartTextBox.Size = new System.Drawing.Size(46, 20);
            this.dfltSwitchTimeStartTextBox.TabIndex = 31;
            // 
            // dfltSwitchTimeStartLabel
            // 
            this.dfltSwitchTimeStartLabel.AutoSize = true;
            this.dfltSwitchTimeStartLabel.Location = new System.Drawing.Point(21, 275);
            this.dfltSwitchTimeStartLabel.Name = "dfltSwitchTimeStartLabel";
            this.dfltSwitchTimeStartLabel.Size = new System.Drawing.Size(119, 13);
            this.dfltSwitchTimeStartLabel.TabIndex = 30;
            this.dfltSwitchTimeStartLabel.Text = "Default switch time start";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(197, 275);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 34;
            this.label9.Text = "ms";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(197, 298);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 35;
            this.label10.Text = "ms";
            // 
            // divNr1TextBox
            // 
            this.divNr1TextBox.Enabled = false;
            this.divNr1TextBox.Location = new System.Drawing.Point(144, 88);
            this.divNr1TextBox.Name = "divNr1TextBox";
            this.divNr1TextBox.Size = new System.Drawing.Size(46, 20);
            this.divNr1TextBox.TabIndex = 37;
            // 
            // divIx1Label
            // 
            this.divIx1Label.AutoSize = true;
            this.divIx1Label.Location = new System.Drawing.Point(21, 91);
            this.divIx1Label.Name = "divIx1Label";
            this.divIx1Label.Size = new System.Drawing.Size(92, 13);
            this.divIx1Label.TabIndex = 36;
            this.divIx1Label.Text = "Diverter nr. (1 .. 5)";
            // 
            // resolutionComboBox
            // 
            this.resolutionComboBox.Enabled = false;
            this.resolutionComboBox.FormattingEnabled = true;
            this.resolutionComboBox.Location = new System.Drawing.Point(144, 318);
            this.resolutionComboBox.Name = "resolutionComboBox";
            this.resolutionComboBox.Size = new System.Drawing.Size(68, 21);
            this.resolutionComboBox.TabIndex = 39;
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.AutoSize = true;
            this.resolutionLabel.Location = new System.Drawing.Point(21, 321);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(57, 13);
            this.resolutionLabel.TabIndex = 38;
            this.resolutionLabel.Text = "Resolution";
            // 
            // DiverterCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resolutionComboBox);
            this.Controls.Add(this.resolutionLabel);
            this.Controls.Add(this.divNr1TextBox);
            this.Controls.Add(this.divIx1Label);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.dfltSwitchTimeEndTextBox);
            this.Controls.Add(this.dfltSwitchTimeEndLabel);
            this.Controls.Add(this.dfltSwitchTimeStartTextBox);
            this.Controls.Add(this.dfltSwitchTimeStartLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.thresholdHiTextBox);
            this.Controls.Add(this.thresholdHiLabel);
            this.Controls.Add(this.adcNrTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.adcToTankTextBox);
            this.Controls.Add(this.adcTankLabel);
            this.Controls.Add(this.adcToSinkTextBox);
            this.Controls.Add(this.adcSinkLabel);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.thresholdLoTextBox);
            this.Controls.Add(this.thresholdLoLabel);
            this.Controls.Add(this.startingEdgeTextBox);
            this.Controls.Add(this.startingEdgeLabel);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.bitPositionTextBox);
            this.Controls.Add(this.bitPositionLabel);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "DiverterCfgCtrl";
            this.Size = new System.Drawing.Size(300, 700);
            this.Load += new System.EventHandler(this.DiverterCfgCtrl_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
