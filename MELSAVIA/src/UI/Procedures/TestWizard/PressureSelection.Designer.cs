namespace MELSAVIA.UI.Procedures.TestWizard
{
    partial class PressureSelection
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
            this.horizSplitContainer = new System.Windows.Forms.SplitContainer();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            this.durationTextBox = new System.Windows.Forms.TextBox();
            this.durationLabel = new System.Windows.Forms.Label();
            this.pressureHiTextBox = new System.Windows.Forms.TextBox();
            this.pressureLoTextBox = new System.Windows.Forms.TextBox();
            this.pressureHiLabel = new System.Windows.Forms.Label();
            this.pressureLoLabel = new System.Windows.Forms.Label();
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
            this.horizSplitContainer.Panel1.Controls.Add(this.unitComboBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.durationTextBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.durationLabel);
            this.horizSplitContainer.Panel1.Controls.Add(this.pressureHiTextBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.pressureLoTextBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.pressureHiLabel);
            this.horizSplitContainer.Panel1.Controls.Add(this.pressureLoLabel);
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
            // unitComboBox
            // 
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new System.Drawing.Point(196, 74);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new System.Drawing.Size(70, 21);
            this.unitComboBox.TabIndex = 8;
            this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
            this.unitComboBox.TextChanged += new System.EventHandler(this.unitComboBox_TextChanged);
            // 
            // durationTextBox
            // 
            this.durationTextBox.Location = new System.Drawing.Point(115, 103);
            this.durationTextBox.Name = "durationTextBox";
            this.durationTextBox.Size = new System.Drawing.Size(70, 20);
            this.durationTextBox.TabIndex = 7;
            // 
            // durationLabel
            // 
            this.durationLabel.AutoSize = true;
            this.durationLabel.Location = new System.Drawing.Point(21, 106);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(83, 13);
            this.durationLabel.TabIndex = 6;
            this.durationLabel.Text = "Test duration [s]";
            // 
            // pressureHiTextBox
            // 
            this.pressureHiTextBox.Location = new System.Drawing.Point(116, 74);
            this.pressureHiTextBox.Name = "pressureHiTextBox";
            this.pressureHiTextBox.Size = new System.Drawing.Size(70, 20);
            this.pressureHiTextBox.TabIndex = 5;
            this.pressureHiTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // pressureLoTextBox
            // 
            this.pressureLoTextBox.Location = new System.Drawing.Point(116, 44);
            this.pressureLoTextBox.Name = "pressureLoTextBox";
            this.pressureLoTextBox.Size = new System.Drawing.Size(70, 20);
            this.pressureLoTextBox.TabIndex = 4;
            this.pressureLoTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // pressureHiLabel
            // 
            this.pressureHiLabel.AutoSize = true;
            this.pressureHiLabel.Location = new System.Drawing.Point(21, 77);
            this.pressureHiLabel.Name = "pressureHiLabel";
            this.pressureHiLabel.Size = new System.Drawing.Size(61, 13);
            this.pressureHiLabel.TabIndex = 2;
            this.pressureHiLabel.Text = "Pressure Hi";
            // 
            // pressureLoLabel
            // 
            this.pressureLoLabel.AutoSize = true;
            this.pressureLoLabel.Location = new System.Drawing.Point(21, 47);
            this.pressureLoLabel.Name = "pressureLoLabel";
            this.pressureLoLabel.Size = new System.Drawing.Size(63, 13);
            this.pressureLoLabel.TabIndex = 1;
            this.pressureLoLabel.Text = "Pressure Lo";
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
            // 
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
            // PressureSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.horizSplitContainer);
            this.Name = "PressureSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PressureSelection";
            this.Load += new System.EventHandler(this.PressureSelection_Load);
            this.horizSplitContainer.Panel1.ResumeLayout(false);
            this.horizSplitContainer.Panel1.PerformLayout();
            this.horizSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.horizSplitContainer)).EndInit();
            this.horizSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer horizSplitContainer;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.TextBox pressureHiTextBox;
        private System.Windows.Forms.TextBox pressureLoTextBox;
        private System.Windows.Forms.Label pressureHiLabel;
        private System.Windows.Forms.Label pressureLoLabel;
        private System.Windows.Forms.TextBox durationTextBox;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.ComboBox unitComboBox;
    }
}
