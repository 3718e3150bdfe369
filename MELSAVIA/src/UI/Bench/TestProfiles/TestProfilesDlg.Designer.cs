namespace MELSAVIA.UI.Bench.TestProfiles
{
	partial class TestProfilesDlg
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.testProfilesCtrl = new MELSAVIA.UI.Bench.TestProfiles.TestProfilesCtrl();
			this.sharedButtons = new MELSAVIA.UI.Shared.SharedButtons();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.testProfilesCtrl);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.sharedButtons);
			this.splitContainer.Size = new System.Drawing.Size(517, 402);
			this.splitContainer.SplitterDistance = 412;
			this.splitContainer.TabIndex = 0;
			// 
			// testProfilesCtrl
			// 
			this.testProfilesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.testProfilesCtrl.DoubleClickActivation = false;
			this.testProfilesCtrl.FullRowSelect = true;
			this.testProfilesCtrl.GridLines = true;
			this.testProfilesCtrl.Location = new System.Drawing.Point(0, 0);
			this.testProfilesCtrl.Name = "testProfilesCtrl";
			this.testProfilesCtrl.Size = new System.Drawing.Size(412, 402);
			this.testProfilesCtrl.TabIndex = 0;
			this.testProfilesCtrl.UseCompatibleStateImageBehavior = false;
			this.testProfilesCtrl.View = System.Windows.Forms.View.Details;
			this.testProfilesCtrl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.testProfilesCtrl_MouseDoubleClick);
			// 
			// sharedButtons
			// 
			this.sharedButtons.Location = new System.Drawing.Point(1, 0);
			this.sharedButtons.Name = "sharedButtons";
			this.sharedButtons.Size = new System.Drawing.Size(100, 649);
			this.sharedButtons.TabIndex = 0;
			// 
			// TestProfilesDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(517, 402);
			this.Controls.Add(this.splitContainer);
			this.Name = "TestProfilesDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TestProfilesDlg";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestProfilesDlg_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestProfilesDlg_FormClosed);
			this.Load += new System.EventHandler(this.TestProfilesDlg_Load);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer;
		private MELSAVIA.UI.Shared.SharedButtons sharedButtons;
		private TestProfilesCtrl testProfilesCtrl;
	}
}
