namespace MELSAVIA.UI.Procedures.TestWizard
{
    partial class Roi2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer horizSplitContainer;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.TextBox r2TextBox;
        private System.Windows.Forms.TextBox r1TextBox;
        private System.Windows.Forms.Label r2Label;
        private System.Windows.Forms.Label r1Label;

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
            this.horizSplitContainer = new System.Windows.Forms.SplitContainer();
            this.r2TextBox = new System.Windows.Forms.TextBox();
            this.r1TextBox = new System.Windows.Forms.TextBox();
            this.r2Label = new System.Windows.Forms.Label();
            this.r1Label = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.horizSplitContainer)).BeginInit();
            this.horizSplitContainer.Panel1.SuspendLayout();
            this.horizSplitContainer.Panel2.SuspendLayout();
            this.horizSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // horizSplitContainer
            // 
            this.horizSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.horizSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.horizSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.horizSplitContainer.Name = "horizSplitContainer";
            this.horizSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // horizSplitContainer.Panel1
            // 
            this.horizSplitContainer.Panel1.Controls.Add(this.r2TextBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.r1TextBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.r2Label);
            this.horizSplitContainer.Panel1.Controls.Add(this.r1Label);
            // 
            // horizSplitContainer.Panel2
            // 
            this.horizSplitContainer.Panel2.Controls.Add(this.cancelButton);
            this.horizSplitContainer.Panel2.Controls.Add(this.nextButton);
            this.horizSplitContainer.Panel2.Controls.Add(this.backButton);
            this.horizSplitContainer.Size = new System.Drawing.Size(284, 262);
            this.horizSplitContainer.SplitterDistance = 182;
            this.horizSplitContainer.TabIndex = 1;
            // 
            // r2TextBox
            // 
            this.r2TextBox.Location = new System.Drawing.Point(137, 93);
            this.r2TextBox.Name = "r2TextBox";
            this.r2TextBox.Size = new System.Drawing.Size(59, 20);
            this.r2TextBox.TabIndex = 5;
            this.r2TextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // r1TextBox
            // 
            this.r1TextBox.Location = new System.Drawing.Point(137, 63);
            this.r1TextBox.Name = "r1TextBox";
            this.r1TextBox.Size = new System.Drawing.Size(59, 20);
            this.r1TextBox.TabIndex = 4;
            this.r1TextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // r2Label
            // 
            this.r2Label.AutoSize = true;
            this.r2Label.Location = new System.Drawing.Point(83, 96);
            this.r2Label.Name = "r2Label";
            this.r2Label.Size = new System.Drawing.Size(21, 13);
            this.r2Label.TabIndex = 2;
            this.r2Label.Text = "R2";
            // 
            // r1Label
            // 
            this.r1Label.AutoSize = true;
            this.r1Label.Location = new System.Drawing.Point(83, 66);
            this.r1Label.Name = "r1Label";
            this.r1Label.Size = new System.Drawing.Size(21, 13);
            this.r1Label.TabIndex = 1;
            this.r1Label.Text = "R1";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(186, 17);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 42);
            this.cancelButton.TabIndex = 27;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(105, 17);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 42);
            this.nextButton.TabIndex = 26;
            this.nextButton.Text = "&Next >";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // backButton
            // 
            this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.backButton.Location = new System.Drawing.Point(24, 17);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(75, 42);
            this.backButton.TabIndex = 25;
            this.backButton.Text = "< &Back";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // Roi2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.horizSplitContainer);
            this.Name = "Roi2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pointer/arrow size";
            this.Load += new System.EventHandler(this.Roi2_Load);
            this.horizSplitContainer.Panel1.ResumeLayout(false);
            this.horizSplitContainer.Panel1.PerformLayout();
            this.horizSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.horizSplitContainer)).EndInit();
            this.horizSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
