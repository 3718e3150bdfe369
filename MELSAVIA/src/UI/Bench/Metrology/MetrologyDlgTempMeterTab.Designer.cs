namespace MELSAVIA.UI.Bench.Metrology
{
    partial class MetrologyDlgTempMeterTab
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.calibCertificateCtrl = new CalibCertificateCtrl();
            this.unitLabel = new System.Windows.Forms.Label();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            this.testGroupBox = new System.Windows.Forms.GroupBox();
            this.correctedTextBox = new System.Windows.Forms.TextBox();
            this.measuredTextBox = new System.Windows.Forms.TextBox();
            this.correctedLabel = new System.Windows.Forms.Label();
            this.measuredLabel = new System.Windows.Forms.Label();
            this.componentLabel = new System.Windows.Forms.Label();
            this.cmpntNameLabel = new System.Windows.Forms.Label();
            this.listViewEx = new Common.Forms.ListViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.testGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.calibCertificateCtrl);
            this.splitContainer1.Panel1.Controls.Add(this.unitLabel);
            this.splitContainer1.Panel1.Controls.Add(this.unitComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.testGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.componentLabel);
            this.splitContainer1.Panel1.Controls.Add(this.cmpntNameLabel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewEx);
            this.splitContainer1.Size = new System.Drawing.Size(650, 300);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 2;
            // 
            // calibCertificateCtrl
            // 
            this.calibCertificateCtrl.Location = new System.Drawing.Point(195, 7);
            this.calibCertificateCtrl.Name = "calibCertificateCtrl";
            this.calibCertificateCtrl.Size = new System.Drawing.Size(240, 100);
            this.calibCertificateCtrl.TabIndex = 9;
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = true;
            this.unitLabel.Location = new System.Drawing.Point(14, 60);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(100, 13);
            this.unitLabel.TabIndex = 8;
            this.unitLabel.Text = "Unit of temperature:";
            // 
            // unitComboBox
            // 
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new System.Drawing.Point(121, 57);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new System.Drawing.Size(62, 21);
            this.unitComboBox.TabIndex = 1;
            // 
            // testGroupBox
            // 
            this.testGroupBox.Controls.Add(this.correctedTextBox);
            this.testGroupBox.Controls.Add(this.measuredTextBox);
            this.testGroupBox.Controls.Add(this.correctedLabel);
            this.testGroupBox.Controls.Add(this.measuredLabel);
            this.testGroupBox.Location = new System.Drawing.Point(441, 7);
            this.testGroupBox.Name = "testGroupBox";
            this.testGroupBox.Size = new System.Drawing.Size(200, 100);
            this.testGroupBox.TabIndex = 4;
            this.testGroupBox.TabStop = false;
            this.testGroupBox.Text = "Test";
            // 
            // correctedTextBox
            // 
            this.correctedTextBox.Location = new System.Drawing.Point(115, 49);
            this.correctedTextBox.Name = "correctedTextBox";
            this.correctedTextBox.ReadOnly = true;
            this.correctedTextBox.Size = new System.Drawing.Size(73, 20);
            this.correctedTextBox.TabIndex = 5;
            // 
            // measuredTextBox
            // 
            this.measuredTextBox.Location = new System.Drawing.Point(115, 24);
            this.measuredTextBox.Name = "measuredTextBox";
            this.measuredTextBox.Size = new System.Drawing.Size(73, 20);
            this.measuredTextBox.TabIndex = 4;
            this.measuredTextBox.TextChanged += new System.EventHandler(this.measuredTextBox_TextChanged);
            // 
            // correctedLabel
            // 
            this.correctedLabel.AutoSize = true;
            this.correctedLabel.Location = new System.Drawing.Point(7, 52);
            this.correctedLabel.Name = "correctedLabel";
            this.correctedLabel.Size = new System.Drawing.Size(53, 13);
            this.correctedLabel.TabIndex = 3;
            this.correctedLabel.Text = "Corrected";
            // 
            // measuredLabel
            // 
            this.measuredLabel.AutoSize = true;
            this.measuredLabel.Location = new System.Drawing.Point(7, 27);
            this.measuredLabel.Name = "measuredLabel";
            this.measuredLabel.Size = new System.Drawing.Size(54, 13);
            this.measuredLabel.TabIndex = 2;
            this.measuredLabel.Text = "Measured";
            // 
            // componentLabel
            // 
            this.componentLabel.AutoSize = true;
            this.componentLabel.Location = new System.Drawing.Point(14, 17);
            this.componentLabel.Name = "componentLabel";
            this.componentLabel.Size = new System.Drawing.Size(64, 13);
            this.componentLabel.TabIndex = 1;
            this.componentLabel.Text = "Component:";
            // 
            // cmpntNameLabel
            // 
            this.cmpntNameLabel.AutoSize = true;
            this.cmpntNameLabel.Location = new System.Drawing.Point(97, 17);
            this.cmpntNameLabel.Name = "cmpntNameLabel";
            this.cmpntNameLabel.Size = new System.Drawing.Size(88, 13);
            this.cmpntNameLabel.TabIndex = 0;
            this.cmpntNameLabel.Text = "componentName";
            // 
            // listViewEx
            // 
            this.listViewEx.AllowColumnReorder = true;
            this.listViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.HideSelection = false;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(650, 184);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            this.listViewEx.SelectedIndexChanged += new System.EventHandler(this.listViewEx_SelectedIndexChanged);
            // 
            // MetrologyDlgTempMeterTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MetrologyDlgTempMeterTab";
            this.Size = new System.Drawing.Size(650, 300);
            this.Load += new System.EventHandler(this.MetrologyDlgTempMeterTab_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.testGroupBox.ResumeLayout(false);
            this.testGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label componentLabel;
        private System.Windows.Forms.Label cmpntNameLabel;
        private Common.Forms.ListViewEx listViewEx;
        private System.Windows.Forms.GroupBox testGroupBox;
        private System.Windows.Forms.TextBox correctedTextBox;
        private System.Windows.Forms.TextBox measuredTextBox;
        private System.Windows.Forms.Label correctedLabel;
        private System.Windows.Forms.Label measuredLabel;
        private System.Windows.Forms.Label unitLabel;
        private System.Windows.Forms.ComboBox unitComboBox;
        private CalibCertificateCtrl calibCertificateCtrl;
    }
}
