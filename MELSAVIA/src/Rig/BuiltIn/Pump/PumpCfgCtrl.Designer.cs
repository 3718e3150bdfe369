namespace MELSAVIA.Rig.BuiltIn.Pump
{
  partial class PumpCfgCtrl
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
      this.bitPositionTextBox = new System.Windows.Forms.TextBox();
      this.bitPositionLabel = new System.Windows.Forms.Label();
      this.parentNameLabel = new System.Windows.Forms.Label();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.parentNameComboBox = new System.Windows.Forms.ComboBox();
      this.delayTextBox = new System.Windows.Forms.TextBox();
      this.delayLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // bitPositionTextBox
      // 
      this.bitPositionTextBox.Enabled = false;
      this.bitPositionTextBox.Location = new System.Drawing.Point(122, 99);
      this.bitPositionTextBox.Name = "bitPositionTextBox";
      this.bitPositionTextBox.Size = new System.Drawing.Size(46, 20);
      this.bitPositionTextBox.TabIndex = 6;
      // 
      // bitPositionLabel
      // 
      this.bitPositionLabel.AutoSize = true;
      this.bitPositionLabel.Location = new System.Drawing.Point(36, 102);
      this.bitPositionLabel.Name = "bitPositionLabel";
      this.bitPositionLabel.Size = new System.Drawing.Size(59, 13);
      this.bitPositionLabel.TabIndex = 5;
      this.bitPositionLabel.Text = "Bit Position";
      // 
      // parentNameLabel
      // 
      this.parentNameLabel.AutoSize = true;
      this.parentNameLabel.Location = new System.Drawing.Point(36, 76);
      this.parentNameLabel.Name = "parentNameLabel";
      this.parentNameLabel.Size = new System.Drawing.Size(69, 13);
      this.parentNameLabel.TabIndex = 3;
      this.parentNameLabel.Text = "Parent Name";
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(122, 47);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(130, 20);
      this.nameTextBox.TabIndex = 2;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(36, 50);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(35, 13);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point(119, 21);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size(83, 13);
      this.classNameLabel.TabIndex = 0;
      this.classNameLabel.Text = "ComonentName";
      // 
      // parentNameComboBox
      // 
      this.parentNameComboBox.Enabled = false;
      this.parentNameComboBox.FormattingEnabled = true;
      this.parentNameComboBox.Location = new System.Drawing.Point(122, 73);
      this.parentNameComboBox.Name = "parentNameComboBox";
      this.parentNameComboBox.Size = new System.Drawing.Size(130, 21);
      this.parentNameComboBox.TabIndex = 4;
      // 
      // delayTextBox
      // 
      this.delayTextBox.Enabled = false;
      this.delayTextBox.Location = new System.Drawing.Point(122, 124);
      this.delayTextBox.Name = "delayTextBox";
      this.delayTextBox.Size = new System.Drawing.Size(46, 20);
      this.delayTextBox.TabIndex = 8;
      // 
      // delayLabel
      // 
      this.delayLabel.AutoSize = true;
      this.delayLabel.Location = new System.Drawing.Point(36, 127);
      this.delayLabel.Name = "delayLabel";
      this.delayLabel.Size = new System.Drawing.Size(48, 13);
      this.delayLabel.TabIndex = 7;
      this.delayLabel.Text = "Delay [s]";
      // 
      // PumpCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.delayTextBox);
      this.Controls.Add(this.delayLabel);
      this.Controls.Add(this.parentNameComboBox);
      this.Controls.Add(this.bitPositionTextBox);
      this.Controls.Add(this.bitPositionLabel);
      this.Controls.Add(this.parentNameLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.classNameLabel);
      this.Name = "PumpCfgCtrl";
      this.Size = new System.Drawing.Size(300, 200);
      this.Load += new System.EventHandler(this.PumpCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox bitPositionTextBox;
    private System.Windows.Forms.Label bitPositionLabel;
    private System.Windows.Forms.Label parentNameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label classNameLabel;
    private System.Windows.Forms.ComboBox parentNameComboBox;
    private System.Windows.Forms.TextBox delayTextBox;
    private System.Windows.Forms.Label delayLabel;
  }
}
