namespace MELSAVIA.Rig.DataEntry.S620
{
    partial class FormForMechanicalMeters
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
            this.orderGroupBox = new System.Windows.Forms.GroupBox();
            this.orderComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.bodyNrLabel = new System.Windows.Forms.Label();
            this.metersPanel = new System.Windows.Forms.Panel();
            this.orderGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // orderGroupBox
            // 
            this.orderGroupBox.Controls.Add(this.orderComboBox);
            this.orderGroupBox.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.orderGroupBox.ForeColor = System.Drawing.Color.Black;
            this.orderGroupBox.Location = new System.Drawing.Point(12, 12);
            this.orderGroupBox.Name = "orderGroupBox";
            this.orderGroupBox.Size = new System.Drawing.Size(360, 70);
            this.orderGroupBox.TabIndex = 0;
            this.orderGroupBox.TabStop = false;
            this.orderGroupBox.Text = "Purchase order";
            this.orderGroupBox.Visible = false;
            // 
            // orderComboBox
            // 
            this.orderComboBox.FormattingEnabled = true;
            this.orderComboBox.Location = new System.Drawing.Point(14, 28);
            this.orderComboBox.Name = "orderComboBox";
            this.orderComboBox.Size = new System.Drawing.Size(330, 31);
            this.orderComboBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(390, 18);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(117, 63);
            this.okButton.TabIndex = 1;
            this.okButton.TabStop = false;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // clearButton
            // 
            this.clearButton.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.clearButton.ForeColor = System.Drawing.Color.Black;
            this.clearButton.Location = new System.Drawing.Point(515, 18);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(117, 63);
            this.clearButton.TabIndex = 2;
            this.clearButton.TabStop = false;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // bodyNrLabel
            // 
            this.bodyNrLabel.AutoSize = true;
            this.bodyNrLabel.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.bodyNrLabel.ForeColor = System.Drawing.Color.Black;
            this.bodyNrLabel.Location = new System.Drawing.Point(198, 98);
            this.bodyNrLabel.Name = "bodyNrLabel";
            this.bodyNrLabel.Size = new System.Drawing.Size(140, 23);
            this.bodyNrLabel.TabIndex = 3;
            this.bodyNrLabel.Text = "Body number";
            // 
            // metersPanel
            // 
            this.metersPanel.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.metersPanel.ForeColor = System.Drawing.Color.Black;
            this.metersPanel.Location = new System.Drawing.Point(12, 126);
            this.metersPanel.Name = "metersPanel";
            this.metersPanel.Size = new System.Drawing.Size(396, 50);
            this.metersPanel.TabIndex = 4;
            // 
            // FormForMechanicalMeters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(650, 200);
            this.Controls.Add(this.metersPanel);
            this.Controls.Add(this.bodyNrLabel);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.orderGroupBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "FormForMechanicalMeters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Water meter data";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormForMechanicalMeters_Load);
            this.orderGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.GroupBox orderGroupBox;
        protected System.Windows.Forms.ComboBox orderComboBox;
        protected System.Windows.Forms.Button okButton;
        protected System.Windows.Forms.Button clearButton;
        protected System.Windows.Forms.Label bodyNrLabel;
        protected System.Windows.Forms.Panel metersPanel;
    }
}
