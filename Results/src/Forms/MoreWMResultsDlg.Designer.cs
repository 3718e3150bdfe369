namespace Results.Forms
{
    partial class MoreWMResultsDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components                 = null;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage graphsTabPage;
        private System.Windows.Forms.TabPage productionTracingTabPage;
        private System.Windows.Forms.SplitContainer productionTracingSplitContainer;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ListView tracingResultsListView;
        private System.Windows.Forms.TabPage allResultsTabPage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.graphsTabPage = new System.Windows.Forms.TabPage();
            this.productionTracingTabPage = new System.Windows.Forms.TabPage();
            this.productionTracingSplitContainer = new System.Windows.Forms.SplitContainer();
            this.messageLabel = new System.Windows.Forms.Label();
            this.tracingResultsListView = new System.Windows.Forms.ListView();
            this.allResultsTabPage = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.productionTracingTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.productionTracingSplitContainer)).BeginInit();
            this.productionTracingSplitContainer.Panel1.SuspendLayout();
            this.productionTracingSplitContainer.Panel2.SuspendLayout();
            this.productionTracingSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.allResultsTabPage);
            this.tabControl1.Controls.Add(this.graphsTabPage);
            this.tabControl1.Controls.Add(this.productionTracingTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1195, 448);
            this.tabControl1.TabIndex = 0;
            // 
            // graphsTabPage
            // 
            this.graphsTabPage.Location = new System.Drawing.Point(4, 22);
            this.graphsTabPage.Name = "graphsTabPage";
            this.graphsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.graphsTabPage.Size = new System.Drawing.Size(1187, 422);
            this.graphsTabPage.TabIndex = 1;
            this.graphsTabPage.Text = "Graphs";
            this.graphsTabPage.UseVisualStyleBackColor = true;
            // 
            // productionTracingTabPage
            // 
            this.productionTracingTabPage.Controls.Add(this.productionTracingSplitContainer);
            this.productionTracingTabPage.Location = new System.Drawing.Point(4, 22);
            this.productionTracingTabPage.Name = "productionTracingTabPage";
            this.productionTracingTabPage.Size = new System.Drawing.Size(1187, 422);
            this.productionTracingTabPage.TabIndex = 2;
            this.productionTracingTabPage.Text = "Production tracing";
            this.productionTracingTabPage.UseVisualStyleBackColor = true;
            // 
            // productionTracingSplitContainer
            // 
            this.productionTracingSplitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.productionTracingSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productionTracingSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.productionTracingSplitContainer.IsSplitterFixed = true;
            this.productionTracingSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.productionTracingSplitContainer.Name = "productionTracingSplitContainer";
            this.productionTracingSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // productionTracingSplitContainer.Panel1
            // 
            this.productionTracingSplitContainer.Panel1.Controls.Add(this.messageLabel);
            this.productionTracingSplitContainer.Panel1MinSize = 55;
            // 
            // productionTracingSplitContainer.Panel2
            // 
            this.productionTracingSplitContainer.Panel2.Controls.Add(this.tracingResultsListView);
            this.productionTracingSplitContainer.Panel2MinSize = 60;
            this.productionTracingSplitContainer.Size = new System.Drawing.Size(1187, 422);
            this.productionTracingSplitContainer.SplitterDistance = 55;
            this.productionTracingSplitContainer.SplitterWidth = 1;
            this.productionTracingSplitContainer.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.messageLabel.Location = new System.Drawing.Point(12, 9);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(152, 37);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "Message";
            // 
            // tracingResultsListView
            // 
            this.tracingResultsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tracingResultsListView.GridLines = true;
            this.tracingResultsListView.Location = new System.Drawing.Point(0, 0);
            this.tracingResultsListView.Name = "tracingResultsListView";
            this.tracingResultsListView.Size = new System.Drawing.Size(1187, 366);
            this.tracingResultsListView.TabIndex = 0;
            this.tracingResultsListView.UseCompatibleStateImageBehavior = false;
            this.tracingResultsListView.View = System.Windows.Forms.View.Details;
            // 
            // allResultsTabPage
            // 
            this.allResultsTabPage.Location = new System.Drawing.Point(4, 22);
            this.allResultsTabPage.Name = "allResultsTabPage";
            this.allResultsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.allResultsTabPage.Size = new System.Drawing.Size(1187, 422);
            this.allResultsTabPage.TabIndex = 0;
            this.allResultsTabPage.Text = "All results";
            this.allResultsTabPage.UseVisualStyleBackColor = true;
            // 
            // MoreWMResultsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1195, 448);
            this.Controls.Add(this.tabControl1);
            this.Name = "MoreWMResultsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Water meter results";
            this.tabControl1.ResumeLayout(false);
            this.productionTracingTabPage.ResumeLayout(false);
            this.productionTracingSplitContainer.Panel1.ResumeLayout(false);
            this.productionTracingSplitContainer.Panel1.PerformLayout();
            this.productionTracingSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.productionTracingSplitContainer)).EndInit();
            this.productionTracingSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
