using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    partial class TestStartEndForm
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

        #region Windows Form Designer generated code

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
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // exclamation1
            // 
            this.exclamation1.AutoSize = true;
            this.exclamation1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation1.ForeColor = System.Drawing.Color.Red;
            this.exclamation1.Location = new System.Drawing.Point(895, 113);
            this.exclamation1.Name = "exclamation1";
            this.exclamation1.Size = new System.Drawing.Size(23, 29);
            this.exclamation1.TabIndex = 5;
            this.exclamation1.Text = "!";
            this.exclamation1.Visible = false;
            // 
            // startTextBox1
            // 
            this.startTextBox1.Enabled = false;
            this.startTextBox1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox1.Location = new System.Drawing.Point(548, 117);
            this.startTextBox1.Name = "startTextBox1";
            this.startTextBox1.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox1.Location = new System.Drawing.Point(730, 117);
            this.endTextBox1.Name = "endTextBox1";
            this.endTextBox1.Size = new System.Drawing.Size(163, 27);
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
            this.label1.Location = new System.Drawing.Point(508, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "1";
            this.label1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1218, 23);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(123, 63);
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
            this.exclamation3.Location = new System.Drawing.Point(895, 173);
            this.exclamation3.Name = "exclamation3";
            this.exclamation3.Size = new System.Drawing.Size(23, 29);
            this.exclamation3.TabIndex = 13;
            this.exclamation3.Text = "!";
            this.exclamation3.Visible = false;
            // 
            // startTextBox3
            // 
            this.startTextBox3.Enabled = false;
            this.startTextBox3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox3.Location = new System.Drawing.Point(548, 177);
            this.startTextBox3.Name = "startTextBox3";
            this.startTextBox3.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox3.Location = new System.Drawing.Point(730, 177);
            this.endTextBox3.Name = "endTextBox3";
            this.endTextBox3.Size = new System.Drawing.Size(163, 27);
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
            this.label3.Location = new System.Drawing.Point(508, 180);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 18);
            this.label3.TabIndex = 10;
            this.label3.Text = "3";
            this.label3.Visible = false;
            // 
            // exclamation4
            // 
            this.exclamation4.AutoSize = true;
            this.exclamation4.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation4.ForeColor = System.Drawing.Color.Red;
            this.exclamation4.Location = new System.Drawing.Point(895, 203);
            this.exclamation4.Name = "exclamation4";
            this.exclamation4.Size = new System.Drawing.Size(23, 29);
            this.exclamation4.TabIndex = 17;
            this.exclamation4.Text = "!";
            this.exclamation4.Visible = false;
            // 
            // startTextBox4
            // 
            this.startTextBox4.Enabled = false;
            this.startTextBox4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox4.Location = new System.Drawing.Point(548, 207);
            this.startTextBox4.Name = "startTextBox4";
            this.startTextBox4.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox4.Location = new System.Drawing.Point(730, 207);
            this.endTextBox4.Name = "endTextBox4";
            this.endTextBox4.Size = new System.Drawing.Size(163, 27);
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
            this.label4.Location = new System.Drawing.Point(508, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 18);
            this.label4.TabIndex = 14;
            this.label4.Text = "4";
            this.label4.Visible = false;
            // 
            // exclamation5
            // 
            this.exclamation5.AutoSize = true;
            this.exclamation5.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation5.ForeColor = System.Drawing.Color.Red;
            this.exclamation5.Location = new System.Drawing.Point(895, 233);
            this.exclamation5.Name = "exclamation5";
            this.exclamation5.Size = new System.Drawing.Size(23, 29);
            this.exclamation5.TabIndex = 21;
            this.exclamation5.Text = "!";
            this.exclamation5.Visible = false;
            // 
            // startTextBox5
            // 
            this.startTextBox5.Enabled = false;
            this.startTextBox5.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox5.Location = new System.Drawing.Point(548, 237);
            this.startTextBox5.Name = "startTextBox5";
            this.startTextBox5.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox5.Location = new System.Drawing.Point(730, 237);
            this.endTextBox5.Name = "endTextBox5";
            this.endTextBox5.Size = new System.Drawing.Size(163, 27);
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
            this.label5.Location = new System.Drawing.Point(508, 240);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 18);
            this.label5.TabIndex = 18;
            this.label5.Text = "5";
            this.label5.Visible = false;
            // 
            // exclamation6
            // 
            this.exclamation6.AutoSize = true;
            this.exclamation6.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation6.ForeColor = System.Drawing.Color.Red;
            this.exclamation6.Location = new System.Drawing.Point(895, 263);
            this.exclamation6.Name = "exclamation6";
            this.exclamation6.Size = new System.Drawing.Size(23, 29);
            this.exclamation6.TabIndex = 25;
            this.exclamation6.Text = "!";
            this.exclamation6.Visible = false;
            // 
            // startTextBox6
            // 
            this.startTextBox6.Enabled = false;
            this.startTextBox6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox6.Location = new System.Drawing.Point(548, 267);
            this.startTextBox6.Name = "startTextBox6";
            this.startTextBox6.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox6.Location = new System.Drawing.Point(730, 267);
            this.endTextBox6.Name = "endTextBox6";
            this.endTextBox6.Size = new System.Drawing.Size(163, 27);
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
            this.label6.Location = new System.Drawing.Point(508, 270);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 18);
            this.label6.TabIndex = 22;
            this.label6.Text = "6";
            this.label6.Visible = false;
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startLabel.Location = new System.Drawing.Point(547, 94);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(48, 18);
            this.startLabel.TabIndex = 0;
            this.startLabel.Text = "Start";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endLabel.Location = new System.Drawing.Point(728, 94);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(38, 18);
            this.endLabel.TabIndex = 1;
            this.endLabel.Text = "End";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(508, 150);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 18);
            this.label2.TabIndex = 6;
            this.label2.Text = "2";
            this.label2.Visible = false;
            // 
            // endTextBox2
            // 
            this.endTextBox2.Enabled = false;
            this.endTextBox2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox2.Location = new System.Drawing.Point(730, 147);
            this.endTextBox2.Name = "endTextBox2";
            this.endTextBox2.Size = new System.Drawing.Size(163, 27);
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
            this.startTextBox2.Location = new System.Drawing.Point(548, 147);
            this.startTextBox2.Name = "startTextBox2";
            this.startTextBox2.Size = new System.Drawing.Size(163, 27);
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
            this.exclamation2.Location = new System.Drawing.Point(895, 143);
            this.exclamation2.Name = "exclamation2";
            this.exclamation2.Size = new System.Drawing.Size(23, 29);
            this.exclamation2.TabIndex = 9;
            this.exclamation2.Text = "!";
            this.exclamation2.Visible = false;
            // 
            // exclamation7
            // 
            this.exclamation7.AutoSize = true;
            this.exclamation7.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation7.ForeColor = System.Drawing.Color.Red;
            this.exclamation7.Location = new System.Drawing.Point(895, 293);
            this.exclamation7.Name = "exclamation7";
            this.exclamation7.Size = new System.Drawing.Size(23, 29);
            this.exclamation7.TabIndex = 29;
            this.exclamation7.Text = "!";
            this.exclamation7.Visible = false;
            // 
            // startTextBox7
            // 
            this.startTextBox7.Enabled = false;
            this.startTextBox7.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox7.Location = new System.Drawing.Point(548, 297);
            this.startTextBox7.Name = "startTextBox7";
            this.startTextBox7.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox7.Location = new System.Drawing.Point(730, 297);
            this.endTextBox7.Name = "endTextBox7";
            this.endTextBox7.Size = new System.Drawing.Size(163, 27);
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
            this.label7.Location = new System.Drawing.Point(508, 300);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 18);
            this.label7.TabIndex = 26;
            this.label7.Text = "7";
            this.label7.Visible = false;
            // 
            // exclamation8
            // 
            this.exclamation8.AutoSize = true;
            this.exclamation8.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation8.ForeColor = System.Drawing.Color.Red;
            this.exclamation8.Location = new System.Drawing.Point(895, 323);
            this.exclamation8.Name = "exclamation8";
            this.exclamation8.Size = new System.Drawing.Size(23, 29);
            this.exclamation8.TabIndex = 33;
            this.exclamation8.Text = "!";
            this.exclamation8.Visible = false;
            // 
            // startTextBox8
            // 
            this.startTextBox8.Enabled = false;
            this.startTextBox8.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox8.Location = new System.Drawing.Point(548, 327);
            this.startTextBox8.Name = "startTextBox8";
            this.startTextBox8.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox8.Location = new System.Drawing.Point(730, 327);
            this.endTextBox8.Name = "endTextBox8";
            this.endTextBox8.Size = new System.Drawing.Size(163, 27);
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
            this.label8.Location = new System.Drawing.Point(508, 330);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(18, 18);
            this.label8.TabIndex = 30;
            this.label8.Text = "8";
            this.label8.Visible = false;
            // 
            // exclamation9
            // 
            this.exclamation9.AutoSize = true;
            this.exclamation9.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation9.ForeColor = System.Drawing.Color.Red;
            this.exclamation9.Location = new System.Drawing.Point(895, 353);
            this.exclamation9.Name = "exclamation9";
            this.exclamation9.Size = new System.Drawing.Size(23, 29);
            this.exclamation9.TabIndex = 37;
            this.exclamation9.Text = "!";
            this.exclamation9.Visible = false;
            // 
            // startTextBox9
            // 
            this.startTextBox9.Enabled = false;
            this.startTextBox9.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox9.Location = new System.Drawing.Point(548, 357);
            this.startTextBox9.Name = "startTextBox9";
            this.startTextBox9.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox9.Location = new System.Drawing.Point(730, 357);
            this.endTextBox9.Name = "endTextBox9";
            this.endTextBox9.Size = new System.Drawing.Size(163, 27);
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
            this.label9.Location = new System.Drawing.Point(508, 360);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(18, 18);
            this.label9.TabIndex = 34;
            this.label9.Text = "9";
            this.label9.Visible = false;
            // 
            // exclamation10
            // 
            this.exclamation10.AutoSize = true;
            this.exclamation10.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation10.ForeColor = System.Drawing.Color.Red;
            this.exclamation10.Location = new System.Drawing.Point(895, 383);
            this.exclamation10.Name = "exclamation10";
            this.exclamation10.Size = new System.Drawing.Size(23, 29);
            this.exclamation10.TabIndex = 41;
            this.exclamation10.Text = "!";
            this.exclamation10.Visible = false;
            // 
            // startTextBox10
            // 
            this.startTextBox10.Enabled = false;
            this.startTextBox10.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox10.Location = new System.Drawing.Point(548, 387);
            this.startTextBox10.Name = "startTextBox10";
            this.startTextBox10.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox10.Location = new System.Drawing.Point(730, 387);
            this.endTextBox10.Name = "endTextBox10";
            this.endTextBox10.Size = new System.Drawing.Size(163, 27);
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
            this.label10.Location = new System.Drawing.Point(508, 390);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(28, 18);
            this.label10.TabIndex = 38;
            this.label10.Text = "10";
            this.label10.Visible = false;
            // 
            // exclamation11
            // 
            this.exclamation11.AutoSize = true;
            this.exclamation11.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation11.ForeColor = System.Drawing.Color.Red;
            this.exclamation11.Location = new System.Drawing.Point(895, 413);
            this.exclamation11.Name = "exclamation11";
            this.exclamation11.Size = new System.Drawing.Size(23, 29);
            this.exclamation11.TabIndex = 45;
            this.exclamation11.Text = "!";
            this.exclamation11.Visible = false;
            // 
            // startTextBox11
            // 
            this.startTextBox11.Enabled = false;
            this.startTextBox11.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox11.Location = new System.Drawing.Point(548, 417);
            this.startTextBox11.Name = "startTextBox11";
            this.startTextBox11.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox11.Location = new System.Drawing.Point(730, 417);
            this.endTextBox11.Name = "endTextBox11";
            this.endTextBox11.Size = new System.Drawing.Size(163, 27);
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
            this.label11.Location = new System.Drawing.Point(508, 420);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 18);
            this.label11.TabIndex = 42;
            this.label11.Text = "11";
            this.label11.Visible = false;
            // 
            // exclamation12
            // 
            this.exclamation12.AutoSize = true;
            this.exclamation12.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation12.ForeColor = System.Drawing.Color.Red;
            this.exclamation12.Location = new System.Drawing.Point(895, 443);
            this.exclamation12.Name = "exclamation12";
            this.exclamation12.Size = new System.Drawing.Size(23, 29);
            this.exclamation12.TabIndex = 49;
            this.exclamation12.Text = "!";
            this.exclamation12.Visible = false;
            // 
            // startTextBox12
            // 
            this.startTextBox12.Enabled = false;
            this.startTextBox12.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox12.Location = new System.Drawing.Point(548, 447);
            this.startTextBox12.Name = "startTextBox12";
            this.startTextBox12.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox12.Location = new System.Drawing.Point(730, 447);
            this.endTextBox12.Name = "endTextBox12";
            this.endTextBox12.Size = new System.Drawing.Size(163, 27);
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
            this.label12.Location = new System.Drawing.Point(508, 450);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 18);
            this.label12.TabIndex = 46;
            this.label12.Text = "12";
            this.label12.Visible = false;
            // 
            // exclamation24
            // 
            this.exclamation24.AutoSize = true;
            this.exclamation24.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation24.ForeColor = System.Drawing.Color.Red;
            this.exclamation24.Location = new System.Drawing.Point(1342, 443);
            this.exclamation24.Name = "exclamation24";
            this.exclamation24.Size = new System.Drawing.Size(23, 29);
            this.exclamation24.TabIndex = 99;
            this.exclamation24.Text = "!";
            this.exclamation24.Visible = false;
            // 
            // startTextBox24
            // 
            this.startTextBox24.Enabled = false;
            this.startTextBox24.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox24.Location = new System.Drawing.Point(995, 447);
            this.startTextBox24.Name = "startTextBox24";
            this.startTextBox24.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox24.Location = new System.Drawing.Point(1177, 447);
            this.endTextBox24.Name = "endTextBox24";
            this.endTextBox24.Size = new System.Drawing.Size(163, 27);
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
            this.label24.Location = new System.Drawing.Point(955, 450);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(28, 18);
            this.label24.TabIndex = 96;
            this.label24.Text = "24";
            this.label24.Visible = false;
            // 
            // exclamation23
            // 
            this.exclamation23.AutoSize = true;
            this.exclamation23.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation23.ForeColor = System.Drawing.Color.Red;
            this.exclamation23.Location = new System.Drawing.Point(1342, 413);
            this.exclamation23.Name = "exclamation23";
            this.exclamation23.Size = new System.Drawing.Size(23, 29);
            this.exclamation23.TabIndex = 95;
            this.exclamation23.Text = "!";
            this.exclamation23.Visible = false;
            // 
            // startTextBox23
            // 
            this.startTextBox23.Enabled = false;
            this.startTextBox23.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox23.Location = new System.Drawing.Point(995, 417);
            this.startTextBox23.Name = "startTextBox23";
            this.startTextBox23.Size = new System.Drawing.Size(163, 27);
            this.startTextBox23.TabIndex = 93;
            this.startTextBox23.Visible = false;
            this.startTextBox23.AcceptsTabChanged += new System.EventHandler(this.startTextBox23_AcceptsTabChanged);
            this.startTextBox23.TextChanged += new System.EventHandler(this.startTextBox23_TextChanged);
            this.startTextBox23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.startTextBox23_KeyPress);
            this.startTextBox23.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startTextBox23_MouseDown);
            // 
            // endTextBox23
            // 
            this.endTextBox23.Enabled = false;
            this.endTextBox23.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox23.Location = new System.Drawing.Point(1177, 417);
            this.endTextBox23.Name = "endTextBox23";
            this.endTextBox23.Size = new System.Drawing.Size(163, 27);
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
            this.label23.Location = new System.Drawing.Point(955, 420);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(28, 18);
            this.label23.TabIndex = 92;
            this.label23.Text = "23";
            this.label23.Visible = false;
            // 
            // exclamation22
            // 
            this.exclamation22.AutoSize = true;
            this.exclamation22.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation22.ForeColor = System.Drawing.Color.Red;
            this.exclamation22.Location = new System.Drawing.Point(1342, 383);
            this.exclamation22.Name = "exclamation22";
            this.exclamation22.Size = new System.Drawing.Size(23, 29);
            this.exclamation22.TabIndex = 91;
            this.exclamation22.Text = "!";
            this.exclamation22.Visible = false;
            // 
            // startTextBox22
            // 
            this.startTextBox22.Enabled = false;
            this.startTextBox22.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox22.Location = new System.Drawing.Point(995, 387);
            this.startTextBox22.Name = "startTextBox22";
            this.startTextBox22.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox22.Location = new System.Drawing.Point(1177, 387);
            this.endTextBox22.Name = "endTextBox22";
            this.endTextBox22.Size = new System.Drawing.Size(163, 27);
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
            this.label22.Location = new System.Drawing.Point(955, 390);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(28, 18);
            this.label22.TabIndex = 88;
            this.label22.Text = "22";
            this.label22.Visible = false;
            // 
            // exclamation21
            // 
            this.exclamation21.AutoSize = true;
            this.exclamation21.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation21.ForeColor = System.Drawing.Color.Red;
            this.exclamation21.Location = new System.Drawing.Point(1342, 353);
            this.exclamation21.Name = "exclamation21";
            this.exclamation21.Size = new System.Drawing.Size(23, 29);
            this.exclamation21.TabIndex = 87;
            this.exclamation21.Text = "!";
            this.exclamation21.Visible = false;
            // 
            // startTextBox21
            // 
            this.startTextBox21.Enabled = false;
            this.startTextBox21.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox21.Location = new System.Drawing.Point(995, 357);
            this.startTextBox21.Name = "startTextBox21";
            this.startTextBox21.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox21.Location = new System.Drawing.Point(1177, 357);
            this.endTextBox21.Name = "endTextBox21";
            this.endTextBox21.Size = new System.Drawing.Size(163, 27);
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
            this.label21.Location = new System.Drawing.Point(955, 360);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(28, 18);
            this.label21.TabIndex = 84;
            this.label21.Text = "21";
            this.label21.Visible = false;
            // 
            // exclamation20
            // 
            this.exclamation20.AutoSize = true;
            this.exclamation20.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation20.ForeColor = System.Drawing.Color.Red;
            this.exclamation20.Location = new System.Drawing.Point(1342, 323);
            this.exclamation20.Name = "exclamation20";
            this.exclamation20.Size = new System.Drawing.Size(23, 29);
            this.exclamation20.TabIndex = 83;
            this.exclamation20.Text = "!";
            this.exclamation20.Visible = false;
            // 
            // startTextBox20
            // 
            this.startTextBox20.Enabled = false;
            this.startTextBox20.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox20.Location = new System.Drawing.Point(995, 327);
            this.startTextBox20.Name = "startTextBox20";
            this.startTextBox20.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox20.Location = new System.Drawing.Point(1177, 327);
            this.endTextBox20.Name = "endTextBox20";
            this.endTextBox20.Size = new System.Drawing.Size(163, 27);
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
            this.label20.Location = new System.Drawing.Point(955, 330);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(28, 18);
            this.label20.TabIndex = 80;
            this.label20.Text = "20";
            this.label20.Visible = false;
            // 
            // exclamation19
            // 
            this.exclamation19.AutoSize = true;
            this.exclamation19.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation19.ForeColor = System.Drawing.Color.Red;
            this.exclamation19.Location = new System.Drawing.Point(1342, 293);
            this.exclamation19.Name = "exclamation19";
            this.exclamation19.Size = new System.Drawing.Size(23, 29);
            this.exclamation19.TabIndex = 79;
            this.exclamation19.Text = "!";
            this.exclamation19.Visible = false;
            // 
            // startTextBox19
            // 
            this.startTextBox19.Enabled = false;
            this.startTextBox19.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox19.Location = new System.Drawing.Point(995, 297);
            this.startTextBox19.Name = "startTextBox19";
            this.startTextBox19.Size = new System.Drawing.Size(163, 27);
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
            this.endTextBox19.Location = new System.Drawing.Point(1177, 297);
            this.endTextBox19.Name = "endTextBox19";
            this.endTextBox19.Size = new System.Drawing.Size(163, 27);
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
            this.label19.Location = new System.Drawing.Point(955, 300);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(28, 18);
            this.label19.TabIndex = 76;
            this.label19.Text = "19";
            this.label19.Visible = false;
            // 
            // exclamation18
            // 
            this.exclamation18.AutoSize = true;
            this.exclamation18.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation18.ForeColor = System.Drawing.Color.Red;
            this.exclamation18.Location = new System.Drawing.Point(1342, 263);
            this.exclamation18.Name = "exclamation18";
            this.exclamation18.Size = new System.Drawing.Size(23, 29);
            this.exclamation18.TabIndex = 75;
            this.exclamation18.Text = "!";
            this.exclamation18.Visible = false;
            // 
            // exclamation17
            // 
            this.exclamation17.AutoSize = true;
            this.exclamation17.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exclamation17.ForeColor = System.Drawing.Color.Red;
            this.exclamation17.Location = new System.Drawing.Point(1342, 233);
            this.exclamation17.Name = "exclamation17";
            this.exclamation17.Size = new System.Drawing.Size(23, 29);
            this.exclamation17.TabIndex = 71;
            this.exclamation17.Text = "!";
            this.exclamation17.Visible = false;
            // 
            // startTextBox18
            // 
            this.startTextBox18.Enabled = false;
            this.startTextBox18.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox18.Location = new System.Drawing.Point(995, 267);
            this.startTextBox18.Name = "startTextBox18";
            this.startTextBox18.Size = new System.Drawing.Size(163, 27);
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
            this.exclamation16.Location = new System.Drawing.Point(1342, 203);
            this.exclamation16.Name = "exclamation16";
            this.exclamation16.Size = new System.Drawing.Size(23, 29);
            this.exclamation16.TabIndex = 67;
            this.exclamation16.Text = "!";
            this.exclamation16.Visible = false;
            // 
            // endTextBox18
            // 
            this.endTextBox18.Enabled = false;
            this.endTextBox18.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox18.Location = new System.Drawing.Point(1177, 267);
            this.endTextBox18.Name = "endTextBox18";
            this.endTextBox18.Size = new System.Drawing.Size(163, 27);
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
            this.label18.Location = new System.Drawing.Point(955, 270);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(28, 18);
            this.label18.TabIndex = 72;
            this.label18.Text = "18";
            this.label18.Visible = false;
            // 
            // startTextBox17
            // 
            this.startTextBox17.Enabled = false;
            this.startTextBox17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox17.Location = new System.Drawing.Point(995, 237);
            this.startTextBox17.Name = "startTextBox17";
            this.startTextBox17.Size = new System.Drawing.Size(163, 27);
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
            this.exclamation15.Location = new System.Drawing.Point(1342, 173);
            this.exclamation15.Name = "exclamation15";
            this.exclamation15.Size = new System.Drawing.Size(23, 29);
            this.exclamation15.TabIndex = 63;
            this.exclamation15.Text = "!";
            this.exclamation15.Visible = false;
            // 
            // endTextBox17
            // 
            this.endTextBox17.Enabled = false;
            this.endTextBox17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox17.Location = new System.Drawing.Point(1177, 237);
            this.endTextBox17.Name = "endTextBox17";
            this.endTextBox17.Size = new System.Drawing.Size(163, 27);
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
            this.label17.Location = new System.Drawing.Point(955, 240);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(28, 18);
            this.label17.TabIndex = 68;
            this.label17.Text = "17";
            this.label17.Visible = false;
            // 
            // startTextBox16
            // 
            this.startTextBox16.Enabled = false;
            this.startTextBox16.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox16.Location = new System.Drawing.Point(995, 207);
            this.startTextBox16.Name = "startTextBox16";
            this.startTextBox16.Size = new System.Drawing.Size(163, 27);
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
            this.exclamation14.Location = new System.Drawing.Point(1342, 143);
            this.exclamation14.Name = "exclamation14";
            this.exclamation14.Size = new System.Drawing.Size(23, 29);
            this.exclamation14.TabIndex = 59;
            this.exclamation14.Text = "!";
            this.exclamation14.Visible = false;
            // 
            // endTextBox16
            // 
            this.endTextBox16.Enabled = false;
            this.endTextBox16.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox16.Location = new System.Drawing.Point(1177, 207);
            this.endTextBox16.Name = "endTextBox16";
            this.endTextBox16.Size = new System.Drawing.Size(163, 27);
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
            this.label16.Location = new System.Drawing.Point(955, 210);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 18);
            this.label16.TabIndex = 64;
            this.label16.Text = "16";
            this.label16.Visible = false;
            // 
            // startTextBox15
            // 
            this.startTextBox15.Enabled = false;
            this.startTextBox15.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox15.Location = new System.Drawing.Point(995, 177);
            this.startTextBox15.Name = "startTextBox15";
            this.startTextBox15.Size = new System.Drawing.Size(163, 27);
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
            this.exclamation13.Location = new System.Drawing.Point(1342, 113);
            this.exclamation13.Name = "exclamation13";
            this.exclamation13.Size = new System.Drawing.Size(23, 29);
            this.exclamation13.TabIndex = 55;
            this.exclamation13.Text = "!";
            this.exclamation13.Visible = false;
            // 
            // endTextBox15
            // 
            this.endTextBox15.Enabled = false;
            this.endTextBox15.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox15.Location = new System.Drawing.Point(1177, 177);
            this.endTextBox15.Name = "endTextBox15";
            this.endTextBox15.Size = new System.Drawing.Size(163, 27);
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
            this.label15.Location = new System.Drawing.Point(955, 180);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(28, 18);
            this.label15.TabIndex = 60;
            this.label15.Text = "15";
            this.label15.Visible = false;
            // 
            // startTextBox14
            // 
            this.startTextBox14.Enabled = false;
            this.startTextBox14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox14.Location = new System.Drawing.Point(995, 147);
            this.startTextBox14.Name = "startTextBox14";
            this.startTextBox14.Size = new System.Drawing.Size(163, 27);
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
            this.endLabel2.Location = new System.Drawing.Point(1175, 94);
            this.endLabel2.Name = "endLabel2";
            this.endLabel2.Size = new System.Drawing.Size(38, 18);
            this.endLabel2.TabIndex = 51;
            this.endLabel2.Text = "End";
            // 
            // endTextBox14
            // 
            this.endTextBox14.Enabled = false;
            this.endTextBox14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox14.Location = new System.Drawing.Point(1177, 147);
            this.endTextBox14.Name = "endTextBox14";
            this.endTextBox14.Size = new System.Drawing.Size(163, 27);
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
            this.label14.Location = new System.Drawing.Point(955, 150);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(28, 18);
            this.label14.TabIndex = 56;
            this.label14.Text = "14";
            this.label14.Visible = false;
            // 
            // startTextBox13
            // 
            this.startTextBox13.Enabled = false;
            this.startTextBox13.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.startTextBox13.Location = new System.Drawing.Point(995, 117);
            this.startTextBox13.Name = "startTextBox13";
            this.startTextBox13.Size = new System.Drawing.Size(163, 27);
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
            this.startLabel2.Location = new System.Drawing.Point(994, 94);
            this.startLabel2.Name = "startLabel2";
            this.startLabel2.Size = new System.Drawing.Size(48, 18);
            this.startLabel2.TabIndex = 50;
            this.startLabel2.Text = "Start";
            // 
            // endTextBox13
            // 
            this.endTextBox13.Enabled = false;
            this.endTextBox13.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.endTextBox13.Location = new System.Drawing.Point(1177, 117);
            this.endTextBox13.Name = "endTextBox13";
            this.endTextBox13.Size = new System.Drawing.Size(163, 27);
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
            this.label13.Location = new System.Drawing.Point(955, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(28, 18);
            this.label13.TabIndex = 52;
            this.label13.Text = "13";
            this.label13.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 480);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 101;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // rotateImageButton
            // 
            this.rotateImageButton.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rotateImageButton.Location = new System.Drawing.Point(511, 24);
            this.rotateImageButton.Name = "rotateImageButton";
            this.rotateImageButton.Size = new System.Drawing.Size(50, 50);
            this.rotateImageButton.TabIndex = 102;
            this.rotateImageButton.Text = "↺";
            this.rotateImageButton.UseVisualStyleBackColor = true;
            this.rotateImageButton.Click += new System.EventHandler(this.rotateImageButton_Click);
            // 
            // imageProcessingProgressBar
            // 
            this.imageProcessingProgressBar.Location = new System.Drawing.Point(587, 50);
            this.imageProcessingProgressBar.Name = "imageProcessingProgressBar";
            this.imageProcessingProgressBar.Size = new System.Drawing.Size(246, 23);
            this.imageProcessingProgressBar.TabIndex = 106;
            this.imageProcessingProgressBar.Visible = false;
            // 
            // imageProcessingProgressLabel
            // 
            this.imageProcessingProgressLabel.AutoSize = true;
            this.imageProcessingProgressLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.imageProcessingProgressLabel.Location = new System.Drawing.Point(584, 25);
            this.imageProcessingProgressLabel.Name = "imageProcessingProgressLabel";
            this.imageProcessingProgressLabel.Size = new System.Drawing.Size(249, 18);
            this.imageProcessingProgressLabel.TabIndex = 107;
            this.imageProcessingProgressLabel.Text = "Progress of image processing";
            this.imageProcessingProgressLabel.Visible = false;
            // 
            // TestStartEndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1374, 489);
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

        #endregion

        private System.Windows.Forms.TextBox endTextBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox endTextBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox endTextBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox endTextBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox endTextBox6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox startTextBox1;
        private System.Windows.Forms.TextBox startTextBox3;
        private System.Windows.Forms.TextBox startTextBox4;
        private System.Windows.Forms.TextBox startTextBox5;
        private System.Windows.Forms.TextBox startTextBox6;
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.Label endLabel;
        private System.Windows.Forms.Label exclamation1;
        private System.Windows.Forms.Label exclamation3;
        private System.Windows.Forms.Label exclamation4;
        private System.Windows.Forms.Label exclamation5;
        private System.Windows.Forms.Label exclamation6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox endTextBox2;
        private System.Windows.Forms.TextBox startTextBox2;
        private System.Windows.Forms.Label exclamation2;
        private System.Windows.Forms.Label exclamation7;
        private System.Windows.Forms.TextBox startTextBox7;
        private System.Windows.Forms.TextBox endTextBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label exclamation8;
        private System.Windows.Forms.TextBox startTextBox8;
        private System.Windows.Forms.TextBox endTextBox8;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label exclamation9;
        private System.Windows.Forms.TextBox startTextBox9;
        private System.Windows.Forms.TextBox endTextBox9;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label exclamation10;
        private System.Windows.Forms.TextBox startTextBox10;
        private System.Windows.Forms.TextBox endTextBox10;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label exclamation11;
        private System.Windows.Forms.TextBox startTextBox11;
        private System.Windows.Forms.TextBox endTextBox11;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label exclamation12;
        private System.Windows.Forms.TextBox startTextBox12;
        private System.Windows.Forms.TextBox endTextBox12;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label exclamation24;
        private System.Windows.Forms.TextBox startTextBox24;
        private System.Windows.Forms.TextBox endTextBox24;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label exclamation23;
        private System.Windows.Forms.TextBox startTextBox23;
        private System.Windows.Forms.TextBox endTextBox23;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label exclamation22;
        private System.Windows.Forms.TextBox startTextBox22;
        private System.Windows.Forms.TextBox endTextBox22;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label exclamation21;
        private System.Windows.Forms.TextBox startTextBox21;
        private System.Windows.Forms.TextBox endTextBox21;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label exclamation20;
        private System.Windows.Forms.TextBox startTextBox20;
        private System.Windows.Forms.TextBox endTextBox20;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label exclamation19;
        private System.Windows.Forms.TextBox startTextBox19;
        private System.Windows.Forms.TextBox endTextBox19;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label exclamation18;
        private System.Windows.Forms.Label exclamation17;
        private System.Windows.Forms.TextBox startTextBox18;
        private System.Windows.Forms.Label exclamation16;
        private System.Windows.Forms.TextBox endTextBox18;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox startTextBox17;
        private System.Windows.Forms.Label exclamation15;
        private System.Windows.Forms.TextBox endTextBox17;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox startTextBox16;
        private System.Windows.Forms.Label exclamation14;
        private System.Windows.Forms.TextBox endTextBox16;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox startTextBox15;
        private System.Windows.Forms.Label exclamation13;
        private System.Windows.Forms.TextBox endTextBox15;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox startTextBox14;
        private System.Windows.Forms.Label endLabel2;
        private System.Windows.Forms.TextBox endTextBox14;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox startTextBox13;
        private System.Windows.Forms.Label startLabel2;
        private System.Windows.Forms.TextBox endTextBox13;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button rotateImageButton;
        private System.Windows.Forms.ProgressBar imageProcessingProgressBar;
        private System.Windows.Forms.Label imageProcessingProgressLabel;
    }
}
