namespace MELSAVIA.Rig.DataEntry
{
    partial class CycleEndForm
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
            this.endStateLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.metersPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // endStateLabel
            // 
            this.endStateLabel.AutoSize = true;
            this.endStateLabel.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.endStateLabel.ForeColor = System.Drawing.Color.Black;
            this.endStateLabel.Location = new System.Drawing.Point(20, 36);
            this.endStateLabel.Name = "endStateLabel";
            this.endStateLabel.Size = new System.Drawing.Size(100, 23);
            this.endStateLabel.TabIndex = 0;
            this.endStateLabel.Text = "End state";
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(200, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(117, 63);
            this.okButton.TabIndex = 1;
            this.okButton.TabStop = false;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // metersPanel
            // 
            this.metersPanel.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.metersPanel.ForeColor = System.Drawing.Color.Black;
            this.metersPanel.Location = new System.Drawing.Point(12, 86);
            this.metersPanel.Name = "metersPanel";
            this.metersPanel.Size = new System.Drawing.Size(346, 50);
            this.metersPanel.TabIndex = 0;
            // 
            // CycleEndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.metersPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.endStateLabel);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CycleEndForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Water meter data";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CycleEndForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label endStateLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel metersPanel;
    }
}
