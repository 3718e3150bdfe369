namespace MELSAVIA.UI.Bench.Metrology {
    partial class MetrologyDlgDensityTab {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.densityCorrTextBox = new System.Windows.Forms.TextBox();
            this.densityCorrLabel = new System.Windows.Forms.Label();
            this.temperatureTextBox = new System.Windows.Forms.TextBox();
            this.temperatureLabel = new System.Windows.Forms.Label();
            this.densityTextBox = new System.Windows.Forms.TextBox();
            this.densityLabel = new System.Windows.Forms.Label();
            this.calibCertificateCtrl = new CalibCertificateCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.calibCertificateCtrl);
            this.splitContainer1.Panel1.Controls.Add(this.densityCorrTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.densityCorrLabel);
            this.splitContainer1.Panel1.Controls.Add(this.temperatureTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.temperatureLabel);
            this.splitContainer1.Panel1.Controls.Add(this.densityTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.densityLabel);
            this.splitContainer1.Size = new System.Drawing.Size(554, 300);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 1;
            // 
            // densityCorrTextBox
            // 
            this.densityCorrTextBox.Enabled = false;
            this.densityCorrTextBox.Location = new System.Drawing.Point(178, 81);
            this.densityCorrTextBox.Name = "densityCorrTextBox";
            this.densityCorrTextBox.Size = new System.Drawing.Size(110, 20);
            this.densityCorrTextBox.TabIndex = 5;
            // 
            // densityCorrLabel
            // 
            this.densityCorrLabel.AutoSize = true;
            this.densityCorrLabel.Location = new System.Drawing.Point(30, 84);
            this.densityCorrLabel.Name = "densityCorrLabel";
            this.densityCorrLabel.Size = new System.Drawing.Size(132, 13);
            this.densityCorrLabel.TabIndex = 4;
            this.densityCorrLabel.Text = "Density correction [kg/m3]";
            // 
            // temperatureTextBox
            // 
            this.temperatureTextBox.Enabled = false;
            this.temperatureTextBox.Location = new System.Drawing.Point(178, 43);
            this.temperatureTextBox.Name = "temperatureTextBox";
            this.temperatureTextBox.Size = new System.Drawing.Size(110, 20);
            this.temperatureTextBox.TabIndex = 3;
            this.temperatureTextBox.TextChanged += new System.EventHandler(this.temperatureTextBox_TextChanged);
            // 
            // temperatureLabel
            // 
            this.temperatureLabel.AutoSize = true;
            this.temperatureLabel.Location = new System.Drawing.Point(30, 46);
            this.temperatureLabel.Name = "temperatureLabel";
            this.temperatureLabel.Size = new System.Drawing.Size(112, 13);
            this.temperatureLabel.TabIndex = 2;
            this.temperatureLabel.Text = "@Temperature [degC]";
            // 
            // densityTextBox
            // 
            this.densityTextBox.Enabled = false;
            this.densityTextBox.Location = new System.Drawing.Point(178, 17);
            this.densityTextBox.Name = "densityTextBox";
            this.densityTextBox.Size = new System.Drawing.Size(110, 20);
            this.densityTextBox.TabIndex = 1;
            this.densityTextBox.TextChanged += new System.EventHandler(this.densityTextBox_TextChanged);
            // 
            // densityLabel
            // 
            this.densityLabel.AutoSize = true;
            this.densityLabel.Location = new System.Drawing.Point(30, 20);
            this.densityLabel.Name = "densityLabel";
            this.densityLabel.Size = new System.Drawing.Size(82, 13);
            this.densityLabel.TabIndex = 0;
            this.densityLabel.Text = "Density [kg/m3]";
            // 
            // calibCertificateCtrl
            // 
            this.calibCertificateCtrl.Location = new System.Drawing.Point(307, 7);
            this.calibCertificateCtrl.Name = "calibCertificateCtrl";
            this.calibCertificateCtrl.Size = new System.Drawing.Size(240, 100);
            this.calibCertificateCtrl.TabIndex = 6;
            // 
            // MetrologyDlgDensityTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MetrologyDlgDensityTab";
            this.Size = new System.Drawing.Size(554, 300);
            this.Load += new System.EventHandler(this.MetrologyDlgDensityTab_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox temperatureTextBox;
        private System.Windows.Forms.Label temperatureLabel;
        private System.Windows.Forms.TextBox densityTextBox;
        private System.Windows.Forms.Label densityLabel;
        private System.Windows.Forms.TextBox densityCorrTextBox;
        private System.Windows.Forms.Label densityCorrLabel;
        private CalibCertificateCtrl calibCertificateCtrl;
    }
}
