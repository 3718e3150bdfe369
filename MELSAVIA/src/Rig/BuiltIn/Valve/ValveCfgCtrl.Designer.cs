namespace MELSAVIA.Rig.BuiltIn.Valve
{
  partial class ValveCfgCtrl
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
      this.classNameLabel = new System.Windows.Forms.Label();
      this.nameLabel = new System.Windows.Forms.Label();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.parentNameLabel = new System.Windows.Forms.Label();
      this.parentNameComboBox = new System.Windows.Forms.ComboBox();
      this.bitPositionLabel = new System.Windows.Forms.Label();
      this.bitPositionTextBox = new System.Windows.Forms.TextBox();
      this.invertedCheckBox = new System.Windows.Forms.CheckBox();
      this.categoryLabel = new System.Windows.Forms.Label();
      this.categoryComboBox = new System.Windows.Forms.ComboBox();
      this.openCloseTimeLabel = new System.Windows.Forms.Label();
      this.openCloseTimeTextBox = new System.Windows.Forms.TextBox();
      this.coupledToLabel = new System.Windows.Forms.Label();
      this.coupledToComboBox = new System.Windows.Forms.ComboBox();
      this.invertCoupleCheckBox = new System.Windows.Forms.CheckBox();
      this.lagOpeningLabel = new System.Windows.Forms.Label();
      this.lagOpeningTextBox = new System.Windows.Forms.TextBox();
      this.lagClosingLabel = new System.Windows.Forms.Label();
      this.lagClosingTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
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
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(36, 50);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(80, 13);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name";
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(122, 47);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(130, 20);
      this.nameTextBox.TabIndex = 2;
      // 
      // parentNameLabel
      // 
      this.parentNameLabel.AutoSize = true;
      this.parentNameLabel.Location = new System.Drawing.Point(36, 76);
      this.parentNameLabel.Name = "parentNameLabel";
      this.parentNameLabel.Size = new System.Drawing.Size(80, 13);
      this.parentNameLabel.TabIndex = 3;
      this.parentNameLabel.Text = "Parent Name";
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
      // bitPositionLabel
      // 
      this.bitPositionLabel.AutoSize = true;
      this.bitPositionLabel.Location = new System.Drawing.Point(36, 102);
      this.bitPositionLabel.Name = "bitPositionLabel";
      this.bitPositionLabel.Size = new System.Drawing.Size(80, 13);
      this.bitPositionLabel.TabIndex = 5;
      this.bitPositionLabel.Text = "Bit Position";
      // 
      // bitPositionTextBox
      // 
      this.bitPositionTextBox.Enabled = false;
      this.bitPositionTextBox.Location = new System.Drawing.Point(122, 99);
      this.bitPositionTextBox.Name = "bitPositionTextBox";
      this.bitPositionTextBox.Size = new System.Drawing.Size(46, 20);
      this.bitPositionTextBox.TabIndex = 6;
      // 
      // invertedCheckBox
      // 
      this.invertedCheckBox.AutoSize = true;
      this.invertedCheckBox.Enabled = false;
      this.invertedCheckBox.Location = new System.Drawing.Point(122, 125);
      this.invertedCheckBox.Name = "invertedCheckBox";
      this.invertedCheckBox.Size = new System.Drawing.Size(80, 17);
      this.invertedCheckBox.TabIndex = 7;
      this.invertedCheckBox.Text = "Inverted";
      this.invertedCheckBox.UseVisualStyleBackColor = true;
      // 
      // categoryLabel
      // 
      this.categoryLabel.AutoSize = true;
      this.categoryLabel.Location = new System.Drawing.Point(36, 154);
      this.categoryLabel.Name = "categoryLabel";
      this.categoryLabel.Size = new System.Drawing.Size(80, 13);
      this.categoryLabel.TabIndex = 8;
      this.categoryLabel.Text = "Category";
      // 
      // categoryComboBox
      // 
      this.categoryComboBox.Enabled = false;
      this.categoryComboBox.FormattingEnabled = true;
      this.categoryComboBox.Location = new System.Drawing.Point(122, 151);
      this.categoryComboBox.Name = "categoryComboBox";
      this.categoryComboBox.Size = new System.Drawing.Size(130, 21);
      this.categoryComboBox.TabIndex = 9;
      // 
      // openCloseTimeLabel
      // 
      this.openCloseTimeLabel.AutoSize = true;
      this.openCloseTimeLabel.Location = new System.Drawing.Point(36, 180);
      this.openCloseTimeLabel.Name = "openCloseTimeLabel";
      this.openCloseTimeLabel.Size = new System.Drawing.Size(80, 13);
      this.openCloseTimeLabel.TabIndex = 10;
      this.openCloseTimeLabel.Text = "Open/close time [s]";
      // 
      // openCloseTimeTextBox
      // 
      this.openCloseTimeTextBox.Enabled = false;
      this.openCloseTimeTextBox.Location = new System.Drawing.Point(122, 177);
      this.openCloseTimeTextBox.Name = "openCloseTimeTextBox";
      this.openCloseTimeTextBox.Size = new System.Drawing.Size(46, 20);
      this.openCloseTimeTextBox.TabIndex = 11;
      // 
      // coupledToLabel
      // 
      this.coupledToLabel.AutoSize = true;
      this.coupledToLabel.Location = new System.Drawing.Point(36, 206);
      this.coupledToLabel.Name = "coupledToLabel";
      this.coupledToLabel.Size = new System.Drawing.Size(80, 13);
      this.coupledToLabel.TabIndex = 12;
      this.coupledToLabel.Text = "Coupled to";
      // 
      // coupledToComboBox
      // 
      this.coupledToComboBox.Enabled = false;
      this.coupledToComboBox.FormattingEnabled = true;
      this.coupledToComboBox.Location = new System.Drawing.Point(122, 203);
      this.coupledToComboBox.Name = "coupledToComboBox";
      this.coupledToComboBox.Size = new System.Drawing.Size(130, 21);
      this.coupledToComboBox.TabIndex = 13;
      // 
      // invertCoupleCheckBox
      // 
      this.invertCoupleCheckBox.AutoSize = true;
      this.invertCoupleCheckBox.Enabled = false;
      this.invertCoupleCheckBox.Location = new System.Drawing.Point(122, 229);
      this.invertCoupleCheckBox.Name = "invertCoupleCheckBox";
      this.invertCoupleCheckBox.Size = new System.Drawing.Size(80, 17);
      this.invertCoupleCheckBox.TabIndex = 14;
      this.invertCoupleCheckBox.Text = "Invert couple";
      this.invertCoupleCheckBox.UseVisualStyleBackColor = true;
      // 
      // lagOpeningLabel
      // 
      this.lagOpeningLabel.AutoSize = true;
      this.lagOpeningLabel.Location = new System.Drawing.Point(36, 258);
      this.lagOpeningLabel.Name = "lagOpeningLabel";
      this.lagOpeningLabel.Size = new System.Drawing.Size(80, 13);
      this.lagOpeningLabel.TabIndex = 15;
      this.lagOpeningLabel.Text = "Lag opening [s]";
      // 
      // lagOpeningTextBox
      // 
      this.lagOpeningTextBox.Enabled = false;
      this.lagOpeningTextBox.Location = new System.Drawing.Point(122, 255);
      this.lagOpeningTextBox.Name = "lagOpeningTextBox";
      this.lagOpeningTextBox.Size = new System.Drawing.Size(46, 20);
      this.lagOpeningTextBox.TabIndex = 16;
      // 
      // lagClosingLabel
      // 
      this.lagClosingLabel.AutoSize = true;
      this.lagClosingLabel.Location = new System.Drawing.Point(36, 284);
      this.lagClosingLabel.Name = "lagClosingLabel";
      this.lagClosingLabel.Size = new System.Drawing.Size(80, 13);
      this.lagClosingLabel.TabIndex = 17;
      this.lagClosingLabel.Text = "Lag closing [s]";
      // 
      // lagClosingTextBox
      // 
      this.lagClosingTextBox.Enabled = false;
      this.lagClosingTextBox.Location = new System.Drawing.Point(122, 281);
      this.lagClosingTextBox.Name = "lagClosingTextBox";
      this.lagClosingTextBox.Size = new System.Drawing.Size(46, 20);
      this.lagClosingTextBox.TabIndex = 18;
      // 
      // ValveCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lagClosingLabel);
      this.Controls.Add(this.lagClosingTextBox);
      this.Controls.Add(this.lagOpeningLabel);
      this.Controls.Add(this.lagOpeningTextBox);
      this.Controls.Add(this.invertCoupleCheckBox);
      this.Controls.Add(this.coupledToLabel);
      this.Controls.Add(this.coupledToComboBox);
      this.Controls.Add(this.openCloseTimeLabel);
      this.Controls.Add(this.openCloseTimeTextBox);
      this.Controls.Add(this.categoryLabel);
      this.Controls.Add(this.categoryComboBox);
      this.Controls.Add(this.invertedCheckBox);
      this.Controls.Add(this.bitPositionLabel);
      this.Controls.Add(this.bitPositionTextBox);
      this.Controls.Add(this.parentNameLabel);
      this.Controls.Add(this.parentNameComboBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.classNameLabel);
      this.Name = "ValveCfgCtrl";
      this.Size = new System.Drawing.Size(300, 327);
      this.Load += new System.EventHandler(this.ValveCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label classNameLabel;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label parentNameLabel;
    private System.Windows.Forms.ComboBox parentNameComboBox;
    private System.Windows.Forms.Label bitPositionLabel;
    private System.Windows.Forms.TextBox bitPositionTextBox;
    private System.Windows.Forms.CheckBox invertedCheckBox;
    private System.Windows.Forms.Label categoryLabel;
    private System.Windows.Forms.ComboBox categoryComboBox;
    private System.Windows.Forms.Label openCloseTimeLabel;
    private System.Windows.Forms.TextBox openCloseTimeTextBox;
    private System.Windows.Forms.Label coupledToLabel;
    private System.Windows.Forms.ComboBox coupledToComboBox;
    private System.Windows.Forms.CheckBox invertCoupleCheckBox;
    private System.Windows.Forms.Label lagOpeningLabel;
    private System.Windows.Forms.TextBox lagOpeningTextBox;
    private System.Windows.Forms.Label lagClosingLabel;
    private System.Windows.Forms.TextBox lagClosingTextBox;
  }
}
