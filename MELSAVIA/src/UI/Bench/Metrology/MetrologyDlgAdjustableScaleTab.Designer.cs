namespace MELSAVIA.UI.Bench.Metrology
{
    partial class MetrologyDlgAdjustableScaleTab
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
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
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
            this.splitContainer1.Size = new System.Drawing.Size(975, 462);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 2;
            // 
            // calibCertificateCtrl
            // 
            this.calibCertificateCtrl.Location = new System.Drawing.Point(294, 14);
            this.calibCertificateCtrl.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.calibCertificateCtrl.Name = "calibCertificateCtrl";
            this.calibCertificateCtrl.Size = new System.Drawing.Size(360, 154);
            this.calibCertificateCtrl.TabIndex = 11;
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = true;
            this.unitLabel.Location = new System.Drawing.Point(21, 86);
            this.unitLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(101, 20);
            this.unitLabel.TabIndex = 10;
            this.unitLabel.Text = "Unit of scale:";
            // 
            // unitComboBox
            // 
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new System.Drawing.Point(184, 82);
            this.unitComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new System.Drawing.Size(91, 28);
            this.unitComboBox.TabIndex = 9;
            this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
            // 
            // testGroupBox
            // 
            this.testGroupBox.Controls.Add(this.correctedTextBox);
            this.testGroupBox.Controls.Add(this.measuredTextBox);
            this.testGroupBox.Controls.Add(this.correctedLabel);
            this.testGroupBox.Controls.Add(this.measuredLabel);
            this.testGroupBox.Location = new System.Drawing.Point(663, 14);
            this.testGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.testGroupBox.Name = "testGroupBox";
            this.testGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.testGroupBox.Size = new System.Drawing.Size(300, 154);
            this.testGroupBox.TabIndex = 4;
            this.testGroupBox.TabStop = false;
            this.testGroupBox.Text = "Test";
            // 
            // correctedTextBox
            // 
            this.correctedTextBox.Location = new System.Drawing.Point(172, 75);
            this.correctedTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.correctedTextBox.Name = "correctedTextBox";
            this.correctedTextBox.ReadOnly = true;
            this.correctedTextBox.Size = new System.Drawing.Size(108, 26);
            this.correctedTextBox.TabIndex = 5;
            // 
            // measuredTextBox
            // 
            this.measuredTextBox.Location = new System.Drawing.Point(172, 37);
            this.measuredTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.measuredTextBox.Name = "measuredTextBox";
            this.measuredTextBox.Size = new System.Drawing.Size(108, 26);
            this.measuredTextBox.TabIndex = 4;
            this.measuredTextBox.TextChanged += new System.EventHandler(this.measuredTextBox_TextChanged);
            // 
            // correctedLabel
            // 
            this.correctedLabel.AutoSize = true;
            this.correctedLabel.Location = new System.Drawing.Point(10, 80);
            this.correctedLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.correctedLabel.Name = "correctedLabel";
            this.correctedLabel.Size = new System.Drawing.Size(79, 20);
            this.correctedLabel.TabIndex = 3;
            this.correctedLabel.Text = "Corrected";
            // 
            // measuredLabel
            // 
            this.measuredLabel.AutoSize = true;
            this.measuredLabel.Location = new System.Drawing.Point(10, 42);
            this.measuredLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.measuredLabel.Name = "measuredLabel";
            this.measuredLabel.Size = new System.Drawing.Size(80, 20);
            this.measuredLabel.TabIndex = 2;
            this.measuredLabel.Text = "Measured";
            // 
            // componentLabel
            // 
            this.componentLabel.AutoSize = true;
            this.componentLabel.Location = new System.Drawing.Point(21, 26);
            this.componentLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.componentLabel.Name = "componentLabel";
            this.componentLabel.Size = new System.Drawing.Size(96, 20);
            this.componentLabel.TabIndex = 1;
            this.componentLabel.Text = "Component:";
            // 
            // cmpntNameLabel
            // 
            this.cmpntNameLabel.AutoSize = true;
            this.cmpntNameLabel.Location = new System.Drawing.Point(146, 26);
            this.cmpntNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cmpntNameLabel.Name = "cmpntNameLabel";
            this.cmpntNameLabel.Size = new System.Drawing.Size(131, 20);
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
            this.listViewEx.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(975, 344);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            this.listViewEx.SelectedIndexChanged += new System.EventHandler(this.listViewEx_SelectedIndexChanged);
            // 
            // MetrologyDlgAdjustableScaleTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MetrologyDlgAdjustableScaleTab";
            this.Size = new System.Drawing.Size(975, 462);
            this.Load += new System.EventHandler(this.MetrologyDlgAdjustableScaleTab_Load);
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
