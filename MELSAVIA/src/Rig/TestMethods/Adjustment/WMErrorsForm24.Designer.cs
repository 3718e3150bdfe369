namespace MELSAVIA.Rig.TestMethods.Adjustment
{
    partial class WMErrorsForm24
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wmErrorTextBox2 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel2 = new System.Windows.Forms.Label();
            this.wmErrorLabel1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.wmErrorTextBox3 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel3 = new System.Windows.Forms.Label();
            this.wmErrorTextBox4 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel4 = new System.Windows.Forms.Label();
            this.wmErrorTextBox5 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel5 = new System.Windows.Forms.Label();
            this.wmErrorTextBox6 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel6 = new System.Windows.Forms.Label();
            this.wmErrorTextBox1 = new System.Windows.Forms.TextBox();
            this.wmErrorTextBox7 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel7 = new System.Windows.Forms.Label();
            this.wmErrorTextBox8 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel8 = new System.Windows.Forms.Label();
            this.wmErrorTextBox9 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel9 = new System.Windows.Forms.Label();
            this.wmErrorTextBox10 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel10 = new System.Windows.Forms.Label();
            this.wmErrorTextBox12 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel12 = new System.Windows.Forms.Label();
            this.wmErrorTextBox11 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel11 = new System.Windows.Forms.Label();
            this.wmErrorTextBox24 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel24 = new System.Windows.Forms.Label();
            this.wmErrorTextBox23 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel23 = new System.Windows.Forms.Label();
            this.wmErrorTextBox22 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel22 = new System.Windows.Forms.Label();
            this.wmErrorTextBox21 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel21 = new System.Windows.Forms.Label();
            this.wmErrorTextBox20 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel20 = new System.Windows.Forms.Label();
            this.wmErrorTextBox19 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel19 = new System.Windows.Forms.Label();
            this.wmErrorTextBox18 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel18 = new System.Windows.Forms.Label();
            this.wmErrorTextBox17 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel17 = new System.Windows.Forms.Label();
            this.wmErrorTextBox16 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel16 = new System.Windows.Forms.Label();
            this.wmErrorTextBox15 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel15 = new System.Windows.Forms.Label();
            this.wmErrorTextBox14 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel14 = new System.Windows.Forms.Label();
            this.wmErrorTextBox13 = new System.Windows.Forms.TextBox();
            this.wmErrorLabel13 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // wmErrorTextBox2
            // 
            this.wmErrorTextBox2.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox2.Location = new System.Drawing.Point(198, 74);
            this.wmErrorTextBox2.Name = "wmErrorTextBox2";
            this.wmErrorTextBox2.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox2.TabIndex = 1;
            this.wmErrorTextBox2.Visible = false;
            // 
            // wmErrorLabel2
            // 
            this.wmErrorLabel2.AutoSize = true;
            this.wmErrorLabel2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel2.Location = new System.Drawing.Point(33, 85);
            this.wmErrorLabel2.Name = "wmErrorLabel2";
            this.wmErrorLabel2.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel2.TabIndex = 0;
            this.wmErrorLabel2.Text = "Error [%]";
            this.wmErrorLabel2.Visible = false;
            // 
            // wmErrorLabel1
            // 
            this.wmErrorLabel1.AutoSize = true;
            this.wmErrorLabel1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel1.Location = new System.Drawing.Point(33, 39);
            this.wmErrorLabel1.Name = "wmErrorLabel1";
            this.wmErrorLabel1.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel1.TabIndex = 0;
            this.wmErrorLabel1.Text = "Error [%]";
            this.wmErrorLabel1.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(1157, 28);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 63);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // wmErrorTextBox3
            // 
            this.wmErrorTextBox3.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox3.Location = new System.Drawing.Point(198, 120);
            this.wmErrorTextBox3.Name = "wmErrorTextBox3";
            this.wmErrorTextBox3.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox3.TabIndex = 1;
            this.wmErrorTextBox3.Visible = false;
            // 
            // wmErrorLabel3
            // 
            this.wmErrorLabel3.AutoSize = true;
            this.wmErrorLabel3.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel3.Location = new System.Drawing.Point(33, 131);
            this.wmErrorLabel3.Name = "wmErrorLabel3";
            this.wmErrorLabel3.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel3.TabIndex = 0;
            this.wmErrorLabel3.Text = "Error [%]";
            this.wmErrorLabel3.Visible = false;
            // 
            // wmErrorTextBox4
            // 
            this.wmErrorTextBox4.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox4.Location = new System.Drawing.Point(198, 166);
            this.wmErrorTextBox4.Name = "wmErrorTextBox4";
            this.wmErrorTextBox4.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox4.TabIndex = 1;
            this.wmErrorTextBox4.Visible = false;
            // 
            // wmErrorLabel4
            // 
            this.wmErrorLabel4.AutoSize = true;
            this.wmErrorLabel4.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel4.Location = new System.Drawing.Point(33, 177);
            this.wmErrorLabel4.Name = "wmErrorLabel4";
            this.wmErrorLabel4.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel4.TabIndex = 0;
            this.wmErrorLabel4.Text = "Error [%]";
            this.wmErrorLabel4.Visible = false;
            // 
            // wmErrorTextBox5
            // 
            this.wmErrorTextBox5.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox5.Location = new System.Drawing.Point(198, 213);
            this.wmErrorTextBox5.Name = "wmErrorTextBox5";
            this.wmErrorTextBox5.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox5.TabIndex = 1;
            this.wmErrorTextBox5.Visible = false;
            // 
            // wmErrorLabel5
            // 
            this.wmErrorLabel5.AutoSize = true;
            this.wmErrorLabel5.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel5.Location = new System.Drawing.Point(33, 224);
            this.wmErrorLabel5.Name = "wmErrorLabel5";
            this.wmErrorLabel5.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel5.TabIndex = 0;
            this.wmErrorLabel5.Text = "Error [%]";
            this.wmErrorLabel5.Visible = false;
            // 
            // wmErrorTextBox6
            // 
            this.wmErrorTextBox6.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox6.Location = new System.Drawing.Point(198, 259);
            this.wmErrorTextBox6.Name = "wmErrorTextBox6";
            this.wmErrorTextBox6.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox6.TabIndex = 1;
            this.wmErrorTextBox6.Visible = false;
            // 
            // wmErrorLabel6
            // 
            this.wmErrorLabel6.AutoSize = true;
            this.wmErrorLabel6.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel6.Location = new System.Drawing.Point(33, 271);
            this.wmErrorLabel6.Name = "wmErrorLabel6";
            this.wmErrorLabel6.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel6.TabIndex = 0;
            this.wmErrorLabel6.Text = "Error [%]";
            this.wmErrorLabel6.Visible = false;
            // 
            // wmErrorTextBox1
            // 
            this.wmErrorTextBox1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox1.Location = new System.Drawing.Point(198, 28);
            this.wmErrorTextBox1.Name = "wmErrorTextBox1";
            this.wmErrorTextBox1.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox1.TabIndex = 1;
            this.wmErrorTextBox1.Visible = false;
            // 
            // wmErrorTextBox7
            // 
            this.wmErrorTextBox7.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox7.Location = new System.Drawing.Point(198, 305);
            this.wmErrorTextBox7.Name = "wmErrorTextBox7";
            this.wmErrorTextBox7.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox7.TabIndex = 9;
            this.wmErrorTextBox7.Visible = false;
            // 
            // wmErrorLabel7
            // 
            this.wmErrorLabel7.AutoSize = true;
            this.wmErrorLabel7.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel7.Location = new System.Drawing.Point(33, 317);
            this.wmErrorLabel7.Name = "wmErrorLabel7";
            this.wmErrorLabel7.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel7.TabIndex = 8;
            this.wmErrorLabel7.Text = "Error [%]";
            this.wmErrorLabel7.Visible = false;
            // 
            // wmErrorTextBox8
            // 
            this.wmErrorTextBox8.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox8.Location = new System.Drawing.Point(198, 351);
            this.wmErrorTextBox8.Name = "wmErrorTextBox8";
            this.wmErrorTextBox8.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox8.TabIndex = 11;
            this.wmErrorTextBox8.Visible = false;
            // 
            // wmErrorLabel8
            // 
            this.wmErrorLabel8.AutoSize = true;
            this.wmErrorLabel8.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel8.Location = new System.Drawing.Point(33, 363);
            this.wmErrorLabel8.Name = "wmErrorLabel8";
            this.wmErrorLabel8.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel8.TabIndex = 10;
            this.wmErrorLabel8.Text = "Error [%]";
            this.wmErrorLabel8.Visible = false;
            // 
            // wmErrorTextBox9
            // 
            this.wmErrorTextBox9.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox9.Location = new System.Drawing.Point(198, 397);
            this.wmErrorTextBox9.Name = "wmErrorTextBox9";
            this.wmErrorTextBox9.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox9.TabIndex = 13;
            this.wmErrorTextBox9.Visible = false;
            // 
            // wmErrorLabel9
            // 
            this.wmErrorLabel9.AutoSize = true;
            this.wmErrorLabel9.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel9.Location = new System.Drawing.Point(33, 408);
            this.wmErrorLabel9.Name = "wmErrorLabel9";
            this.wmErrorLabel9.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel9.TabIndex = 12;
            this.wmErrorLabel9.Text = "Error [%]";
            this.wmErrorLabel9.Visible = false;
            // 
            // wmErrorTextBox10
            // 
            this.wmErrorTextBox10.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox10.Location = new System.Drawing.Point(198, 443);
            this.wmErrorTextBox10.Name = "wmErrorTextBox10";
            this.wmErrorTextBox10.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox10.TabIndex = 15;
            this.wmErrorTextBox10.Visible = false;
            // 
            // wmErrorLabel10
            // 
            this.wmErrorLabel10.AutoSize = true;
            this.wmErrorLabel10.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel10.Location = new System.Drawing.Point(33, 454);
            this.wmErrorLabel10.Name = "wmErrorLabel10";
            this.wmErrorLabel10.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel10.TabIndex = 14;
            this.wmErrorLabel10.Text = "Error [%]";
            this.wmErrorLabel10.Visible = false;
            // 
            // wmErrorTextBox12
            // 
            this.wmErrorTextBox12.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox12.Location = new System.Drawing.Point(198, 535);
            this.wmErrorTextBox12.Name = "wmErrorTextBox12";
            this.wmErrorTextBox12.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox12.TabIndex = 19;
            this.wmErrorTextBox12.Visible = false;
            // 
            // wmErrorLabel12
            // 
            this.wmErrorLabel12.AutoSize = true;
            this.wmErrorLabel12.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel12.Location = new System.Drawing.Point(33, 546);
            this.wmErrorLabel12.Name = "wmErrorLabel12";
            this.wmErrorLabel12.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel12.TabIndex = 18;
            this.wmErrorLabel12.Text = "Error [%]";
            this.wmErrorLabel12.Visible = false;
            // 
            // wmErrorTextBox11
            // 
            this.wmErrorTextBox11.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox11.Location = new System.Drawing.Point(198, 489);
            this.wmErrorTextBox11.Name = "wmErrorTextBox11";
            this.wmErrorTextBox11.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox11.TabIndex = 17;
            this.wmErrorTextBox11.Visible = false;
            // 
            // wmErrorLabel11
            // 
            this.wmErrorLabel11.AutoSize = true;
            this.wmErrorLabel11.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel11.Location = new System.Drawing.Point(33, 500);
            this.wmErrorLabel11.Name = "wmErrorLabel11";
            this.wmErrorLabel11.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel11.TabIndex = 16;
            this.wmErrorLabel11.Text = "Error [%]";
            this.wmErrorLabel11.Visible = false;
            // 
            // wmErrorTextBox24
            // 
            this.wmErrorTextBox24.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox24.Location = new System.Drawing.Point(754, 535);
            this.wmErrorTextBox24.Name = "wmErrorTextBox24";
            this.wmErrorTextBox24.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox24.TabIndex = 43;
            this.wmErrorTextBox24.Visible = false;
            // 
            // wmErrorLabel24
            // 
            this.wmErrorLabel24.AutoSize = true;
            this.wmErrorLabel24.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel24.Location = new System.Drawing.Point(589, 546);
            this.wmErrorLabel24.Name = "wmErrorLabel24";
            this.wmErrorLabel24.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel24.TabIndex = 42;
            this.wmErrorLabel24.Text = "Error [%]";
            this.wmErrorLabel24.Visible = false;
            // 
            // wmErrorTextBox23
            // 
            this.wmErrorTextBox23.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox23.Location = new System.Drawing.Point(754, 489);
            this.wmErrorTextBox23.Name = "wmErrorTextBox23";
            this.wmErrorTextBox23.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox23.TabIndex = 41;
            this.wmErrorTextBox23.Visible = false;
            // 
            // wmErrorLabel23
            // 
            this.wmErrorLabel23.AutoSize = true;
            this.wmErrorLabel23.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel23.Location = new System.Drawing.Point(589, 500);
            this.wmErrorLabel23.Name = "wmErrorLabel23";
            this.wmErrorLabel23.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel23.TabIndex = 40;
            this.wmErrorLabel23.Text = "Error [%]";
            this.wmErrorLabel23.Visible = false;
            // 
            // wmErrorTextBox22
            // 
            this.wmErrorTextBox22.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox22.Location = new System.Drawing.Point(754, 443);
            this.wmErrorTextBox22.Name = "wmErrorTextBox22";
            this.wmErrorTextBox22.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox22.TabIndex = 39;
            this.wmErrorTextBox22.Visible = false;
            // 
            // wmErrorLabel22
            // 
            this.wmErrorLabel22.AutoSize = true;
            this.wmErrorLabel22.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel22.Location = new System.Drawing.Point(589, 454);
            this.wmErrorLabel22.Name = "wmErrorLabel22";
            this.wmErrorLabel22.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel22.TabIndex = 38;
            this.wmErrorLabel22.Text = "Error [%]";
            this.wmErrorLabel22.Visible = false;
            // 
            // wmErrorTextBox21
            // 
            this.wmErrorTextBox21.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox21.Location = new System.Drawing.Point(754, 397);
            this.wmErrorTextBox21.Name = "wmErrorTextBox21";
            this.wmErrorTextBox21.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox21.TabIndex = 37;
            this.wmErrorTextBox21.Visible = false;
            // 
            // wmErrorLabel21
            // 
            this.wmErrorLabel21.AutoSize = true;
            this.wmErrorLabel21.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel21.Location = new System.Drawing.Point(589, 408);
            this.wmErrorLabel21.Name = "wmErrorLabel21";
            this.wmErrorLabel21.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel21.TabIndex = 36;
            this.wmErrorLabel21.Text = "Error [%]";
            this.wmErrorLabel21.Visible = false;
            // 
            // wmErrorTextBox20
            // 
            this.wmErrorTextBox20.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox20.Location = new System.Drawing.Point(754, 351);
            this.wmErrorTextBox20.Name = "wmErrorTextBox20";
            this.wmErrorTextBox20.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox20.TabIndex = 35;
            this.wmErrorTextBox20.Visible = false;
            // 
            // wmErrorLabel20
            // 
            this.wmErrorLabel20.AutoSize = true;
            this.wmErrorLabel20.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel20.Location = new System.Drawing.Point(589, 363);
            this.wmErrorLabel20.Name = "wmErrorLabel20";
            this.wmErrorLabel20.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel20.TabIndex = 34;
            this.wmErrorLabel20.Text = "Error [%]";
            this.wmErrorLabel20.Visible = false;
            // 
            // wmErrorTextBox19
            // 
            this.wmErrorTextBox19.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox19.Location = new System.Drawing.Point(754, 305);
            this.wmErrorTextBox19.Name = "wmErrorTextBox19";
            this.wmErrorTextBox19.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox19.TabIndex = 33;
            this.wmErrorTextBox19.Visible = false;
            // 
            // wmErrorLabel19
            // 
            this.wmErrorLabel19.AutoSize = true;
            this.wmErrorLabel19.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel19.Location = new System.Drawing.Point(589, 317);
            this.wmErrorLabel19.Name = "wmErrorLabel19";
            this.wmErrorLabel19.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel19.TabIndex = 32;
            this.wmErrorLabel19.Text = "Error [%]";
            this.wmErrorLabel19.Visible = false;
            // 
            // wmErrorTextBox18
            // 
            this.wmErrorTextBox18.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox18.Location = new System.Drawing.Point(754, 259);
            this.wmErrorTextBox18.Name = "wmErrorTextBox18";
            this.wmErrorTextBox18.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox18.TabIndex = 27;
            this.wmErrorTextBox18.Visible = false;
            // 
            // wmErrorLabel18
            // 
            this.wmErrorLabel18.AutoSize = true;
            this.wmErrorLabel18.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel18.Location = new System.Drawing.Point(589, 271);
            this.wmErrorLabel18.Name = "wmErrorLabel18";
            this.wmErrorLabel18.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel18.TabIndex = 23;
            this.wmErrorLabel18.Text = "Error [%]";
            this.wmErrorLabel18.Visible = false;
            // 
            // wmErrorTextBox17
            // 
            this.wmErrorTextBox17.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox17.Location = new System.Drawing.Point(754, 213);
            this.wmErrorTextBox17.Name = "wmErrorTextBox17";
            this.wmErrorTextBox17.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox17.TabIndex = 26;
            this.wmErrorTextBox17.Visible = false;
            // 
            // wmErrorLabel17
            // 
            this.wmErrorLabel17.AutoSize = true;
            this.wmErrorLabel17.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel17.Location = new System.Drawing.Point(589, 224);
            this.wmErrorLabel17.Name = "wmErrorLabel17";
            this.wmErrorLabel17.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel17.TabIndex = 22;
            this.wmErrorLabel17.Text = "Error [%]";
            this.wmErrorLabel17.Visible = false;
            // 
            // wmErrorTextBox16
            // 
            this.wmErrorTextBox16.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox16.Location = new System.Drawing.Point(754, 166);
            this.wmErrorTextBox16.Name = "wmErrorTextBox16";
            this.wmErrorTextBox16.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox16.TabIndex = 30;
            this.wmErrorTextBox16.Visible = false;
            // 
            // wmErrorLabel16
            // 
            this.wmErrorLabel16.AutoSize = true;
            this.wmErrorLabel16.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel16.Location = new System.Drawing.Point(589, 177);
            this.wmErrorLabel16.Name = "wmErrorLabel16";
            this.wmErrorLabel16.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel16.TabIndex = 21;
            this.wmErrorLabel16.Text = "Error [%]";
            this.wmErrorLabel16.Visible = false;
            // 
            // wmErrorTextBox15
            // 
            this.wmErrorTextBox15.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox15.Location = new System.Drawing.Point(754, 120);
            this.wmErrorTextBox15.Name = "wmErrorTextBox15";
            this.wmErrorTextBox15.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox15.TabIndex = 31;
            this.wmErrorTextBox15.Visible = false;
            // 
            // wmErrorLabel15
            // 
            this.wmErrorLabel15.AutoSize = true;
            this.wmErrorLabel15.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel15.Location = new System.Drawing.Point(589, 131);
            this.wmErrorLabel15.Name = "wmErrorLabel15";
            this.wmErrorLabel15.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel15.TabIndex = 20;
            this.wmErrorLabel15.Text = "Error [%]";
            this.wmErrorLabel15.Visible = false;
            // 
            // wmErrorTextBox14
            // 
            this.wmErrorTextBox14.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox14.Location = new System.Drawing.Point(754, 74);
            this.wmErrorTextBox14.Name = "wmErrorTextBox14";
            this.wmErrorTextBox14.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox14.TabIndex = 28;
            this.wmErrorTextBox14.Visible = false;
            // 
            // wmErrorLabel14
            // 
            this.wmErrorLabel14.AutoSize = true;
            this.wmErrorLabel14.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel14.Location = new System.Drawing.Point(589, 85);
            this.wmErrorLabel14.Name = "wmErrorLabel14";
            this.wmErrorLabel14.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel14.TabIndex = 25;
            this.wmErrorLabel14.Text = "Error [%]";
            this.wmErrorLabel14.Visible = false;
            // 
            // wmErrorTextBox13
            // 
            this.wmErrorTextBox13.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorTextBox13.Location = new System.Drawing.Point(754, 28);
            this.wmErrorTextBox13.Name = "wmErrorTextBox13";
            this.wmErrorTextBox13.Size = new System.Drawing.Size(137, 40);
            this.wmErrorTextBox13.TabIndex = 29;
            this.wmErrorTextBox13.Visible = false;
            // 
            // wmErrorLabel13
            // 
            this.wmErrorLabel13.AutoSize = true;
            this.wmErrorLabel13.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wmErrorLabel13.Location = new System.Drawing.Point(589, 39);
            this.wmErrorLabel13.Name = "wmErrorLabel13";
            this.wmErrorLabel13.Size = new System.Drawing.Size(103, 23);
            this.wmErrorLabel13.TabIndex = 24;
            this.wmErrorLabel13.Text = "Error [%]";
            this.wmErrorLabel13.Visible = false;
            // 
            // WMErrorsForm24
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1267, 592);
            this.Controls.Add(this.wmErrorTextBox24);
            this.Controls.Add(this.wmErrorLabel24);
            this.Controls.Add(this.wmErrorTextBox23);
            this.Controls.Add(this.wmErrorLabel23);
            this.Controls.Add(this.wmErrorTextBox22);
            this.Controls.Add(this.wmErrorLabel22);
            this.Controls.Add(this.wmErrorTextBox21);
            this.Controls.Add(this.wmErrorLabel21);
            this.Controls.Add(this.wmErrorTextBox20);
            this.Controls.Add(this.wmErrorLabel20);
            this.Controls.Add(this.wmErrorTextBox19);
            this.Controls.Add(this.wmErrorLabel19);
            this.Controls.Add(this.wmErrorTextBox18);
            this.Controls.Add(this.wmErrorLabel18);
            this.Controls.Add(this.wmErrorTextBox17);
            this.Controls.Add(this.wmErrorLabel17);
            this.Controls.Add(this.wmErrorTextBox16);
            this.Controls.Add(this.wmErrorLabel16);
            this.Controls.Add(this.wmErrorTextBox15);
            this.Controls.Add(this.wmErrorLabel15);
            this.Controls.Add(this.wmErrorTextBox14);
            this.Controls.Add(this.wmErrorLabel14);
            this.Controls.Add(this.wmErrorTextBox13);
            this.Controls.Add(this.wmErrorLabel13);
            this.Controls.Add(this.wmErrorTextBox12);
            this.Controls.Add(this.wmErrorLabel12);
            this.Controls.Add(this.wmErrorTextBox11);
            this.Controls.Add(this.wmErrorLabel11);
            this.Controls.Add(this.wmErrorTextBox10);
            this.Controls.Add(this.wmErrorLabel10);
            this.Controls.Add(this.wmErrorTextBox9);
            this.Controls.Add(this.wmErrorLabel9);
            this.Controls.Add(this.wmErrorTextBox8);
            this.Controls.Add(this.wmErrorLabel8);
            this.Controls.Add(this.wmErrorTextBox7);
            this.Controls.Add(this.wmErrorLabel7);
            this.Controls.Add(this.wmErrorTextBox6);
            this.Controls.Add(this.wmErrorLabel6);
            this.Controls.Add(this.wmErrorTextBox5);
            this.Controls.Add(this.wmErrorLabel5);
            this.Controls.Add(this.wmErrorTextBox4);
            this.Controls.Add(this.wmErrorLabel4);
            this.Controls.Add(this.wmErrorTextBox3);
            this.Controls.Add(this.wmErrorLabel3);
            this.Controls.Add(this.wmErrorTextBox2);
            this.Controls.Add(this.wmErrorLabel2);
            this.Controls.Add(this.wmErrorTextBox1);
            this.Controls.Add(this.wmErrorLabel1);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WMErrorsForm24";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Water Meter States";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WMErrorsForm24_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WMErrorsForm_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox wmErrorTextBox2;
        private System.Windows.Forms.Label wmErrorLabel2;
        private System.Windows.Forms.Label wmErrorLabel1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox wmErrorTextBox3;
        private System.Windows.Forms.Label wmErrorLabel3;
        private System.Windows.Forms.TextBox wmErrorTextBox4;
        private System.Windows.Forms.Label wmErrorLabel4;
        private System.Windows.Forms.TextBox wmErrorTextBox5;
        private System.Windows.Forms.Label wmErrorLabel5;
        private System.Windows.Forms.TextBox wmErrorTextBox6;
        private System.Windows.Forms.Label wmErrorLabel6;
        private System.Windows.Forms.TextBox wmErrorTextBox1;
        private System.Windows.Forms.TextBox wmErrorTextBox7;
        private System.Windows.Forms.Label wmErrorLabel7;
        private System.Windows.Forms.TextBox wmErrorTextBox8;
        private System.Windows.Forms.Label wmErrorLabel8;
        private System.Windows.Forms.TextBox wmErrorTextBox9;
        private System.Windows.Forms.Label wmErrorLabel9;
        private System.Windows.Forms.TextBox wmErrorTextBox10;
        private System.Windows.Forms.Label wmErrorLabel10;
        private System.Windows.Forms.TextBox wmErrorTextBox12;
        private System.Windows.Forms.Label wmErrorLabel12;
        private System.Windows.Forms.TextBox wmErrorTextBox11;
        private System.Windows.Forms.Label wmErrorLabel11;
        private System.Windows.Forms.TextBox wmErrorTextBox24;
        private System.Windows.Forms.Label wmErrorLabel24;
        private System.Windows.Forms.TextBox wmErrorTextBox23;
        private System.Windows.Forms.Label wmErrorLabel23;
        private System.Windows.Forms.TextBox wmErrorTextBox22;
        private System.Windows.Forms.Label wmErrorLabel22;
        private System.Windows.Forms.TextBox wmErrorTextBox21;
        private System.Windows.Forms.Label wmErrorLabel21;
        private System.Windows.Forms.TextBox wmErrorTextBox20;
        private System.Windows.Forms.Label wmErrorLabel20;
        private System.Windows.Forms.TextBox wmErrorTextBox19;
        private System.Windows.Forms.Label wmErrorLabel19;
        private System.Windows.Forms.TextBox wmErrorTextBox18;
        private System.Windows.Forms.Label wmErrorLabel18;
        private System.Windows.Forms.TextBox wmErrorTextBox17;
        private System.Windows.Forms.Label wmErrorLabel17;
        private System.Windows.Forms.TextBox wmErrorTextBox16;
        private System.Windows.Forms.Label wmErrorLabel16;
        private System.Windows.Forms.TextBox wmErrorTextBox15;
        private System.Windows.Forms.Label wmErrorLabel15;
        private System.Windows.Forms.TextBox wmErrorTextBox14;
        private System.Windows.Forms.Label wmErrorLabel14;
        private System.Windows.Forms.TextBox wmErrorTextBox13;
        private System.Windows.Forms.Label wmErrorLabel13;
    }
}
