namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    partial class TestStartEndForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.exclamation1 = new System.Windows.Forms.Label();
            this.startTextBox1 = new System.Windows.Forms.TextBox();
            this.endTextBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.exclamation3 = new System.Windows.Forms.Label();
            this.startTextBox3 = new System.Windows.Forms.TextBox();
            this.endTextBox3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.exclamation4 = new System.Windows.Forms.Label();
            this.startTextBox4 = new System.Windows.Forms.TextBox();
            this.endTextBox4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.exclamation5 = new System.Windows.Forms.Label();
            this.startTextBox5 = new System.Windows.Forms.TextBox();
            this.endTextBox5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.exclamation6 = new System.Windows.Forms.Label();
            this.startTextBox6 = new System.Windows.Forms.TextBox();
            this.endTextBox6 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.endLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.endTextBox2 = new System.Windows.Forms.TextBox();
            this.startTextBox2 = new System.Windows.Forms.TextBox();
            this.exclamation2 = new System.Windows.Forms.Label();
            this.exclamation7 = new System.Windows.Forms.Label();
            this.startTextBox7 = new System.Windows.Forms.TextBox();
            this.endTextBox7 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.exclamation8 = new System.Windows.Forms.Label();
            this.startTextBox8 = new System.Windows.Forms.TextBox();
            this.endTextBox8 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.exclamation9 = new System.Windows.Forms.Label();
            this.startTextBox9 = new System.Windows.Forms.TextBox();
            this.endTextBox9 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.exclamation10 = new System.Windows.Forms.Label();
            this.startTextBox10 = new System.Windows.Forms.TextBox();
            this.endTextBox10 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.exclamation11 = new System.Windows.Forms.Label();
            this.startTextBox11 = new System.Windows.Forms.TextBox();
            this.endTextBox11 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.exclamation12 = new System.Windows.Forms.Label();
            this.startTextBox12 = new System.Windows.Forms.TextBox();
            this.endTextBox12 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.exclamation24 = new System.Windows.Forms.Label();
            this.startTextBox24 = new System.Windows.Forms.TextBox();
            this.endTextBox24 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.exclamation23 = new System.Windows.Forms.Label();
            this.startTextBox23 = new System.Windows.Forms.TextBox();
            this.endTextBox23 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.exclamation22 = new System.Windows.Forms.Label();
            this.startTextBox22 = new System.Windows.Forms.TextBox();
            this.endTextBox22 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.exclamation21 = new System.Windows.Forms.Label();
            this.startTextBox21 = new System.Windows.Forms.TextBox();
            this.endTextBox21 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.exclamation20 = new System.Windows.Forms.Label();
            this.startTextBox20 = new System.Windows.Forms.TextBox();
            this.endTextBox20 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.exclamation19 = new System.Windows.Forms.Label();
            this.startTextBox19 = new System.Windows.Forms.TextBox();
            this.endTextBox19 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.exclamation18 = new System.Windows.Forms.Label();
            this.exclamation17 = new System.Windows.Forms.Label();
            this.startTextBox18 = new System.Windows.Forms.TextBox();
            this.exclamation16 = new System.Windows.Forms.Label();
            this.endTextBox18 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.startTextBox17 = new System.Windows.Forms.TextBox();
            this.exclamation15 = new System.Windows.Forms.Label();
            this.endTextBox17 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.startTextBox16 = new System.Windows.Forms.TextBox();
            this.exclamation14 = new System.Windows.Forms.Label();
            this.endTextBox16 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.startTextBox15 = new System.Windows.Forms.TextBox();
            this.exclamation13 = new System.Windows.Forms.Label();
            this.endTextBox15 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.startTextBox14 = new System.Windows.Forms.TextBox();
            this.endLabel2 = new System.Windows.Forms.Label();
            this.endTextBox14 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.startTextBox13 = new System.Windows.Forms.TextBox();
            this.startLabel2 = new System.Windows.Forms.Label();
            this.endTextBox13 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rotateImageButton = new System.Windows.Forms.Button();
            this.imageProcessingProgressBar = new System.Windows.Forms.ProgressBar();
            this.imageProcessingProgressLabel = new System.Windows.Forms.Label();
            this.exclamation48 = new System.Windows.Forms.Label();
            this.startTextBox48 = new System.Windows.Forms.TextBox();
            this.endTextBox48 = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.exclamation47 = new System.Windows.Forms.Label();
            this.startTextBox47 = new System.Windows.Forms.TextBox();
            this.endTextBox47 = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.exclamation46 = new System.Windows.Forms.Label();
            this.startTextBox46 = new System.Windows.Forms.TextBox();
            this.endTextBox46 = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.exclamation45 = new System.Windows.Forms.Label();
            this.startTextBox45 = new System.Windows.Forms.TextBox();
            this.endTextBox45 = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.exclamation44 = new System.Windows.Forms.Label();
            this.startTextBox44 = new System.Windows.Forms.TextBox();
            this.endTextBox44 = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.exclamation43 = new System.Windows.Forms.Label();
            this.startTextBox43 = new System.Windows.Forms.TextBox();
            this.endTextBox43 = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.exclamation42 = new System.Windows.Forms.Label();
            this.exclamation41 = new System.Windows.Forms.Label();
            this.startTextBox42 = new System.Windows.Forms.TextBox();
            this.exclamation40 = new System.Windows.Forms.Label();
            this.endTextBox42 = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.startTextBox41 = new System.Windows.Forms.TextBox();
            this.exclamation39 = new System.Windows.Forms.Label();
            this.endTextBox41 = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.startTextBox40 = new System.Windows.Forms.TextBox();
            this.exclamation38 = new System.Windows.Forms.Label();
            this.endTextBox40 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.startTextBox39 = new System.Windows.Forms.TextBox();
            this.exclamation37 = new System.Windows.Forms.Label();
            this.endTextBox39 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.startTextBox38 = new System.Windows.Forms.TextBox();
            this.endTextBox38 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.startTextBox37 = new System.Windows.Forms.TextBox();
            this.endTextBox37 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.exclamation36 = new System.Windows.Forms.Label();
            this.startTextBox36 = new System.Windows.Forms.TextBox();
            this.endTextBox36 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.exclamation35 = new System.Windows.Forms.Label();
            this.startTextBox35 = new System.Windows.Forms.TextBox();
            this.endTextBox35 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.exclamation34 = new System.Windows.Forms.Label();
            this.startTextBox34 = new System.Windows.Forms.TextBox();
            this.endTextBox34 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.exclamation33 = new System.Windows.Forms.Label();
            this.startTextBox33 = new System.Windows.Forms.TextBox();
            this.endTextBox33 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.exclamation32 = new System.Windows.Forms.Label();
            this.startTextBox32 = new System.Windows.Forms.TextBox();
            this.endTextBox32 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.exclamation31 = new System.Windows.Forms.Label();
            this.startTextBox31 = new System.Windows.Forms.TextBox();
            this.endTextBox31 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.exclamation30 = new System.Windows.Forms.Label();
            this.exclamation29 = new System.Windows.Forms.Label();
            this.startTextBox30 = new System.Windows.Forms.TextBox();
            this.exclamation28 = new System.Windows.Forms.Label();
            this.endTextBox30 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.startTextBox29 = new System.Windows.Forms.TextBox();
            this.exclamation27 = new System.Windows.Forms.Label();
            this.endTextBox29 = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.startTextBox28 = new System.Windows.Forms.TextBox();
            this.exclamation26 = new System.Windows.Forms.Label();
            this.endTextBox28 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.startTextBox27 = new System.Windows.Forms.TextBox();
            this.exclamation25 = new System.Windows.Forms.Label();
            this.endTextBox27 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.startTextBox26 = new System.Windows.Forms.TextBox();
            this.endTextBox26 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.startTextBox25 = new System.Windows.Forms.TextBox();
            this.endTextBox25 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.checkBoxEnableStartBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // exclamation1
            // 
            this.exclamation1.AutoSize = true;
            this.exclamation1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation1.ForeColor = System.Drawing.Color.Red;
            this.exclamation1.Location = new System.Drawing.Point(1342, 174);
            this.exclamation1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation1.Name = "exclamation1";
            this.exclamation1.Size = new System.Drawing.Size(34, 44);
            this.exclamation1.TabIndex = 5;
            this.exclamation1.Text = "!";
            this.exclamation1.Visible = false;
            // 
            // startTextBox1
            // 
            this.startTextBox1.Enabled = false;
            this.startTextBox1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox1.Location = new System.Drawing.Point(822, 180);
            this.startTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox1.Name = "startTextBox1";
            this.startTextBox1.Size = new System.Drawing.Size(242, 37);
            this.startTextBox1.TabIndex = 3;
            this.startTextBox1.Visible = false;
            this.startTextBox1.AcceptsTabChanged += new System.EventHandler(this.startTextBox1_AcceptsTabChanged);
            this.startTextBox1.TextChanged += new System.EventHandler(this.startTextBox1_TextChanged);
            this.startTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox1_KeyPress);
            this.startTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox1_MouseDown);
            // 
            // endTextBox1
            // 
            this.endTextBox1.Enabled = false;
            this.endTextBox1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox1.Location = new System.Drawing.Point(1095, 180);
            this.endTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox1.Name = "endTextBox1";
            this.endTextBox1.Size = new System.Drawing.Size(242, 37);
            this.endTextBox1.TabIndex = 4;
            this.endTextBox1.Visible = false;
            this.endTextBox1.AcceptsTabChanged += new System.EventHandler(this.endTextBox1_AcceptsTabChanged);
            this.endTextBox1.TextChanged += new System.EventHandler(this.endTextBox1_TextChanged);
            this.endTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox1_KeyPress);
            this.endTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox1_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(762, 185);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 29);
            this.label1.TabIndex = 2;
            this.label1.Text = "1";
            this.label1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1822, 35);
            this.okButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(184, 97);
            this.okButton.TabIndex = 100;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // exclamation3
            // 
            this.exclamation3.AutoSize = true;
            this.exclamation3.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation3.ForeColor = System.Drawing.Color.Red;
            this.exclamation3.Location = new System.Drawing.Point(1342, 266);
            this.exclamation3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation3.Name = "exclamation3";
            this.exclamation3.Size = new System.Drawing.Size(34, 44);
            this.exclamation3.TabIndex = 13;
            this.exclamation3.Text = "!";
            this.exclamation3.Visible = false;
            // 
            // startTextBox3
            // 
            this.startTextBox3.Enabled = false;
            this.startTextBox3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox3.Location = new System.Drawing.Point(822, 272);
            this.startTextBox3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox3.Name = "startTextBox3";
            this.startTextBox3.Size = new System.Drawing.Size(242, 37);
            this.startTextBox3.TabIndex = 11;
            this.startTextBox3.Visible = false;
            this.startTextBox3.AcceptsTabChanged += new System.EventHandler(this.startTextBox3_AcceptsTabChanged);
            this.startTextBox3.TextChanged += new System.EventHandler(this.startTextBox3_TextChanged);
            this.startTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox3_KeyPress);
            this.startTextBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox3_MouseDown);
            // 
            // endTextBox3
            // 
            this.endTextBox3.Enabled = false;
            this.endTextBox3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox3.Location = new System.Drawing.Point(1095, 272);
            this.endTextBox3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox3.Name = "endTextBox3";
            this.endTextBox3.Size = new System.Drawing.Size(242, 37);
            this.endTextBox3.TabIndex = 12;
            this.endTextBox3.Visible = false;
            this.endTextBox3.AcceptsTabChanged += new System.EventHandler(this.endTextBox3_AcceptsTabChanged);
            this.endTextBox3.TextChanged += new System.EventHandler(this.endTextBox3_TextChanged);
            this.endTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox3_KeyPress);
            this.endTextBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox3_MouseDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(762, 277);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 29);
            this.label3.TabIndex = 10;
            this.label3.Text = "3";
            this.label3.Visible = false;
            // 
            // exclamation4
            // 
            this.exclamation4.AutoSize = true;
            this.exclamation4.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation4.ForeColor = System.Drawing.Color.Red;
            this.exclamation4.Location = new System.Drawing.Point(1342, 312);
            this.exclamation4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation4.Name = "exclamation4";
            this.exclamation4.Size = new System.Drawing.Size(34, 44);
            this.exclamation4.TabIndex = 17;
            this.exclamation4.Text = "!";
            this.exclamation4.Visible = false;
            // 
            // startTextBox4
            // 
            this.startTextBox4.Enabled = false;
            this.startTextBox4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox4.Location = new System.Drawing.Point(822, 318);
            this.startTextBox4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox4.Name = "startTextBox4";
            this.startTextBox4.Size = new System.Drawing.Size(242, 37);
            this.startTextBox4.TabIndex = 15;
            this.startTextBox4.Visible = false;
            this.startTextBox4.AcceptsTabChanged += new System.EventHandler(this.startTextBox4_AcceptsTabChanged);
            this.startTextBox4.TextChanged += new System.EventHandler(this.startTextBox4_TextChanged);
            this.startTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox4_KeyPress);
            this.startTextBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox4_MouseDown);
            // 
            // endTextBox4
            // 
            this.endTextBox4.Enabled = false;
            this.endTextBox4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox4.Location = new System.Drawing.Point(1095, 318);
            this.endTextBox4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox4.Name = "endTextBox4";
            this.endTextBox4.Size = new System.Drawing.Size(242, 37);
            this.endTextBox4.TabIndex = 16;
            this.endTextBox4.Visible = false;
            this.endTextBox4.AcceptsTabChanged += new System.EventHandler(this.endTextBox4_AcceptsTabChanged);
            this.endTextBox4.TextChanged += new System.EventHandler(this.endTextBox4_TextChanged);
            this.endTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox4_KeyPress);
            this.endTextBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox4_MouseDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(762, 323);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 29);
            this.label4.TabIndex = 14;
            this.label4.Text = "4";
            this.label4.Visible = false;
            // 
            // exclamation5
            // 
            this.exclamation5.AutoSize = true;
            this.exclamation5.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation5.ForeColor = System.Drawing.Color.Red;
            this.exclamation5.Location = new System.Drawing.Point(1342, 358);
            this.exclamation5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation5.Name = "exclamation5";
            this.exclamation5.Size = new System.Drawing.Size(34, 44);
            this.exclamation5.TabIndex = 21;
            this.exclamation5.Text = "!";
            this.exclamation5.Visible = false;
            // 
            // startTextBox5
            // 
            this.startTextBox5.Enabled = false;
            this.startTextBox5.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox5.Location = new System.Drawing.Point(822, 365);
            this.startTextBox5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox5.Name = "startTextBox5";
            this.startTextBox5.Size = new System.Drawing.Size(242, 37);
            this.startTextBox5.TabIndex = 19;
            this.startTextBox5.Visible = false;
            this.startTextBox5.AcceptsTabChanged += new System.EventHandler(this.startTextBox5_AcceptsTabChanged);
            this.startTextBox5.TextChanged += new System.EventHandler(this.startTextBox5_TextChanged);
            this.startTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox5_KeyPress);
            this.startTextBox5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox5_MouseDown);
            // 
            // endTextBox5
            // 
            this.endTextBox5.Enabled = false;
            this.endTextBox5.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox5.Location = new System.Drawing.Point(1095, 365);
            this.endTextBox5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox5.Name = "endTextBox5";
            this.endTextBox5.Size = new System.Drawing.Size(242, 37);
            this.endTextBox5.TabIndex = 20;
            this.endTextBox5.Visible = false;
            this.endTextBox5.AcceptsTabChanged += new System.EventHandler(this.endTextBox5_AcceptsTabChanged);
            this.endTextBox5.TextChanged += new System.EventHandler(this.endTextBox5_TextChanged);
            this.endTextBox5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox5_KeyPress);
            this.endTextBox5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox5_MouseDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(762, 369);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 29);
            this.label5.TabIndex = 18;
            this.label5.Text = "5";
            this.label5.Visible = false;
            // 
            // exclamation6
            // 
            this.exclamation6.AutoSize = true;
            this.exclamation6.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation6.ForeColor = System.Drawing.Color.Red;
            this.exclamation6.Location = new System.Drawing.Point(1342, 405);
            this.exclamation6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation6.Name = "exclamation6";
            this.exclamation6.Size = new System.Drawing.Size(34, 44);
            this.exclamation6.TabIndex = 25;
            this.exclamation6.Text = "!";
            this.exclamation6.Visible = false;
            // 
            // startTextBox6
            // 
            this.startTextBox6.Enabled = false;
            this.startTextBox6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox6.Location = new System.Drawing.Point(822, 411);
            this.startTextBox6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox6.Name = "startTextBox6";
            this.startTextBox6.Size = new System.Drawing.Size(242, 37);
            this.startTextBox6.TabIndex = 23;
            this.startTextBox6.Visible = false;
            this.startTextBox6.AcceptsTabChanged += new System.EventHandler(this.startTextBox6_AcceptsTabChanged);
            this.startTextBox6.TextChanged += new System.EventHandler(this.startTextBox6_TextChanged);
            this.startTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox6_KeyPress);
            this.startTextBox6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox6_MouseDown);
            // 
            // endTextBox6
            // 
            this.endTextBox6.Enabled = false;
            this.endTextBox6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox6.Location = new System.Drawing.Point(1095, 411);
            this.endTextBox6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox6.Name = "endTextBox6";
            this.endTextBox6.Size = new System.Drawing.Size(242, 37);
            this.endTextBox6.TabIndex = 24;
            this.endTextBox6.Visible = false;
            this.endTextBox6.AcceptsTabChanged += new System.EventHandler(this.endTextBox6_AcceptsTabChanged);
            this.endTextBox6.TextChanged += new System.EventHandler(this.endTextBox6_TextChanged);
            this.endTextBox6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox6_KeyPress);
            this.endTextBox6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox6_MouseDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(762, 415);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 29);
            this.label6.TabIndex = 22;
            this.label6.Text = "6";
            this.label6.Visible = false;
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startLabel.Location = new System.Drawing.Point(820, 145);
            this.startLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(71, 29);
            this.startLabel.TabIndex = 0;
            this.startLabel.Text = "Start";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endLabel.Location = new System.Drawing.Point(1092, 145);
            this.endLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(58, 29);
            this.endLabel.TabIndex = 1;
            this.endLabel.Text = "End";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(762, 231);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 29);
            this.label2.TabIndex = 6;
            this.label2.Text = "2";
            this.label2.Visible = false;
            // 
            // endTextBox2
            // 
            this.endTextBox2.Enabled = false;
            this.endTextBox2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox2.Location = new System.Drawing.Point(1095, 226);
            this.endTextBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox2.Name = "endTextBox2";
            this.endTextBox2.Size = new System.Drawing.Size(242, 37);
            this.endTextBox2.TabIndex = 8;
            this.endTextBox2.Visible = false;
            this.endTextBox2.AcceptsTabChanged += new System.EventHandler(this.endTextBox2_AcceptsTabChanged);
            this.endTextBox2.TextChanged += new System.EventHandler(this.endTextBox2_TextChanged);
            this.endTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox2_KeyPress);
            this.endTextBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox2_MouseDown);
            // 
            // startTextBox2
            // 
            this.startTextBox2.Enabled = false;
            this.startTextBox2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox2.Location = new System.Drawing.Point(822, 226);
            this.startTextBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox2.Name = "startTextBox2";
            this.startTextBox2.Size = new System.Drawing.Size(242, 37);
            this.startTextBox2.TabIndex = 7;
            this.startTextBox2.Visible = false;
            this.startTextBox2.AcceptsTabChanged += new System.EventHandler(this.startTextBox2_AcceptsTabChanged);
            this.startTextBox2.TextChanged += new System.EventHandler(this.startTextBox2_TextChanged);
            this.startTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox2_KeyPress);
            this.startTextBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox2_MouseDown);
            // 
            // exclamation2
            // 
            this.exclamation2.AutoSize = true;
            this.exclamation2.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation2.ForeColor = System.Drawing.Color.Red;
            this.exclamation2.Location = new System.Drawing.Point(1342, 220);
            this.exclamation2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation2.Name = "exclamation2";
            this.exclamation2.Size = new System.Drawing.Size(34, 44);
            this.exclamation2.TabIndex = 9;
            this.exclamation2.Text = "!";
            this.exclamation2.Visible = false;
            // 
            // exclamation7
            // 
            this.exclamation7.AutoSize = true;
            this.exclamation7.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation7.ForeColor = System.Drawing.Color.Red;
            this.exclamation7.Location = new System.Drawing.Point(1342, 451);
            this.exclamation7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation7.Name = "exclamation7";
            this.exclamation7.Size = new System.Drawing.Size(34, 44);
            this.exclamation7.TabIndex = 29;
            this.exclamation7.Text = "!";
            this.exclamation7.Visible = false;
            // 
            // startTextBox7
            // 
            this.startTextBox7.Enabled = false;
            this.startTextBox7.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox7.Location = new System.Drawing.Point(822, 457);
            this.startTextBox7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox7.Name = "startTextBox7";
            this.startTextBox7.Size = new System.Drawing.Size(242, 37);
            this.startTextBox7.TabIndex = 27;
            this.startTextBox7.Visible = false;
            this.startTextBox7.AcceptsTabChanged += new System.EventHandler(this.startTextBox7_AcceptsTabChanged);
            this.startTextBox7.TextChanged += new System.EventHandler(this.startTextBox7_TextChanged);
            this.startTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox7_KeyPress);
            this.startTextBox7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox7_MouseDown);
            // 
            // endTextBox7
            // 
            this.endTextBox7.Enabled = false;
            this.endTextBox7.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox7.Location = new System.Drawing.Point(1095, 457);
            this.endTextBox7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox7.Name = "endTextBox7";
            this.endTextBox7.Size = new System.Drawing.Size(242, 37);
            this.endTextBox7.TabIndex = 28;
            this.endTextBox7.Visible = false;
            this.endTextBox7.AcceptsTabChanged += new System.EventHandler(this.endTextBox7_AcceptsTabChanged);
            this.endTextBox7.TextChanged += new System.EventHandler(this.endTextBox7_TextChanged);
            this.endTextBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox7_KeyPress);
            this.endTextBox7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox7_MouseDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label7.Location = new System.Drawing.Point(762, 462);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 29);
            this.label7.TabIndex = 26;
            this.label7.Text = "7";
            this.label7.Visible = false;
            // 
            // exclamation8
            // 
            this.exclamation8.AutoSize = true;
            this.exclamation8.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation8.ForeColor = System.Drawing.Color.Red;
            this.exclamation8.Location = new System.Drawing.Point(1342, 497);
            this.exclamation8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation8.Name = "exclamation8";
            this.exclamation8.Size = new System.Drawing.Size(34, 44);
            this.exclamation8.TabIndex = 33;
            this.exclamation8.Text = "!";
            this.exclamation8.Visible = false;
            // 
            // startTextBox8
            // 
            this.startTextBox8.Enabled = false;
            this.startTextBox8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox8.Location = new System.Drawing.Point(822, 503);
            this.startTextBox8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox8.Name = "startTextBox8";
            this.startTextBox8.Size = new System.Drawing.Size(242, 37);
            this.startTextBox8.TabIndex = 31;
            this.startTextBox8.Visible = false;
            this.startTextBox8.AcceptsTabChanged += new System.EventHandler(this.startTextBox8_AcceptsTabChanged);
            this.startTextBox8.TextChanged += new System.EventHandler(this.startTextBox8_TextChanged);
            this.startTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox8_KeyPress);
            this.startTextBox8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox8_MouseDown);
            // 
            // endTextBox8
            // 
            this.endTextBox8.Enabled = false;
            this.endTextBox8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox8.Location = new System.Drawing.Point(1095, 503);
            this.endTextBox8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox8.Name = "endTextBox8";
            this.endTextBox8.Size = new System.Drawing.Size(242, 37);
            this.endTextBox8.TabIndex = 32;
            this.endTextBox8.Visible = false;
            this.endTextBox8.AcceptsTabChanged += new System.EventHandler(this.endTextBox8_AcceptsTabChanged);
            this.endTextBox8.TextChanged += new System.EventHandler(this.endTextBox8_TextChanged);
            this.endTextBox8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox8_KeyPress);
            this.endTextBox8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox8_MouseDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label8.Location = new System.Drawing.Point(762, 508);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(28, 29);
            this.label8.TabIndex = 30;
            this.label8.Text = "8";
            this.label8.Visible = false;
            // 
            // exclamation9
            // 
            this.exclamation9.AutoSize = true;
            this.exclamation9.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation9.ForeColor = System.Drawing.Color.Red;
            this.exclamation9.Location = new System.Drawing.Point(1342, 543);
            this.exclamation9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation9.Name = "exclamation9";
            this.exclamation9.Size = new System.Drawing.Size(34, 44);
            this.exclamation9.TabIndex = 37;
            this.exclamation9.Text = "!";
            this.exclamation9.Visible = false;
            // 
            // startTextBox9
            // 
            this.startTextBox9.Enabled = false;
            this.startTextBox9.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox9.Location = new System.Drawing.Point(822, 549);
            this.startTextBox9.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox9.Name = "startTextBox9";
            this.startTextBox9.Size = new System.Drawing.Size(242, 37);
            this.startTextBox9.TabIndex = 35;
            this.startTextBox9.Visible = false;
            this.startTextBox9.AcceptsTabChanged += new System.EventHandler(this.startTextBox9_AcceptsTabChanged);
            this.startTextBox9.TextChanged += new System.EventHandler(this.startTextBox9_TextChanged);
            this.startTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox9_KeyPress);
            this.startTextBox9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox9_MouseDown);
            // 
            // endTextBox9
            // 
            this.endTextBox9.Enabled = false;
            this.endTextBox9.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox9.Location = new System.Drawing.Point(1095, 549);
            this.endTextBox9.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox9.Name = "endTextBox9";
            this.endTextBox9.Size = new System.Drawing.Size(242, 37);
            this.endTextBox9.TabIndex = 36;
            this.endTextBox9.Visible = false;
            this.endTextBox9.AcceptsTabChanged += new System.EventHandler(this.endTextBox9_AcceptsTabChanged);
            this.endTextBox9.TextChanged += new System.EventHandler(this.endTextBox9_TextChanged);
            this.endTextBox9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox9_KeyPress);
            this.endTextBox9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox9_MouseDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label9.Location = new System.Drawing.Point(762, 554);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 29);
            this.label9.TabIndex = 34;
            this.label9.Text = "9";
            this.label9.Visible = false;
            // 
            // exclamation10
            // 
            this.exclamation10.AutoSize = true;
            this.exclamation10.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation10.ForeColor = System.Drawing.Color.Red;
            this.exclamation10.Location = new System.Drawing.Point(1342, 589);
            this.exclamation10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation10.Name = "exclamation10";
            this.exclamation10.Size = new System.Drawing.Size(34, 44);
            this.exclamation10.TabIndex = 41;
            this.exclamation10.Text = "!";
            this.exclamation10.Visible = false;
            // 
            // startTextBox10
            // 
            this.startTextBox10.Enabled = false;
            this.startTextBox10.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox10.Location = new System.Drawing.Point(822, 595);
            this.startTextBox10.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox10.Name = "startTextBox10";
            this.startTextBox10.Size = new System.Drawing.Size(242, 37);
            this.startTextBox10.TabIndex = 39;
            this.startTextBox10.Visible = false;
            this.startTextBox10.AcceptsTabChanged += new System.EventHandler(this.startTextBox10_AcceptsTabChanged);
            this.startTextBox10.TextChanged += new System.EventHandler(this.startTextBox10_TextChanged);
            this.startTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox10_KeyPress);
            this.startTextBox10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox10_MouseDown);
            // 
            // endTextBox10
            // 
            this.endTextBox10.Enabled = false;
            this.endTextBox10.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox10.Location = new System.Drawing.Point(1095, 595);
            this.endTextBox10.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox10.Name = "endTextBox10";
            this.endTextBox10.Size = new System.Drawing.Size(242, 37);
            this.endTextBox10.TabIndex = 40;
            this.endTextBox10.Visible = false;
            this.endTextBox10.AcceptsTabChanged += new System.EventHandler(this.endTextBox10_AcceptsTabChanged);
            this.endTextBox10.TextChanged += new System.EventHandler(this.endTextBox10_TextChanged);
            this.endTextBox10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox10_KeyPress);
            this.endTextBox10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox10_MouseDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label10.Location = new System.Drawing.Point(762, 600);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 29);
            this.label10.TabIndex = 38;
            this.label10.Text = "10";
            this.label10.Visible = false;
            // 
            // exclamation11
            // 
            this.exclamation11.AutoSize = true;
            this.exclamation11.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation11.ForeColor = System.Drawing.Color.Red;
            this.exclamation11.Location = new System.Drawing.Point(1342, 635);
            this.exclamation11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation11.Name = "exclamation11";
            this.exclamation11.Size = new System.Drawing.Size(34, 44);
            this.exclamation11.TabIndex = 45;
            this.exclamation11.Text = "!";
            this.exclamation11.Visible = false;
            // 
            // startTextBox11
            // 
            this.startTextBox11.Enabled = false;
            this.startTextBox11.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox11.Location = new System.Drawing.Point(822, 642);
            this.startTextBox11.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox11.Name = "startTextBox11";
            this.startTextBox11.Size = new System.Drawing.Size(242, 37);
            this.startTextBox11.TabIndex = 43;
            this.startTextBox11.Visible = false;
            this.startTextBox11.AcceptsTabChanged += new System.EventHandler(this.startTextBox11_AcceptsTabChanged);
            this.startTextBox11.TextChanged += new System.EventHandler(this.startTextBox11_TextChanged);
            this.startTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox11_KeyPress);
            this.startTextBox11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox11_MouseDown);
            // 
            // endTextBox11
            // 
            this.endTextBox11.Enabled = false;
            this.endTextBox11.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox11.Location = new System.Drawing.Point(1095, 642);
            this.endTextBox11.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox11.Name = "endTextBox11";
            this.endTextBox11.Size = new System.Drawing.Size(242, 37);
            this.endTextBox11.TabIndex = 44;
            this.endTextBox11.Visible = false;
            this.endTextBox11.AcceptsTabChanged += new System.EventHandler(this.endTextBox11_AcceptsTabChanged);
            this.endTextBox11.TextChanged += new System.EventHandler(this.endTextBox11_TextChanged);
            this.endTextBox11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox11_KeyPress);
            this.endTextBox11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox11_MouseDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label11.Location = new System.Drawing.Point(762, 646);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 29);
            this.label11.TabIndex = 42;
            this.label11.Text = "11";
            this.label11.Visible = false;
            // 
            // exclamation12
            // 
            this.exclamation12.AutoSize = true;
            this.exclamation12.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation12.ForeColor = System.Drawing.Color.Red;
            this.exclamation12.Location = new System.Drawing.Point(1342, 682);
            this.exclamation12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation12.Name = "exclamation12";
            this.exclamation12.Size = new System.Drawing.Size(34, 44);
            this.exclamation12.TabIndex = 49;
            this.exclamation12.Text = "!";
            this.exclamation12.Visible = false;
            // 
            // startTextBox12
            // 
            this.startTextBox12.Enabled = false;
            this.startTextBox12.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox12.Location = new System.Drawing.Point(822, 688);
            this.startTextBox12.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox12.Name = "startTextBox12";
            this.startTextBox12.Size = new System.Drawing.Size(242, 37);
            this.startTextBox12.TabIndex = 47;
            this.startTextBox12.Visible = false;
            this.startTextBox12.AcceptsTabChanged += new System.EventHandler(this.startTextBox12_AcceptsTabChanged);
            this.startTextBox12.TextChanged += new System.EventHandler(this.startTextBox12_TextChanged);
            this.startTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox12_KeyPress);
            this.startTextBox12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox12_MouseDown);
            // 
            // endTextBox12
            // 
            this.endTextBox12.Enabled = false;
            this.endTextBox12.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox12.Location = new System.Drawing.Point(1095, 688);
            this.endTextBox12.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox12.Name = "endTextBox12";
            this.endTextBox12.Size = new System.Drawing.Size(242, 37);
            this.endTextBox12.TabIndex = 48;
            this.endTextBox12.Visible = false;
            this.endTextBox12.AcceptsTabChanged += new System.EventHandler(this.endTextBox12_AcceptsTabChanged);
            this.endTextBox12.TextChanged += new System.EventHandler(this.endTextBox12_TextChanged);
            this.endTextBox12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox12_KeyPress);
            this.endTextBox12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox12_MouseDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label12.Location = new System.Drawing.Point(762, 692);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 29);
            this.label12.TabIndex = 46;
            this.label12.Text = "12";
            this.label12.Visible = false;
            // 
            // exclamation24
            // 
            this.exclamation24.AutoSize = true;
            this.exclamation24.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation24.ForeColor = System.Drawing.Color.Red;
            this.exclamation24.Location = new System.Drawing.Point(1341, 1237);
            this.exclamation24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation24.Name = "exclamation24";
            this.exclamation24.Size = new System.Drawing.Size(34, 44);
            this.exclamation24.TabIndex = 99;
            this.exclamation24.Text = "!";
            this.exclamation24.Visible = false;
            // 
            // startTextBox24
            // 
            this.startTextBox24.Enabled = false;
            this.startTextBox24.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox24.Location = new System.Drawing.Point(820, 1243);
            this.startTextBox24.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox24.Name = "startTextBox24";
            this.startTextBox24.Size = new System.Drawing.Size(242, 37);
            this.startTextBox24.TabIndex = 97;
            this.startTextBox24.Visible = false;
            this.startTextBox24.AcceptsTabChanged += new System.EventHandler(this.startTextBox24_AcceptsTabChanged);
            this.startTextBox24.TextChanged += new System.EventHandler(this.startTextBox24_TextChanged);
            this.startTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox24_KeyPress);
            this.startTextBox24.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox24_MouseDown);
            // 
            // endTextBox24
            // 
            this.endTextBox24.Enabled = false;
            this.endTextBox24.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox24.Location = new System.Drawing.Point(1094, 1243);
            this.endTextBox24.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox24.Name = "endTextBox24";
            this.endTextBox24.Size = new System.Drawing.Size(242, 37);
            this.endTextBox24.TabIndex = 98;
            this.endTextBox24.Visible = false;
            this.endTextBox24.AcceptsTabChanged += new System.EventHandler(this.endTextBox24_AcceptsTabChanged);
            this.endTextBox24.TextChanged += new System.EventHandler(this.endTextBox24_TextChanged);
            this.endTextBox24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox24_KeyPress);
            this.endTextBox24.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox24_MouseDown);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label24.Location = new System.Drawing.Point(760, 1247);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(43, 29);
            this.label24.TabIndex = 96;
            this.label24.Text = "24";
            this.label24.Visible = false;
            // 
            // exclamation23
            // 
            this.exclamation23.AutoSize = true;
            this.exclamation23.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation23.ForeColor = System.Drawing.Color.Red;
            this.exclamation23.Location = new System.Drawing.Point(1341, 1190);
            this.exclamation23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation23.Name = "exclamation23";
            this.exclamation23.Size = new System.Drawing.Size(34, 44);
            this.exclamation23.TabIndex = 95;
            this.exclamation23.Text = "!";
            this.exclamation23.Visible = false;
            // 
            // startTextBox23
            // 
            this.startTextBox23.Enabled = false;
            this.startTextBox23.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox23.Location = new System.Drawing.Point(820, 1197);
            this.startTextBox23.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox23.Name = "startTextBox23";
            this.startTextBox23.Size = new System.Drawing.Size(242, 37);
            this.startTextBox23.TabIndex = 93;
            this.startTextBox23.Visible = false;
            this.startTextBox23.AcceptsTabChanged += new System.EventHandler(this.startTextBox23_AcceptsTabChanged);
            this.startTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox23_KeyPress);
            this.startTextBox23.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox23_MouseDown);
            // 
            // endTextBox23
            // 
            this.endTextBox23.Enabled = false;
            this.endTextBox23.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox23.Location = new System.Drawing.Point(1094, 1197);
            this.endTextBox23.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox23.Name = "endTextBox23";
            this.endTextBox23.Size = new System.Drawing.Size(242, 37);
            this.endTextBox23.TabIndex = 94;
            this.endTextBox23.Visible = false;
            this.endTextBox23.AcceptsTabChanged += new System.EventHandler(this.endTextBox23_AcceptsTabChanged);
            this.endTextBox23.TextChanged += new System.EventHandler(this.endTextBox23_TextChanged);
            this.endTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox23_KeyPress);
            this.endTextBox23.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox23_MouseDown);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label23.Location = new System.Drawing.Point(760, 1201);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(43, 29);
            this.label23.TabIndex = 92;
            this.label23.Text = "23";
            this.label23.Visible = false;
            // 
            // exclamation22
            // 
            this.exclamation22.AutoSize = true;
            this.exclamation22.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation22.ForeColor = System.Drawing.Color.Red;
            this.exclamation22.Location = new System.Drawing.Point(1341, 1144);
            this.exclamation22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation22.Name = "exclamation22";
            this.exclamation22.Size = new System.Drawing.Size(34, 44);
            this.exclamation22.TabIndex = 91;
            this.exclamation22.Text = "!";
            this.exclamation22.Visible = false;
            // 
            // startTextBox22
            // 
            this.startTextBox22.Enabled = false;
            this.startTextBox22.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox22.Location = new System.Drawing.Point(820, 1150);
            this.startTextBox22.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox22.Name = "startTextBox22";
            this.startTextBox22.Size = new System.Drawing.Size(242, 37);
            this.startTextBox22.TabIndex = 89;
            this.startTextBox22.Visible = false;
            this.startTextBox22.AcceptsTabChanged += new System.EventHandler(this.startTextBox22_AcceptsTabChanged);
            this.startTextBox22.TextChanged += new System.EventHandler(this.startTextBox22_TextChanged);
            this.startTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox22_KeyPress);
            this.startTextBox22.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox22_MouseDown);
            // 
            // endTextBox22
            // 
            this.endTextBox22.Enabled = false;
            this.endTextBox22.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox22.Location = new System.Drawing.Point(1094, 1150);
            this.endTextBox22.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox22.Name = "endTextBox22";
            this.endTextBox22.Size = new System.Drawing.Size(242, 37);
            this.endTextBox22.TabIndex = 90;
            this.endTextBox22.Visible = false;
            this.endTextBox22.AcceptsTabChanged += new System.EventHandler(this.endTextBox22_AcceptsTabChanged);
            this.endTextBox22.TextChanged += new System.EventHandler(this.endTextBox22_TextChanged);
            this.endTextBox22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox22_KeyPress);
            this.endTextBox22.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox22_MouseDown);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label22.Location = new System.Drawing.Point(760, 1155);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(43, 29);
            this.label22.TabIndex = 88;
            this.label22.Text = "22";
            this.label22.Visible = false;
            // 
            // exclamation21
            // 
            this.exclamation21.AutoSize = true;
            this.exclamation21.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation21.ForeColor = System.Drawing.Color.Red;
            this.exclamation21.Location = new System.Drawing.Point(1341, 1098);
            this.exclamation21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation21.Name = "exclamation21";
            this.exclamation21.Size = new System.Drawing.Size(34, 44);
            this.exclamation21.TabIndex = 87;
            this.exclamation21.Text = "!";
            this.exclamation21.Visible = false;
            // 
            // startTextBox21
            // 
            this.startTextBox21.Enabled = false;
            this.startTextBox21.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox21.Location = new System.Drawing.Point(820, 1104);
            this.startTextBox21.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox21.Name = "startTextBox21";
            this.startTextBox21.Size = new System.Drawing.Size(242, 37);
            this.startTextBox21.TabIndex = 85;
            this.startTextBox21.Visible = false;
            this.startTextBox21.AcceptsTabChanged += new System.EventHandler(this.startTextBox21_AcceptsTabChanged);
            this.startTextBox21.TextChanged += new System.EventHandler(this.startTextBox21_TextChanged);
            this.startTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox21_KeyPress);
            this.startTextBox21.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox21_MouseDown);
            // 
            // endTextBox21
            // 
            this.endTextBox21.Enabled = false;
            this.endTextBox21.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox21.Location = new System.Drawing.Point(1094, 1104);
            this.endTextBox21.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox21.Name = "endTextBox21";
            this.endTextBox21.Size = new System.Drawing.Size(242, 37);
            this.endTextBox21.TabIndex = 86;
            this.endTextBox21.Visible = false;
            this.endTextBox21.AcceptsTabChanged += new System.EventHandler(this.endTextBox21_AcceptsTabChanged);
            this.endTextBox21.TextChanged += new System.EventHandler(this.endTextBox21_TextChanged);
            this.endTextBox21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox21_KeyPress);
            this.endTextBox21.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox21_MouseDown);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label21.Location = new System.Drawing.Point(760, 1109);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 29);
            this.label21.TabIndex = 84;
            this.label21.Text = "21";
            this.label21.Visible = false;
            // 
            // exclamation20
            // 
            this.exclamation20.AutoSize = true;
            this.exclamation20.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation20.ForeColor = System.Drawing.Color.Red;
            this.exclamation20.Location = new System.Drawing.Point(1341, 1052);
            this.exclamation20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation20.Name = "exclamation20";
            this.exclamation20.Size = new System.Drawing.Size(34, 44);
            this.exclamation20.TabIndex = 83;
            this.exclamation20.Text = "!";
            this.exclamation20.Visible = false;
            // 
            // startTextBox20
            // 
            this.startTextBox20.Enabled = false;
            this.startTextBox20.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox20.Location = new System.Drawing.Point(820, 1058);
            this.startTextBox20.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox20.Name = "startTextBox20";
            this.startTextBox20.Size = new System.Drawing.Size(242, 37);
            this.startTextBox20.TabIndex = 81;
            this.startTextBox20.Visible = false;
            this.startTextBox20.AcceptsTabChanged += new System.EventHandler(this.startTextBox20_AcceptsTabChanged);
            this.startTextBox20.TextChanged += new System.EventHandler(this.startTextBox20_TextChanged);
            this.startTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox20_KeyPress);
            this.startTextBox20.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox20_MouseDown);
            // 
            // endTextBox20
            // 
            this.endTextBox20.Enabled = false;
            this.endTextBox20.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox20.Location = new System.Drawing.Point(1094, 1058);
            this.endTextBox20.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox20.Name = "endTextBox20";
            this.endTextBox20.Size = new System.Drawing.Size(242, 37);
            this.endTextBox20.TabIndex = 82;
            this.endTextBox20.Visible = false;
            this.endTextBox20.AcceptsTabChanged += new System.EventHandler(this.endTextBox20_AcceptsTabChanged);
            this.endTextBox20.TextChanged += new System.EventHandler(this.endTextBox20_TextChanged);
            this.endTextBox20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox20_KeyPress);
            this.endTextBox20.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox20_MouseDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label20.Location = new System.Drawing.Point(760, 1063);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(43, 29);
            this.label20.TabIndex = 80;
            this.label20.Text = "20";
            this.label20.Visible = false;
            // 
            // exclamation19
            // 
            this.exclamation19.AutoSize = true;
            this.exclamation19.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation19.ForeColor = System.Drawing.Color.Red;
            this.exclamation19.Location = new System.Drawing.Point(1341, 1006);
            this.exclamation19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation19.Name = "exclamation19";
            this.exclamation19.Size = new System.Drawing.Size(34, 44);
            this.exclamation19.TabIndex = 79;
            this.exclamation19.Text = "!";
            this.exclamation19.Visible = false;
            // 
            // startTextBox19
            // 
            this.startTextBox19.Enabled = false;
            this.startTextBox19.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox19.Location = new System.Drawing.Point(820, 1012);
            this.startTextBox19.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox19.Name = "startTextBox19";
            this.startTextBox19.Size = new System.Drawing.Size(242, 37);
            this.startTextBox19.TabIndex = 77;
            this.startTextBox19.Visible = false;
            this.startTextBox19.AcceptsTabChanged += new System.EventHandler(this.startTextBox19_AcceptsTabChanged);
            this.startTextBox19.TextChanged += new System.EventHandler(this.startTextBox19_TextChanged);
            this.startTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox19_KeyPress);
            this.startTextBox19.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox19_MouseDown);
            // 
            // endTextBox19
            // 
            this.endTextBox19.Enabled = false;
            this.endTextBox19.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox19.Location = new System.Drawing.Point(1094, 1012);
            this.endTextBox19.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox19.Name = "endTextBox19";
            this.endTextBox19.Size = new System.Drawing.Size(242, 37);
            this.endTextBox19.TabIndex = 78;
            this.endTextBox19.Visible = false;
            this.endTextBox19.AcceptsTabChanged += new System.EventHandler(this.endTextBox19_AcceptsTabChanged);
            this.endTextBox19.TextChanged += new System.EventHandler(this.endTextBox19_TextChanged);
            this.endTextBox19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox19_KeyPress);
            this.endTextBox19.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox19_MouseDown);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label19.Location = new System.Drawing.Point(760, 1017);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(43, 29);
            this.label19.TabIndex = 76;
            this.label19.Text = "19";
            this.label19.Visible = false;
            // 
            // exclamation18
            // 
            this.exclamation18.AutoSize = true;
            this.exclamation18.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation18.ForeColor = System.Drawing.Color.Red;
            this.exclamation18.Location = new System.Drawing.Point(1341, 960);
            this.exclamation18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation18.Name = "exclamation18";
            this.exclamation18.Size = new System.Drawing.Size(34, 44);
            this.exclamation18.TabIndex = 75;
            this.exclamation18.Text = "!";
            this.exclamation18.Visible = false;
            // 
            // exclamation17
            // 
            this.exclamation17.AutoSize = true;
            this.exclamation17.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation17.ForeColor = System.Drawing.Color.Red;
            this.exclamation17.Location = new System.Drawing.Point(1341, 913);
            this.exclamation17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation17.Name = "exclamation17";
            this.exclamation17.Size = new System.Drawing.Size(34, 44);
            this.exclamation17.TabIndex = 71;
            this.exclamation17.Text = "!";
            this.exclamation17.Visible = false;
            // 
            // startTextBox18
            // 
            this.startTextBox18.Enabled = false;
            this.startTextBox18.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox18.Location = new System.Drawing.Point(820, 966);
            this.startTextBox18.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox18.Name = "startTextBox18";
            this.startTextBox18.Size = new System.Drawing.Size(242, 37);
            this.startTextBox18.TabIndex = 73;
            this.startTextBox18.Visible = false;
            this.startTextBox18.AcceptsTabChanged += new System.EventHandler(this.startTextBox18_AcceptsTabChanged);
            this.startTextBox18.TextChanged += new System.EventHandler(this.startTextBox18_TextChanged);
            this.startTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox18_KeyPress);
            this.startTextBox18.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox18_MouseDown);
            // 
            // exclamation16
            // 
            this.exclamation16.AutoSize = true;
            this.exclamation16.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation16.ForeColor = System.Drawing.Color.Red;
            this.exclamation16.Location = new System.Drawing.Point(1341, 867);
            this.exclamation16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation16.Name = "exclamation16";
            this.exclamation16.Size = new System.Drawing.Size(34, 44);
            this.exclamation16.TabIndex = 67;
            this.exclamation16.Text = "!";
            this.exclamation16.Visible = false;
            // 
            // endTextBox18
            // 
            this.endTextBox18.Enabled = false;
            this.endTextBox18.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox18.Location = new System.Drawing.Point(1094, 966);
            this.endTextBox18.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox18.Name = "endTextBox18";
            this.endTextBox18.Size = new System.Drawing.Size(242, 37);
            this.endTextBox18.TabIndex = 74;
            this.endTextBox18.Visible = false;
            this.endTextBox18.AcceptsTabChanged += new System.EventHandler(this.endTextBox18_AcceptsTabChanged);
            this.endTextBox18.TextChanged += new System.EventHandler(this.endTextBox18_TextChanged);
            this.endTextBox18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox18_KeyPress);
            this.endTextBox18.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox18_MouseDown);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label18.Location = new System.Drawing.Point(760, 970);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(43, 29);
            this.label18.TabIndex = 72;
            this.label18.Text = "18";
            this.label18.Visible = false;
            // 
            // startTextBox17
            // 
            this.startTextBox17.Enabled = false;
            this.startTextBox17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox17.Location = new System.Drawing.Point(820, 920);
            this.startTextBox17.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox17.Name = "startTextBox17";
            this.startTextBox17.Size = new System.Drawing.Size(242, 37);
            this.startTextBox17.TabIndex = 69;
            this.startTextBox17.Visible = false;
            this.startTextBox17.AcceptsTabChanged += new System.EventHandler(this.startTextBox17_AcceptsTabChanged);
            this.startTextBox17.TextChanged += new System.EventHandler(this.startTextBox17_TextChanged);
            this.startTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox17_KeyPress);
            this.startTextBox17.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox17_MouseDown);
            // 
            // exclamation15
            // 
            this.exclamation15.AutoSize = true;
            this.exclamation15.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation15.ForeColor = System.Drawing.Color.Red;
            this.exclamation15.Location = new System.Drawing.Point(1341, 821);
            this.exclamation15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation15.Name = "exclamation15";
            this.exclamation15.Size = new System.Drawing.Size(34, 44);
            this.exclamation15.TabIndex = 63;
            this.exclamation15.Text = "!";
            this.exclamation15.Visible = false;
            // 
            // endTextBox17
            // 
            this.endTextBox17.Enabled = false;
            this.endTextBox17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox17.Location = new System.Drawing.Point(1094, 920);
            this.endTextBox17.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox17.Name = "endTextBox17";
            this.endTextBox17.Size = new System.Drawing.Size(242, 37);
            this.endTextBox17.TabIndex = 70;
            this.endTextBox17.Visible = false;
            this.endTextBox17.AcceptsTabChanged += new System.EventHandler(this.endTextBox17_AcceptsTabChanged);
            this.endTextBox17.TextChanged += new System.EventHandler(this.endTextBox17_TextChanged);
            this.endTextBox17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox17_KeyPress);
            this.endTextBox17.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox17_MouseDown);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label17.Location = new System.Drawing.Point(760, 924);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(43, 29);
            this.label17.TabIndex = 68;
            this.label17.Text = "17";
            this.label17.Visible = false;
            // 
            // startTextBox16
            // 
            this.startTextBox16.Enabled = false;
            this.startTextBox16.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox16.Location = new System.Drawing.Point(820, 873);
            this.startTextBox16.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox16.Name = "startTextBox16";
            this.startTextBox16.Size = new System.Drawing.Size(242, 37);
            this.startTextBox16.TabIndex = 65;
            this.startTextBox16.Visible = false;
            this.startTextBox16.AcceptsTabChanged += new System.EventHandler(this.startTextBox16_AcceptsTabChanged);
            this.startTextBox16.TextChanged += new System.EventHandler(this.startTextBox16_TextChanged);
            this.startTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox16_KeyPress);
            this.startTextBox16.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox16_MouseDown);
            // 
            // exclamation14
            // 
            this.exclamation14.AutoSize = true;
            this.exclamation14.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation14.ForeColor = System.Drawing.Color.Red;
            this.exclamation14.Location = new System.Drawing.Point(1341, 775);
            this.exclamation14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation14.Name = "exclamation14";
            this.exclamation14.Size = new System.Drawing.Size(34, 44);
            this.exclamation14.TabIndex = 59;
            this.exclamation14.Text = "!";
            this.exclamation14.Visible = false;
            // 
            // endTextBox16
            // 
            this.endTextBox16.Enabled = false;
            this.endTextBox16.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox16.Location = new System.Drawing.Point(1094, 873);
            this.endTextBox16.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox16.Name = "endTextBox16";
            this.endTextBox16.Size = new System.Drawing.Size(242, 37);
            this.endTextBox16.TabIndex = 66;
            this.endTextBox16.Visible = false;
            this.endTextBox16.AcceptsTabChanged += new System.EventHandler(this.endTextBox16_AcceptsTabChanged);
            this.endTextBox16.TextChanged += new System.EventHandler(this.endTextBox16_TextChanged);
            this.endTextBox16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox16_KeyPress);
            this.endTextBox16.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox16_MouseDown);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label16.Location = new System.Drawing.Point(760, 878);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(43, 29);
            this.label16.TabIndex = 64;
            this.label16.Text = "16";
            this.label16.Visible = false;
            // 
            // startTextBox15
            // 
            this.startTextBox15.Enabled = false;
            this.startTextBox15.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox15.Location = new System.Drawing.Point(820, 827);
            this.startTextBox15.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox15.Name = "startTextBox15";
            this.startTextBox15.Size = new System.Drawing.Size(242, 37);
            this.startTextBox15.TabIndex = 61;
            this.startTextBox15.Visible = false;
            this.startTextBox15.AcceptsTabChanged += new System.EventHandler(this.startTextBox15_AcceptsTabChanged);
            this.startTextBox15.TextChanged += new System.EventHandler(this.startTextBox15_TextChanged);
            this.startTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox15_KeyPress);
            this.startTextBox15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox15_MouseDown);
            // 
            // exclamation13
            // 
            this.exclamation13.AutoSize = true;
            this.exclamation13.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation13.ForeColor = System.Drawing.Color.Red;
            this.exclamation13.Location = new System.Drawing.Point(1341, 729);
            this.exclamation13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation13.Name = "exclamation13";
            this.exclamation13.Size = new System.Drawing.Size(34, 44);
            this.exclamation13.TabIndex = 55;
            this.exclamation13.Text = "!";
            this.exclamation13.Visible = false;
            // 
            // endTextBox15
            // 
            this.endTextBox15.Enabled = false;
            this.endTextBox15.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox15.Location = new System.Drawing.Point(1094, 827);
            this.endTextBox15.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox15.Name = "endTextBox15";
            this.endTextBox15.Size = new System.Drawing.Size(242, 37);
            this.endTextBox15.TabIndex = 62;
            this.endTextBox15.Visible = false;
            this.endTextBox15.AcceptsTabChanged += new System.EventHandler(this.endTextBox15_AcceptsTabChanged);
            this.endTextBox15.TextChanged += new System.EventHandler(this.endTextBox15_TextChanged);
            this.endTextBox15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox15_KeyPress);
            this.endTextBox15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox15_MouseDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label15.Location = new System.Drawing.Point(760, 832);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(43, 29);
            this.label15.TabIndex = 60;
            this.label15.Text = "15";
            this.label15.Visible = false;
            // 
            // startTextBox14
            // 
            this.startTextBox14.Enabled = false;
            this.startTextBox14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox14.Location = new System.Drawing.Point(820, 781);
            this.startTextBox14.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox14.Name = "startTextBox14";
            this.startTextBox14.Size = new System.Drawing.Size(242, 37);
            this.startTextBox14.TabIndex = 57;
            this.startTextBox14.Visible = false;
            this.startTextBox14.AcceptsTabChanged += new System.EventHandler(this.startTextBox14_AcceptsTabChanged);
            this.startTextBox14.TextChanged += new System.EventHandler(this.startTextBox14_TextChanged);
            this.startTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox14_KeyPress);
            this.startTextBox14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox14_MouseDown);
            // 
            // endLabel2
            // 
            this.endLabel2.AutoSize = true;
            this.endLabel2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endLabel2.Location = new System.Drawing.Point(1762, 145);
            this.endLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.endLabel2.Name = "endLabel2";
            this.endLabel2.Size = new System.Drawing.Size(58, 29);
            this.endLabel2.TabIndex = 51;
            this.endLabel2.Text = "End";
            // 
            // endTextBox14
            // 
            this.endTextBox14.Enabled = false;
            this.endTextBox14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox14.Location = new System.Drawing.Point(1094, 781);
            this.endTextBox14.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox14.Name = "endTextBox14";
            this.endTextBox14.Size = new System.Drawing.Size(242, 37);
            this.endTextBox14.TabIndex = 58;
            this.endTextBox14.Visible = false;
            this.endTextBox14.AcceptsTabChanged += new System.EventHandler(this.endTextBox14_AcceptsTabChanged);
            this.endTextBox14.TextChanged += new System.EventHandler(this.endTextBox14_TextChanged);
            this.endTextBox14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox14_KeyPress);
            this.endTextBox14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox14_MouseDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label14.Location = new System.Drawing.Point(760, 786);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 29);
            this.label14.TabIndex = 56;
            this.label14.Text = "14";
            this.label14.Visible = false;
            // 
            // startTextBox13
            // 
            this.startTextBox13.Enabled = false;
            this.startTextBox13.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox13.Location = new System.Drawing.Point(820, 735);
            this.startTextBox13.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox13.Name = "startTextBox13";
            this.startTextBox13.Size = new System.Drawing.Size(242, 37);
            this.startTextBox13.TabIndex = 53;
            this.startTextBox13.Visible = false;
            this.startTextBox13.AcceptsTabChanged += new System.EventHandler(this.startTextBox13_AcceptsTabChanged);
            this.startTextBox13.TextChanged += new System.EventHandler(this.startTextBox13_TextChanged);
            this.startTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox13_KeyPress);
            this.startTextBox13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox13_MouseDown);
            // 
            // startLabel2
            // 
            this.startLabel2.AutoSize = true;
            this.startLabel2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startLabel2.Location = new System.Drawing.Point(1491, 145);
            this.startLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.startLabel2.Name = "startLabel2";
            this.startLabel2.Size = new System.Drawing.Size(71, 29);
            this.startLabel2.TabIndex = 50;
            this.startLabel2.Text = "Start";
            // 
            // endTextBox13
            // 
            this.endTextBox13.Enabled = false;
            this.endTextBox13.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox13.Location = new System.Drawing.Point(1094, 735);
            this.endTextBox13.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox13.Name = "endTextBox13";
            this.endTextBox13.Size = new System.Drawing.Size(242, 37);
            this.endTextBox13.TabIndex = 54;
            this.endTextBox13.Visible = false;
            this.endTextBox13.AcceptsTabChanged += new System.EventHandler(this.endTextBox13_AcceptsTabChanged);
            this.endTextBox13.TextChanged += new System.EventHandler(this.endTextBox13_TextChanged);
            this.endTextBox13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endTextBox13_KeyPress);
            this.endTextBox13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endTextBox13_MouseDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label13.Location = new System.Drawing.Point(760, 740);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 29);
            this.label13.TabIndex = 52;
            this.label13.Text = "13";
            this.label13.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(6, 8);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(720, 738);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 101;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // rotateImageButton
            // 
            this.rotateImageButton.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rotateImageButton.Location = new System.Drawing.Point(766, 37);
            this.rotateImageButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rotateImageButton.Name = "rotateImageButton";
            this.rotateImageButton.Size = new System.Drawing.Size(75, 77);
            this.rotateImageButton.TabIndex = 102;
            this.rotateImageButton.Text = "↺";
            this.rotateImageButton.UseVisualStyleBackColor = true;
            this.rotateImageButton.Click += new System.EventHandler(this.rotateImageButton_Click);
            // 
            // imageProcessingProgressBar
            // 
            this.imageProcessingProgressBar.Location = new System.Drawing.Point(880, 77);
            this.imageProcessingProgressBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.imageProcessingProgressBar.Name = "imageProcessingProgressBar";
            this.imageProcessingProgressBar.Size = new System.Drawing.Size(369, 35);
            this.imageProcessingProgressBar.TabIndex = 106;
            this.imageProcessingProgressBar.Visible = false;
            // 
            // imageProcessingProgressLabel
            // 
            this.imageProcessingProgressLabel.AutoSize = true;
            this.imageProcessingProgressLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.imageProcessingProgressLabel.Location = new System.Drawing.Point(876, 38);
            this.imageProcessingProgressLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.imageProcessingProgressLabel.Name = "imageProcessingProgressLabel";
            this.imageProcessingProgressLabel.Size = new System.Drawing.Size(365, 29);
            this.imageProcessingProgressLabel.TabIndex = 107;
            this.imageProcessingProgressLabel.Text = "Progress of image processing";
            this.imageProcessingProgressLabel.Visible = false;
            // 
            // exclamation48
            // 
            this.exclamation48.AutoSize = true;
            this.exclamation48.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation48.ForeColor = System.Drawing.Color.Red;
            this.exclamation48.Location = new System.Drawing.Point(2010, 1238);
            this.exclamation48.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation48.Name = "exclamation48";
            this.exclamation48.Size = new System.Drawing.Size(34, 44);
            this.exclamation48.TabIndex = 203;
            this.exclamation48.Text = "!";
            this.exclamation48.Visible = false;
            // 
            // startTextBox48
            // 
            this.startTextBox48.Enabled = false;
            this.startTextBox48.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox48.Location = new System.Drawing.Point(1489, 1244);
            this.startTextBox48.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox48.Name = "startTextBox48";
            this.startTextBox48.Size = new System.Drawing.Size(242, 37);
            this.startTextBox48.TabIndex = 201;
            this.startTextBox48.Visible = false;
            // 
            // endTextBox48
            // 
            this.endTextBox48.Enabled = false;
            this.endTextBox48.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox48.Location = new System.Drawing.Point(1763, 1244);
            this.endTextBox48.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox48.Name = "endTextBox48";
            this.endTextBox48.Size = new System.Drawing.Size(242, 37);
            this.endTextBox48.TabIndex = 202;
            this.endTextBox48.Visible = false;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label48.Location = new System.Drawing.Point(1429, 1248);
            this.label48.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(43, 29);
            this.label48.TabIndex = 200;
            this.label48.Text = "48";
            this.label48.Visible = false;
            // 
            // exclamation47
            // 
            this.exclamation47.AutoSize = true;
            this.exclamation47.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation47.ForeColor = System.Drawing.Color.Red;
            this.exclamation47.Location = new System.Drawing.Point(2010, 1191);
            this.exclamation47.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation47.Name = "exclamation47";
            this.exclamation47.Size = new System.Drawing.Size(34, 44);
            this.exclamation47.TabIndex = 199;
            this.exclamation47.Text = "!";
            this.exclamation47.Visible = false;
            // 
            // startTextBox47
            // 
            this.startTextBox47.Enabled = false;
            this.startTextBox47.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox47.Location = new System.Drawing.Point(1489, 1198);
            this.startTextBox47.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox47.Name = "startTextBox47";
            this.startTextBox47.Size = new System.Drawing.Size(242, 37);
            this.startTextBox47.TabIndex = 197;
            this.startTextBox47.Visible = false;
            // 
            // endTextBox47
            // 
            this.endTextBox47.Enabled = false;
            this.endTextBox47.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox47.Location = new System.Drawing.Point(1763, 1198);
            this.endTextBox47.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox47.Name = "endTextBox47";
            this.endTextBox47.Size = new System.Drawing.Size(242, 37);
            this.endTextBox47.TabIndex = 198;
            this.endTextBox47.Visible = false;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label47.Location = new System.Drawing.Point(1429, 1202);
            this.label47.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(43, 29);
            this.label47.TabIndex = 196;
            this.label47.Text = "47";
            this.label47.Visible = false;
            // 
            // exclamation46
            // 
            this.exclamation46.AutoSize = true;
            this.exclamation46.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation46.ForeColor = System.Drawing.Color.Red;
            this.exclamation46.Location = new System.Drawing.Point(2010, 1145);
            this.exclamation46.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation46.Name = "exclamation46";
            this.exclamation46.Size = new System.Drawing.Size(34, 44);
            this.exclamation46.TabIndex = 195;
            this.exclamation46.Text = "!";
            this.exclamation46.Visible = false;
            // 
            // startTextBox46
            // 
            this.startTextBox46.Enabled = false;
            this.startTextBox46.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox46.Location = new System.Drawing.Point(1489, 1151);
            this.startTextBox46.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox46.Name = "startTextBox46";
            this.startTextBox46.Size = new System.Drawing.Size(242, 37);
            this.startTextBox46.TabIndex = 193;
            this.startTextBox46.Visible = false;
            // 
            // endTextBox46
            // 
            this.endTextBox46.Enabled = false;
            this.endTextBox46.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox46.Location = new System.Drawing.Point(1763, 1151);
            this.endTextBox46.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox46.Name = "endTextBox46";
            this.endTextBox46.Size = new System.Drawing.Size(242, 37);
            this.endTextBox46.TabIndex = 194;
            this.endTextBox46.Visible = false;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label46.Location = new System.Drawing.Point(1429, 1156);
            this.label46.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(43, 29);
            this.label46.TabIndex = 192;
            this.label46.Text = "46";
            this.label46.Visible = false;
            // 
            // exclamation45
            // 
            this.exclamation45.AutoSize = true;
            this.exclamation45.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation45.ForeColor = System.Drawing.Color.Red;
            this.exclamation45.Location = new System.Drawing.Point(2010, 1099);
            this.exclamation45.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation45.Name = "exclamation45";
            this.exclamation45.Size = new System.Drawing.Size(34, 44);
            this.exclamation45.TabIndex = 191;
            this.exclamation45.Text = "!";
            this.exclamation45.Visible = false;
            // 
            // startTextBox45
            // 
            this.startTextBox45.Enabled = false;
            this.startTextBox45.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox45.Location = new System.Drawing.Point(1489, 1105);
            this.startTextBox45.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox45.Name = "startTextBox45";
            this.startTextBox45.Size = new System.Drawing.Size(242, 37);
            this.startTextBox45.TabIndex = 189;
            this.startTextBox45.Visible = false;
            // 
            // endTextBox45
            // 
            this.endTextBox45.Enabled = false;
            this.endTextBox45.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox45.Location = new System.Drawing.Point(1763, 1105);
            this.endTextBox45.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox45.Name = "endTextBox45";
            this.endTextBox45.Size = new System.Drawing.Size(242, 37);
            this.endTextBox45.TabIndex = 190;
            this.endTextBox45.Visible = false;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label45.Location = new System.Drawing.Point(1429, 1110);
            this.label45.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(43, 29);
            this.label45.TabIndex = 188;
            this.label45.Text = "45";
            this.label45.Visible = false;
            // 
            // exclamation44
            // 
            this.exclamation44.AutoSize = true;
            this.exclamation44.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation44.ForeColor = System.Drawing.Color.Red;
            this.exclamation44.Location = new System.Drawing.Point(2010, 1053);
            this.exclamation44.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation44.Name = "exclamation44";
            this.exclamation44.Size = new System.Drawing.Size(34, 44);
            this.exclamation44.TabIndex = 187;
            this.exclamation44.Text = "!";
            this.exclamation44.Visible = false;
            // 
            // startTextBox44
            // 
            this.startTextBox44.Enabled = false;
            this.startTextBox44.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox44.Location = new System.Drawing.Point(1489, 1059);
            this.startTextBox44.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox44.Name = "startTextBox44";
            this.startTextBox44.Size = new System.Drawing.Size(242, 37);
            this.startTextBox44.TabIndex = 185;
            this.startTextBox44.Visible = false;
            // 
            // endTextBox44
            // 
            this.endTextBox44.Enabled = false;
            this.endTextBox44.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox44.Location = new System.Drawing.Point(1763, 1059);
            this.endTextBox44.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox44.Name = "endTextBox44";
            this.endTextBox44.Size = new System.Drawing.Size(242, 37);
            this.endTextBox44.TabIndex = 186;
            this.endTextBox44.Visible = false;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label44.Location = new System.Drawing.Point(1429, 1064);
            this.label44.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(43, 29);
            this.label44.TabIndex = 184;
            this.label44.Text = "44";
            this.label44.Visible = false;
            // 
            // exclamation43
            // 
            this.exclamation43.AutoSize = true;
            this.exclamation43.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation43.ForeColor = System.Drawing.Color.Red;
            this.exclamation43.Location = new System.Drawing.Point(2010, 1007);
            this.exclamation43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation43.Name = "exclamation43";
            this.exclamation43.Size = new System.Drawing.Size(34, 44);
            this.exclamation43.TabIndex = 183;
            this.exclamation43.Text = "!";
            this.exclamation43.Visible = false;
            // 
            // startTextBox43
            // 
            this.startTextBox43.Enabled = false;
            this.startTextBox43.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox43.Location = new System.Drawing.Point(1489, 1013);
            this.startTextBox43.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox43.Name = "startTextBox43";
            this.startTextBox43.Size = new System.Drawing.Size(242, 37);
            this.startTextBox43.TabIndex = 181;
            this.startTextBox43.Visible = false;
            // 
            // endTextBox43
            // 
            this.endTextBox43.Enabled = false;
            this.endTextBox43.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox43.Location = new System.Drawing.Point(1763, 1013);
            this.endTextBox43.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox43.Name = "endTextBox43";
            this.endTextBox43.Size = new System.Drawing.Size(242, 37);
            this.endTextBox43.TabIndex = 182;
            this.endTextBox43.Visible = false;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label43.Location = new System.Drawing.Point(1429, 1018);
            this.label43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(43, 29);
            this.label43.TabIndex = 180;
            this.label43.Text = "43";
            this.label43.Visible = false;
            // 
            // exclamation42
            // 
            this.exclamation42.AutoSize = true;
            this.exclamation42.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation42.ForeColor = System.Drawing.Color.Red;
            this.exclamation42.Location = new System.Drawing.Point(2010, 961);
            this.exclamation42.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation42.Name = "exclamation42";
            this.exclamation42.Size = new System.Drawing.Size(34, 44);
            this.exclamation42.TabIndex = 179;
            this.exclamation42.Text = "!";
            this.exclamation42.Visible = false;
            // 
            // exclamation41
            // 
            this.exclamation41.AutoSize = true;
            this.exclamation41.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation41.ForeColor = System.Drawing.Color.Red;
            this.exclamation41.Location = new System.Drawing.Point(2010, 914);
            this.exclamation41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation41.Name = "exclamation41";
            this.exclamation41.Size = new System.Drawing.Size(34, 44);
            this.exclamation41.TabIndex = 175;
            this.exclamation41.Text = "!";
            this.exclamation41.Visible = false;
            // 
            // startTextBox42
            // 
            this.startTextBox42.Enabled = false;
            this.startTextBox42.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox42.Location = new System.Drawing.Point(1489, 967);
            this.startTextBox42.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox42.Name = "startTextBox42";
            this.startTextBox42.Size = new System.Drawing.Size(242, 37);
            this.startTextBox42.TabIndex = 177;
            this.startTextBox42.Visible = false;
            // 
            // exclamation40
            // 
            this.exclamation40.AutoSize = true;
            this.exclamation40.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation40.ForeColor = System.Drawing.Color.Red;
            this.exclamation40.Location = new System.Drawing.Point(2010, 868);
            this.exclamation40.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation40.Name = "exclamation40";
            this.exclamation40.Size = new System.Drawing.Size(34, 44);
            this.exclamation40.TabIndex = 171;
            this.exclamation40.Text = "!";
            this.exclamation40.Visible = false;
            // 
            // endTextBox42
            // 
            this.endTextBox42.Enabled = false;
            this.endTextBox42.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox42.Location = new System.Drawing.Point(1763, 967);
            this.endTextBox42.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox42.Name = "endTextBox42";
            this.endTextBox42.Size = new System.Drawing.Size(242, 37);
            this.endTextBox42.TabIndex = 178;
            this.endTextBox42.Visible = false;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label42.Location = new System.Drawing.Point(1429, 971);
            this.label42.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(43, 29);
            this.label42.TabIndex = 176;
            this.label42.Text = "42";
            this.label42.Visible = false;
            // 
            // startTextBox41
            // 
            this.startTextBox41.Enabled = false;
            this.startTextBox41.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox41.Location = new System.Drawing.Point(1489, 921);
            this.startTextBox41.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox41.Name = "startTextBox41";
            this.startTextBox41.Size = new System.Drawing.Size(242, 37);
            this.startTextBox41.TabIndex = 173;
            this.startTextBox41.Visible = false;
            // 
            // exclamation39
            // 
            this.exclamation39.AutoSize = true;
            this.exclamation39.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation39.ForeColor = System.Drawing.Color.Red;
            this.exclamation39.Location = new System.Drawing.Point(2010, 822);
            this.exclamation39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation39.Name = "exclamation39";
            this.exclamation39.Size = new System.Drawing.Size(34, 44);
            this.exclamation39.TabIndex = 167;
            this.exclamation39.Text = "!";
            this.exclamation39.Visible = false;
            // 
            // endTextBox41
            // 
            this.endTextBox41.Enabled = false;
            this.endTextBox41.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox41.Location = new System.Drawing.Point(1763, 921);
            this.endTextBox41.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox41.Name = "endTextBox41";
            this.endTextBox41.Size = new System.Drawing.Size(242, 37);
            this.endTextBox41.TabIndex = 174;
            this.endTextBox41.Visible = false;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label41.Location = new System.Drawing.Point(1429, 925);
            this.label41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(43, 29);
            this.label41.TabIndex = 172;
            this.label41.Text = "41";
            this.label41.Visible = false;
            // 
            // startTextBox40
            // 
            this.startTextBox40.Enabled = false;
            this.startTextBox40.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox40.Location = new System.Drawing.Point(1489, 874);
            this.startTextBox40.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox40.Name = "startTextBox40";
            this.startTextBox40.Size = new System.Drawing.Size(242, 37);
            this.startTextBox40.TabIndex = 169;
            this.startTextBox40.Visible = false;
            // 
            // exclamation38
            // 
            this.exclamation38.AutoSize = true;
            this.exclamation38.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation38.ForeColor = System.Drawing.Color.Red;
            this.exclamation38.Location = new System.Drawing.Point(2010, 776);
            this.exclamation38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation38.Name = "exclamation38";
            this.exclamation38.Size = new System.Drawing.Size(34, 44);
            this.exclamation38.TabIndex = 163;
            this.exclamation38.Text = "!";
            this.exclamation38.Visible = false;
            // 
            // endTextBox40
            // 
            this.endTextBox40.Enabled = false;
            this.endTextBox40.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox40.Location = new System.Drawing.Point(1763, 874);
            this.endTextBox40.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox40.Name = "endTextBox40";
            this.endTextBox40.Size = new System.Drawing.Size(242, 37);
            this.endTextBox40.TabIndex = 170;
            this.endTextBox40.Visible = false;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label40.Location = new System.Drawing.Point(1429, 879);
            this.label40.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(43, 29);
            this.label40.TabIndex = 168;
            this.label40.Text = "40";
            this.label40.Visible = false;
            // 
            // startTextBox39
            // 
            this.startTextBox39.Enabled = false;
            this.startTextBox39.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox39.Location = new System.Drawing.Point(1489, 828);
            this.startTextBox39.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox39.Name = "startTextBox39";
            this.startTextBox39.Size = new System.Drawing.Size(242, 37);
            this.startTextBox39.TabIndex = 165;
            this.startTextBox39.Visible = false;
            // 
            // exclamation37
            // 
            this.exclamation37.AutoSize = true;
            this.exclamation37.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation37.ForeColor = System.Drawing.Color.Red;
            this.exclamation37.Location = new System.Drawing.Point(2010, 730);
            this.exclamation37.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation37.Name = "exclamation37";
            this.exclamation37.Size = new System.Drawing.Size(34, 44);
            this.exclamation37.TabIndex = 159;
            this.exclamation37.Text = "!";
            this.exclamation37.Visible = false;
            // 
            // endTextBox39
            // 
            this.endTextBox39.Enabled = false;
            this.endTextBox39.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox39.Location = new System.Drawing.Point(1763, 828);
            this.endTextBox39.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox39.Name = "endTextBox39";
            this.endTextBox39.Size = new System.Drawing.Size(242, 37);
            this.endTextBox39.TabIndex = 166;
            this.endTextBox39.Visible = false;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label39.Location = new System.Drawing.Point(1429, 833);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(43, 29);
            this.label39.TabIndex = 164;
            this.label39.Text = "39";
            this.label39.Visible = false;
            // 
            // startTextBox38
            // 
            this.startTextBox38.Enabled = false;
            this.startTextBox38.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox38.Location = new System.Drawing.Point(1489, 782);
            this.startTextBox38.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox38.Name = "startTextBox38";
            this.startTextBox38.Size = new System.Drawing.Size(242, 37);
            this.startTextBox38.TabIndex = 161;
            this.startTextBox38.Visible = false;
            // 
            // endTextBox38
            // 
            this.endTextBox38.Enabled = false;
            this.endTextBox38.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox38.Location = new System.Drawing.Point(1763, 782);
            this.endTextBox38.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox38.Name = "endTextBox38";
            this.endTextBox38.Size = new System.Drawing.Size(242, 37);
            this.endTextBox38.TabIndex = 162;
            this.endTextBox38.Visible = false;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label38.Location = new System.Drawing.Point(1429, 787);
            this.label38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(43, 29);
            this.label38.TabIndex = 160;
            this.label38.Text = "38";
            this.label38.Visible = false;
            // 
            // startTextBox37
            // 
            this.startTextBox37.Enabled = false;
            this.startTextBox37.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox37.Location = new System.Drawing.Point(1489, 736);
            this.startTextBox37.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox37.Name = "startTextBox37";
            this.startTextBox37.Size = new System.Drawing.Size(242, 37);
            this.startTextBox37.TabIndex = 157;
            this.startTextBox37.Visible = false;
            // 
            // endTextBox37
            // 
            this.endTextBox37.Enabled = false;
            this.endTextBox37.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox37.Location = new System.Drawing.Point(1763, 736);
            this.endTextBox37.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox37.Name = "endTextBox37";
            this.endTextBox37.Size = new System.Drawing.Size(242, 37);
            this.endTextBox37.TabIndex = 158;
            this.endTextBox37.Visible = false;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label37.Location = new System.Drawing.Point(1429, 741);
            this.label37.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(43, 29);
            this.label37.TabIndex = 156;
            this.label37.Text = "37";
            this.label37.Visible = false;
            // 
            // exclamation36
            // 
            this.exclamation36.AutoSize = true;
            this.exclamation36.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation36.ForeColor = System.Drawing.Color.Red;
            this.exclamation36.Location = new System.Drawing.Point(2011, 683);
            this.exclamation36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation36.Name = "exclamation36";
            this.exclamation36.Size = new System.Drawing.Size(34, 44);
            this.exclamation36.TabIndex = 155;
            this.exclamation36.Text = "!";
            this.exclamation36.Visible = false;
            // 
            // startTextBox36
            // 
            this.startTextBox36.Enabled = false;
            this.startTextBox36.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox36.Location = new System.Drawing.Point(1491, 689);
            this.startTextBox36.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox36.Name = "startTextBox36";
            this.startTextBox36.Size = new System.Drawing.Size(242, 37);
            this.startTextBox36.TabIndex = 153;
            this.startTextBox36.Visible = false;
            // 
            // endTextBox36
            // 
            this.endTextBox36.Enabled = false;
            this.endTextBox36.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox36.Location = new System.Drawing.Point(1764, 689);
            this.endTextBox36.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox36.Name = "endTextBox36";
            this.endTextBox36.Size = new System.Drawing.Size(242, 37);
            this.endTextBox36.TabIndex = 154;
            this.endTextBox36.Visible = false;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label36.Location = new System.Drawing.Point(1431, 693);
            this.label36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(43, 29);
            this.label36.TabIndex = 152;
            this.label36.Text = "36";
            this.label36.Visible = false;
            // 
            // exclamation35
            // 
            this.exclamation35.AutoSize = true;
            this.exclamation35.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation35.ForeColor = System.Drawing.Color.Red;
            this.exclamation35.Location = new System.Drawing.Point(2011, 636);
            this.exclamation35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation35.Name = "exclamation35";
            this.exclamation35.Size = new System.Drawing.Size(34, 44);
            this.exclamation35.TabIndex = 151;
            this.exclamation35.Text = "!";
            this.exclamation35.Visible = false;
            // 
            // startTextBox35
            // 
            this.startTextBox35.Enabled = false;
            this.startTextBox35.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox35.Location = new System.Drawing.Point(1491, 643);
            this.startTextBox35.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox35.Name = "startTextBox35";
            this.startTextBox35.Size = new System.Drawing.Size(242, 37);
            this.startTextBox35.TabIndex = 149;
            this.startTextBox35.Visible = false;
            // 
            // endTextBox35
            // 
            this.endTextBox35.Enabled = false;
            this.endTextBox35.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox35.Location = new System.Drawing.Point(1764, 643);
            this.endTextBox35.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox35.Name = "endTextBox35";
            this.endTextBox35.Size = new System.Drawing.Size(242, 37);
            this.endTextBox35.TabIndex = 150;
            this.endTextBox35.Visible = false;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label35.Location = new System.Drawing.Point(1431, 647);
            this.label35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(43, 29);
            this.label35.TabIndex = 148;
            this.label35.Text = "35";
            this.label35.Visible = false;
            // 
            // exclamation34
            // 
            this.exclamation34.AutoSize = true;
            this.exclamation34.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation34.ForeColor = System.Drawing.Color.Red;
            this.exclamation34.Location = new System.Drawing.Point(2011, 590);
            this.exclamation34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation34.Name = "exclamation34";
            this.exclamation34.Size = new System.Drawing.Size(34, 44);
            this.exclamation34.TabIndex = 147;
            this.exclamation34.Text = "!";
            this.exclamation34.Visible = false;
            // 
            // startTextBox34
            // 
            this.startTextBox34.Enabled = false;
            this.startTextBox34.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox34.Location = new System.Drawing.Point(1491, 596);
            this.startTextBox34.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox34.Name = "startTextBox34";
            this.startTextBox34.Size = new System.Drawing.Size(242, 37);
            this.startTextBox34.TabIndex = 145;
            this.startTextBox34.Visible = false;
            // 
            // endTextBox34
            // 
            this.endTextBox34.Enabled = false;
            this.endTextBox34.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox34.Location = new System.Drawing.Point(1764, 596);
            this.endTextBox34.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox34.Name = "endTextBox34";
            this.endTextBox34.Size = new System.Drawing.Size(242, 37);
            this.endTextBox34.TabIndex = 146;
            this.endTextBox34.Visible = false;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label34.Location = new System.Drawing.Point(1431, 601);
            this.label34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(43, 29);
            this.label34.TabIndex = 144;
            this.label34.Text = "34";
            this.label34.Visible = false;
            // 
            // exclamation33
            // 
            this.exclamation33.AutoSize = true;
            this.exclamation33.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation33.ForeColor = System.Drawing.Color.Red;
            this.exclamation33.Location = new System.Drawing.Point(2011, 544);
            this.exclamation33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation33.Name = "exclamation33";
            this.exclamation33.Size = new System.Drawing.Size(34, 44);
            this.exclamation33.TabIndex = 143;
            this.exclamation33.Text = "!";
            this.exclamation33.Visible = false;
            // 
            // startTextBox33
            // 
            this.startTextBox33.Enabled = false;
            this.startTextBox33.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox33.Location = new System.Drawing.Point(1491, 550);
            this.startTextBox33.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox33.Name = "startTextBox33";
            this.startTextBox33.Size = new System.Drawing.Size(242, 37);
            this.startTextBox33.TabIndex = 141;
            this.startTextBox33.Visible = false;
            // 
            // endTextBox33
            // 
            this.endTextBox33.Enabled = false;
            this.endTextBox33.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox33.Location = new System.Drawing.Point(1764, 550);
            this.endTextBox33.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox33.Name = "endTextBox33";
            this.endTextBox33.Size = new System.Drawing.Size(242, 37);
            this.endTextBox33.TabIndex = 142;
            this.endTextBox33.Visible = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label33.Location = new System.Drawing.Point(1431, 555);
            this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(43, 29);
            this.label33.TabIndex = 140;
            this.label33.Text = "33";
            this.label33.Visible = false;
            // 
            // exclamation32
            // 
            this.exclamation32.AutoSize = true;
            this.exclamation32.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation32.ForeColor = System.Drawing.Color.Red;
            this.exclamation32.Location = new System.Drawing.Point(2011, 498);
            this.exclamation32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation32.Name = "exclamation32";
            this.exclamation32.Size = new System.Drawing.Size(34, 44);
            this.exclamation32.TabIndex = 139;
            this.exclamation32.Text = "!";
            this.exclamation32.Visible = false;
            // 
            // startTextBox32
            // 
            this.startTextBox32.Enabled = false;
            this.startTextBox32.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox32.Location = new System.Drawing.Point(1491, 504);
            this.startTextBox32.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox32.Name = "startTextBox32";
            this.startTextBox32.Size = new System.Drawing.Size(242, 37);
            this.startTextBox32.TabIndex = 137;
            this.startTextBox32.Visible = false;
            // 
            // endTextBox32
            // 
            this.endTextBox32.Enabled = false;
            this.endTextBox32.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox32.Location = new System.Drawing.Point(1764, 504);
            this.endTextBox32.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox32.Name = "endTextBox32";
            this.endTextBox32.Size = new System.Drawing.Size(242, 37);
            this.endTextBox32.TabIndex = 138;
            this.endTextBox32.Visible = false;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label32.Location = new System.Drawing.Point(1431, 509);
            this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(43, 29);
            this.label32.TabIndex = 136;
            this.label32.Text = "32";
            this.label32.Visible = false;
            // 
            // exclamation31
            // 
            this.exclamation31.AutoSize = true;
            this.exclamation31.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation31.ForeColor = System.Drawing.Color.Red;
            this.exclamation31.Location = new System.Drawing.Point(2011, 452);
            this.exclamation31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation31.Name = "exclamation31";
            this.exclamation31.Size = new System.Drawing.Size(34, 44);
            this.exclamation31.TabIndex = 135;
            this.exclamation31.Text = "!";
            this.exclamation31.Visible = false;
            // 
            // startTextBox31
            // 
            this.startTextBox31.Enabled = false;
            this.startTextBox31.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox31.Location = new System.Drawing.Point(1491, 458);
            this.startTextBox31.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox31.Name = "startTextBox31";
            this.startTextBox31.Size = new System.Drawing.Size(242, 37);
            this.startTextBox31.TabIndex = 133;
            this.startTextBox31.Visible = false;
            // 
            // endTextBox31
            // 
            this.endTextBox31.Enabled = false;
            this.endTextBox31.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox31.Location = new System.Drawing.Point(1764, 458);
            this.endTextBox31.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox31.Name = "endTextBox31";
            this.endTextBox31.Size = new System.Drawing.Size(242, 37);
            this.endTextBox31.TabIndex = 134;
            this.endTextBox31.Visible = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label31.Location = new System.Drawing.Point(1431, 463);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(43, 29);
            this.label31.TabIndex = 132;
            this.label31.Text = "31";
            this.label31.Visible = false;
            // 
            // exclamation30
            // 
            this.exclamation30.AutoSize = true;
            this.exclamation30.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation30.ForeColor = System.Drawing.Color.Red;
            this.exclamation30.Location = new System.Drawing.Point(2011, 406);
            this.exclamation30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation30.Name = "exclamation30";
            this.exclamation30.Size = new System.Drawing.Size(34, 44);
            this.exclamation30.TabIndex = 131;
            this.exclamation30.Text = "!";
            this.exclamation30.Visible = false;
            // 
            // exclamation29
            // 
            this.exclamation29.AutoSize = true;
            this.exclamation29.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation29.ForeColor = System.Drawing.Color.Red;
            this.exclamation29.Location = new System.Drawing.Point(2011, 359);
            this.exclamation29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation29.Name = "exclamation29";
            this.exclamation29.Size = new System.Drawing.Size(34, 44);
            this.exclamation29.TabIndex = 127;
            this.exclamation29.Text = "!";
            this.exclamation29.Visible = false;
            // 
            // startTextBox30
            // 
            this.startTextBox30.Enabled = false;
            this.startTextBox30.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox30.Location = new System.Drawing.Point(1491, 412);
            this.startTextBox30.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox30.Name = "startTextBox30";
            this.startTextBox30.Size = new System.Drawing.Size(242, 37);
            this.startTextBox30.TabIndex = 129;
            this.startTextBox30.Visible = false;
            // 
            // exclamation28
            // 
            this.exclamation28.AutoSize = true;
            this.exclamation28.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation28.ForeColor = System.Drawing.Color.Red;
            this.exclamation28.Location = new System.Drawing.Point(2011, 313);
            this.exclamation28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation28.Name = "exclamation28";
            this.exclamation28.Size = new System.Drawing.Size(34, 44);
            this.exclamation28.TabIndex = 123;
            this.exclamation28.Text = "!";
            this.exclamation28.Visible = false;
            // 
            // endTextBox30
            // 
            this.endTextBox30.Enabled = false;
            this.endTextBox30.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox30.Location = new System.Drawing.Point(1764, 412);
            this.endTextBox30.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox30.Name = "endTextBox30";
            this.endTextBox30.Size = new System.Drawing.Size(242, 37);
            this.endTextBox30.TabIndex = 130;
            this.endTextBox30.Visible = false;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label30.Location = new System.Drawing.Point(1431, 416);
            this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(43, 29);
            this.label30.TabIndex = 128;
            this.label30.Text = "30";
            this.label30.Visible = false;
            // 
            // startTextBox29
            // 
            this.startTextBox29.Enabled = false;
            this.startTextBox29.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox29.Location = new System.Drawing.Point(1491, 366);
            this.startTextBox29.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox29.Name = "startTextBox29";
            this.startTextBox29.Size = new System.Drawing.Size(242, 37);
            this.startTextBox29.TabIndex = 125;
            this.startTextBox29.Visible = false;
            // 
            // exclamation27
            // 
            this.exclamation27.AutoSize = true;
            this.exclamation27.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation27.ForeColor = System.Drawing.Color.Red;
            this.exclamation27.Location = new System.Drawing.Point(2011, 267);
            this.exclamation27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation27.Name = "exclamation27";
            this.exclamation27.Size = new System.Drawing.Size(34, 44);
            this.exclamation27.TabIndex = 119;
            this.exclamation27.Text = "!";
            this.exclamation27.Visible = false;
            // 
            // endTextBox29
            // 
            this.endTextBox29.Enabled = false;
            this.endTextBox29.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox29.Location = new System.Drawing.Point(1764, 366);
            this.endTextBox29.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox29.Name = "endTextBox29";
            this.endTextBox29.Size = new System.Drawing.Size(242, 37);
            this.endTextBox29.TabIndex = 126;
            this.endTextBox29.Visible = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label29.Location = new System.Drawing.Point(1431, 370);
            this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(43, 29);
            this.label29.TabIndex = 124;
            this.label29.Text = "29";
            this.label29.Visible = false;
            // 
            // startTextBox28
            // 
            this.startTextBox28.Enabled = false;
            this.startTextBox28.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox28.Location = new System.Drawing.Point(1491, 319);
            this.startTextBox28.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox28.Name = "startTextBox28";
            this.startTextBox28.Size = new System.Drawing.Size(242, 37);
            this.startTextBox28.TabIndex = 121;
            this.startTextBox28.Visible = false;
            // 
            // exclamation26
            // 
            this.exclamation26.AutoSize = true;
            this.exclamation26.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation26.ForeColor = System.Drawing.Color.Red;
            this.exclamation26.Location = new System.Drawing.Point(2011, 221);
            this.exclamation26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation26.Name = "exclamation26";
            this.exclamation26.Size = new System.Drawing.Size(34, 44);
            this.exclamation26.TabIndex = 115;
            this.exclamation26.Text = "!";
            this.exclamation26.Visible = false;
            // 
            // endTextBox28
            // 
            this.endTextBox28.Enabled = false;
            this.endTextBox28.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox28.Location = new System.Drawing.Point(1764, 319);
            this.endTextBox28.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox28.Name = "endTextBox28";
            this.endTextBox28.Size = new System.Drawing.Size(242, 37);
            this.endTextBox28.TabIndex = 122;
            this.endTextBox28.Visible = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label28.Location = new System.Drawing.Point(1431, 324);
            this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(43, 29);
            this.label28.TabIndex = 120;
            this.label28.Text = "28";
            this.label28.Visible = false;
            // 
            // startTextBox27
            // 
            this.startTextBox27.Enabled = false;
            this.startTextBox27.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox27.Location = new System.Drawing.Point(1491, 273);
            this.startTextBox27.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox27.Name = "startTextBox27";
            this.startTextBox27.Size = new System.Drawing.Size(242, 37);
            this.startTextBox27.TabIndex = 117;
            this.startTextBox27.Visible = false;
            // 
            // exclamation25
            // 
            this.exclamation25.AutoSize = true;
            this.exclamation25.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation25.ForeColor = System.Drawing.Color.Red;
            this.exclamation25.Location = new System.Drawing.Point(2011, 175);
            this.exclamation25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.exclamation25.Name = "exclamation25";
            this.exclamation25.Size = new System.Drawing.Size(34, 44);
            this.exclamation25.TabIndex = 111;
            this.exclamation25.Text = "!";
            this.exclamation25.Visible = false;
            // 
            // endTextBox27
            // 
            this.endTextBox27.Enabled = false;
            this.endTextBox27.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox27.Location = new System.Drawing.Point(1764, 273);
            this.endTextBox27.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox27.Name = "endTextBox27";
            this.endTextBox27.Size = new System.Drawing.Size(242, 37);
            this.endTextBox27.TabIndex = 118;
            this.endTextBox27.Visible = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label27.Location = new System.Drawing.Point(1431, 278);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(43, 29);
            this.label27.TabIndex = 116;
            this.label27.Text = "27";
            this.label27.Visible = false;
            // 
            // startTextBox26
            // 
            this.startTextBox26.Enabled = false;
            this.startTextBox26.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox26.Location = new System.Drawing.Point(1491, 227);
            this.startTextBox26.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox26.Name = "startTextBox26";
            this.startTextBox26.Size = new System.Drawing.Size(242, 37);
            this.startTextBox26.TabIndex = 113;
            this.startTextBox26.Visible = false;
            // 
            // endTextBox26
            // 
            this.endTextBox26.Enabled = false;
            this.endTextBox26.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox26.Location = new System.Drawing.Point(1764, 227);
            this.endTextBox26.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox26.Name = "endTextBox26";
            this.endTextBox26.Size = new System.Drawing.Size(242, 37);
            this.endTextBox26.TabIndex = 114;
            this.endTextBox26.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label26.Location = new System.Drawing.Point(1431, 232);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(43, 29);
            this.label26.TabIndex = 112;
            this.label26.Text = "26";
            this.label26.Visible = false;
            // 
            // startTextBox25
            // 
            this.startTextBox25.Enabled = false;
            this.startTextBox25.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox25.Location = new System.Drawing.Point(1491, 181);
            this.startTextBox25.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.startTextBox25.Name = "startTextBox25";
            this.startTextBox25.Size = new System.Drawing.Size(242, 37);
            this.startTextBox25.TabIndex = 109;
            this.startTextBox25.Visible = false;
            // 
            // endTextBox25
            // 
            this.endTextBox25.Enabled = false;
            this.endTextBox25.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox25.Location = new System.Drawing.Point(1764, 181);
            this.endTextBox25.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.endTextBox25.Name = "endTextBox25";
            this.endTextBox25.Size = new System.Drawing.Size(242, 37);
            this.endTextBox25.TabIndex = 110;
            this.endTextBox25.Visible = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label25.Location = new System.Drawing.Point(1431, 186);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(43, 29);
            this.label25.TabIndex = 108;
            this.label25.Text = "25";
            this.label25.Visible = false;
            // 
            // checkBoxEnableStartBox
            // 
            this.checkBoxEnableStartBox.Font = new System.Drawing.Font("Verdana", 12F);
            this.checkBoxEnableStartBox.Location = new System.Drawing.Point(1351, 45);
            this.checkBoxEnableStartBox.Name = "checkBoxEnableStartBox";
            this.checkBoxEnableStartBox.Size = new System.Drawing.Size(409, 67);
            this.checkBoxEnableStartBox.TabIndex = 204;
            this.checkBoxEnableStartBox.Text = "Enable Start Boxes";
            this.checkBoxEnableStartBox.UseVisualStyleBackColor = true;
            this.checkBoxEnableStartBox.CheckStateChanged += new System.EventHandler(this.checkBoxEnableStartBox_CheckStateChanged);
            // 
            // TestStartEndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(2061, 1295);
            this.Controls.Add(this.checkBoxEnableStartBox);
            this.Controls.Add(this.exclamation48);
            this.Controls.Add(this.startTextBox48);
            this.Controls.Add(this.endTextBox48);
            this.Controls.Add(this.label48);
            this.Controls.Add(this.exclamation47);
            this.Controls.Add(this.startTextBox47);
            this.Controls.Add(this.endTextBox47);
            this.Controls.Add(this.label47);
            this.Controls.Add(this.exclamation46);
            this.Controls.Add(this.startTextBox46);
            this.Controls.Add(this.endTextBox46);
            this.Controls.Add(this.label46);
            this.Controls.Add(this.exclamation45);
            this.Controls.Add(this.startTextBox45);
            this.Controls.Add(this.endTextBox45);
            this.Controls.Add(this.label45);
            this.Controls.Add(this.exclamation44);
            this.Controls.Add(this.startTextBox44);
            this.Controls.Add(this.endTextBox44);
            this.Controls.Add(this.label44);
            this.Controls.Add(this.exclamation43);
            this.Controls.Add(this.startTextBox43);
            this.Controls.Add(this.endTextBox43);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.exclamation42);
            this.Controls.Add(this.exclamation41);
            this.Controls.Add(this.startTextBox42);
            this.Controls.Add(this.exclamation40);
            this.Controls.Add(this.endTextBox42);
            this.Controls.Add(this.label42);
            this.Controls.Add(this.startTextBox41);
            this.Controls.Add(this.exclamation39);
            this.Controls.Add(this.endTextBox41);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.startTextBox40);
            this.Controls.Add(this.exclamation38);
            this.Controls.Add(this.endTextBox40);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.startTextBox39);
            this.Controls.Add(this.exclamation37);
            this.Controls.Add(this.endTextBox39);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.startTextBox38);
            this.Controls.Add(this.endTextBox38);
            this.Controls.Add(this.label38);
            this.Controls.Add(this.startTextBox37);
            this.Controls.Add(this.endTextBox37);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.exclamation36);
            this.Controls.Add(this.startTextBox36);
            this.Controls.Add(this.endTextBox36);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.exclamation35);
            this.Controls.Add(this.startTextBox35);
            this.Controls.Add(this.endTextBox35);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.exclamation34);
            this.Controls.Add(this.startTextBox34);
            this.Controls.Add(this.endTextBox34);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.exclamation33);
            this.Controls.Add(this.startTextBox33);
            this.Controls.Add(this.endTextBox33);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.exclamation32);
            this.Controls.Add(this.startTextBox32);
            this.Controls.Add(this.endTextBox32);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.exclamation31);
            this.Controls.Add(this.startTextBox31);
            this.Controls.Add(this.endTextBox31);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.exclamation30);
            this.Controls.Add(this.exclamation29);
            this.Controls.Add(this.startTextBox30);
            this.Controls.Add(this.exclamation28);
            this.Controls.Add(this.endTextBox30);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.startTextBox29);
            this.Controls.Add(this.exclamation27);
            this.Controls.Add(this.endTextBox29);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.startTextBox28);
            this.Controls.Add(this.exclamation26);
            this.Controls.Add(this.endTextBox28);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.startTextBox27);
            this.Controls.Add(this.exclamation25);
            this.Controls.Add(this.endTextBox27);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.startTextBox26);
            this.Controls.Add(this.endTextBox26);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.startTextBox25);
            this.Controls.Add(this.endTextBox25);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.imageProcessingProgressLabel);
            this.Controls.Add(this.imageProcessingProgressBar);
            this.Controls.Add(this.rotateImageButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.exclamation24);
            this.Controls.Add(this.startTextBox24);
            this.Controls.Add(this.endTextBox24);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.exclamation23);
            this.Controls.Add(this.startTextBox23);
            this.Controls.Add(this.endTextBox23);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.exclamation22);
            this.Controls.Add(this.startTextBox22);
            this.Controls.Add(this.endTextBox22);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.exclamation21);
            this.Controls.Add(this.startTextBox21);
            this.Controls.Add(this.endTextBox21);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.exclamation20);
            this.Controls.Add(this.startTextBox20);
            this.Controls.Add(this.endTextBox20);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.exclamation19);
            this.Controls.Add(this.startTextBox19);
            this.Controls.Add(this.endTextBox19);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.exclamation18);
            this.Controls.Add(this.exclamation17);
            this.Controls.Add(this.startTextBox18);
            this.Controls.Add(this.exclamation16);
            this.Controls.Add(this.endTextBox18);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.startTextBox17);
            this.Controls.Add(this.exclamation15);
            this.Controls.Add(this.endTextBox17);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.startTextBox16);
            this.Controls.Add(this.exclamation14);
            this.Controls.Add(this.endTextBox16);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.startTextBox15);
            this.Controls.Add(this.exclamation13);
            this.Controls.Add(this.endTextBox15);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.startTextBox14);
            this.Controls.Add(this.endLabel2);
            this.Controls.Add(this.endTextBox14);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.startTextBox13);
            this.Controls.Add(this.startLabel2);
            this.Controls.Add(this.endTextBox13);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.exclamation12);
            this.Controls.Add(this.startTextBox12);
            this.Controls.Add(this.endTextBox12);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.exclamation11);
            this.Controls.Add(this.startTextBox11);
            this.Controls.Add(this.endTextBox11);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.exclamation10);
            this.Controls.Add(this.startTextBox10);
            this.Controls.Add(this.endTextBox10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.exclamation9);
            this.Controls.Add(this.startTextBox9);
            this.Controls.Add(this.endTextBox9);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.exclamation8);
            this.Controls.Add(this.startTextBox8);
            this.Controls.Add(this.endTextBox8);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.exclamation7);
            this.Controls.Add(this.startTextBox7);
            this.Controls.Add(this.endTextBox7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.exclamation6);
            this.Controls.Add(this.exclamation5);
            this.Controls.Add(this.startTextBox6);
            this.Controls.Add(this.exclamation4);
            this.Controls.Add(this.endTextBox6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.startTextBox5);
            this.Controls.Add(this.exclamation3);
            this.Controls.Add(this.endTextBox5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.startTextBox4);
            this.Controls.Add(this.exclamation2);
            this.Controls.Add(this.endTextBox4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.startTextBox3);
            this.Controls.Add(this.exclamation1);
            this.Controls.Add(this.endTextBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startTextBox2);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.endTextBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.startTextBox1);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.endTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "TestStartEndForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "End States";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestStartEndForm_FormClosed);
            this.Load += new System.EventHandler(this.TestStartEndForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
