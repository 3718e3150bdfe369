namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
  partial class RegValveCfgCtrl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing)
    {
      if( disposing && ( components != null))
      {
        components.Dispose();
      }
      base.Dispose( disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.parentNameLabel = new System.Windows.Forms.Label();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.parentNameComboBox = new System.Windows.Forms.ComboBox();
      this.storedPosReuseCheckBox = new System.Windows.Forms.CheckBox();
      this.stableTimeTextBox = new System.Windows.Forms.TextBox();
      this.stableTimeLabel = new System.Windows.Forms.Label();
      this.flowStableSecTextBox = new System.Windows.Forms.TextBox();
      this.flowStableSecLabel = new System.Windows.Forms.Label();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.closeButton = new System.Windows.Forms.Button();
      this.openButton = new System.Windows.Forms.Button();
      this.categoryComboBox = new System.Windows.Forms.ComboBox();
      this.categoryLabel = new System.Windows.Forms.Label();
      this.unitsComboBox = new System.Windows.Forms.ComboBox();
      this.unitsLabel = new System.Windows.Forms.Label();
      this.formatTextBox = new System.Windows.Forms.TextBox();
      this.formatLabel = new System.Windows.Forms.Label();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // parentNameLabel
      // 
      this.parentNameLabel.AutoSize = true;
      this.parentNameLabel.Location = new System.Drawing.Point( 28, 68);
      this.parentNameLabel.Name = "parentNameLabel";
      this.parentNameLabel.Size = new System.Drawing.Size( 69, 13);
      this.parentNameLabel.TabIndex = 3;
      this.parentNameLabel.Text = "Parent Name";
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point( 138, 41);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size( 130, 20);
      this.nameTextBox.TabIndex = 2;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point( 28, 44);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size( 35, 13);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point( 135, 14);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size( 89, 13);
      this.classNameLabel.TabIndex = 0;
      this.classNameLabel.Text = "ComponentName";
      // 
      // parentNameComboBox
      // 
      this.parentNameComboBox.Enabled = false;
      this.parentNameComboBox.FormattingEnabled = true;
      this.parentNameComboBox.Location = new System.Drawing.Point( 138, 65);
      this.parentNameComboBox.Name = "parentNameComboBox";
      this.parentNameComboBox.Size = new System.Drawing.Size( 130, 21);
      this.parentNameComboBox.TabIndex = 4;
      // 
      // storedPosReuseCheckBox
      // 
      this.storedPosReuseCheckBox.AutoSize = true;
      this.storedPosReuseCheckBox.Enabled = false;
      this.storedPosReuseCheckBox.Location = new System.Drawing.Point( 31, 168);
      this.storedPosReuseCheckBox.Name = "storedPosReuseCheckBox";
      this.storedPosReuseCheckBox.Size = new System.Drawing.Size( 162, 17);
      this.storedPosReuseCheckBox.TabIndex = 17;
      this.storedPosReuseCheckBox.Text = "Enable stored position re-use";
      this.storedPosReuseCheckBox.UseVisualStyleBackColor = true;
      // 
      // stableTimeTextBox
      // 
      this.stableTimeTextBox.Enabled = false;
      this.stableTimeTextBox.Location = new System.Drawing.Point( 138, 115);
      this.stableTimeTextBox.Name = "stableTimeTextBox";
      this.stableTimeTextBox.Size = new System.Drawing.Size( 46, 20);
      this.stableTimeTextBox.TabIndex = 14;
      // 
      // stableTimeLabel
      // 
      this.stableTimeLabel.AutoSize = true;
      this.stableTimeLabel.Location = new System.Drawing.Point( 28, 118);
      this.stableTimeLabel.Name = "stableTimeLabel";
      this.stableTimeLabel.Size = new System.Drawing.Size( 81, 13);
      this.stableTimeLabel.TabIndex = 13;
      this.stableTimeLabel.Text = "Stable time [ms]";
      // 
      // flowStableSecTextBox
      // 
      this.flowStableSecTextBox.Enabled = false;
      this.flowStableSecTextBox.Location = new System.Drawing.Point( 138, 139);
      this.flowStableSecTextBox.Name = "flowStableSecTextBox";
      this.flowStableSecTextBox.Size = new System.Drawing.Size( 46, 20);
      this.flowStableSecTextBox.TabIndex = 16;
      // 
      // flowStableSecLabel
      // 
      this.flowStableSecLabel.AutoSize = true;
      this.flowStableSecLabel.Location = new System.Drawing.Point( 28, 142);
      this.flowStableSecLabel.Name = "flowStableSecLabel";
      this.flowStableSecLabel.Size = new System.Drawing.Size( 74, 13);
      this.flowStableSecLabel.TabIndex = 15;
      this.flowStableSecLabel.Text = "Flow stable [s]";
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add( this.closeButton);
      this.groupBox3.Controls.Add( this.openButton);
      this.groupBox3.Location = new System.Drawing.Point( 10, 527);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size( 280, 60);
      this.groupBox3.TabIndex = 21;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Regulation valve";
      // 
      // closeButton
      // 
      this.closeButton.Location = new System.Drawing.Point( 14, 19);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size( 107, 28);
      this.closeButton.TabIndex = 1;
      this.closeButton.Text = "Close";
      this.closeButton.UseVisualStyleBackColor = true;
      this.closeButton.Click += new System.EventHandler( this.closeButton_Click);
      // 
      // openButton
      // 
      this.openButton.Location = new System.Drawing.Point( 160, 19);
      this.openButton.Name = "openButton";
      this.openButton.Size = new System.Drawing.Size( 107, 28);
      this.openButton.TabIndex = 0;
      this.openButton.Text = "Open";
      this.openButton.UseVisualStyleBackColor = true;
      this.openButton.Click += new System.EventHandler( this.openButton_Click);
      // 
      // categoryComboBox
      // 
      this.categoryComboBox.Enabled = false;
      this.categoryComboBox.FormattingEnabled = true;
      this.categoryComboBox.Location = new System.Drawing.Point( 138, 90);
      this.categoryComboBox.Name = "categoryComboBox";
      this.categoryComboBox.Size = new System.Drawing.Size( 130, 21);
      this.categoryComboBox.TabIndex = 6;
      // 
      // categoryLabel
      // 
      this.categoryLabel.AutoSize = true;
      this.categoryLabel.Location = new System.Drawing.Point( 28, 93);
      this.categoryLabel.Name = "categoryLabel";
      this.categoryLabel.Size = new System.Drawing.Size( 49, 13);
      this.categoryLabel.TabIndex = 5;
      this.categoryLabel.Text = "Category";
      // 
      // unitsComboBox
      // 
      this.unitsComboBox.Enabled = false;
      this.unitsComboBox.FormattingEnabled = true;
      this.unitsComboBox.Location = new System.Drawing.Point( 138, 218);
      this.unitsComboBox.Name = "unitsComboBox";
      this.unitsComboBox.Size = new System.Drawing.Size( 80, 21);
      this.unitsComboBox.TabIndex = 32;
      // 
      // unitsLabel
      // 
      this.unitsLabel.AutoSize = true;
      this.unitsLabel.Location = new System.Drawing.Point( 28, 221);
      this.unitsLabel.Name = "unitsLabel";
      this.unitsLabel.Size = new System.Drawing.Size( 71, 13);
      this.unitsLabel.TabIndex = 31;
      this.unitsLabel.Text = "Setpoint units";
      // 
      // formatTextBox
      // 
      this.formatTextBox.Enabled = false;
      this.formatTextBox.Location = new System.Drawing.Point( 138, 194);
      this.formatTextBox.Name = "formatTextBox";
      this.formatTextBox.Size = new System.Drawing.Size( 130, 20);
      this.formatTextBox.TabIndex = 30;
      // 
      // formatLabel
      // 
      this.formatLabel.AutoSize = true;
      this.formatLabel.Location = new System.Drawing.Point( 28, 197);
      this.formatLabel.Name = "formatLabel";
      this.formatLabel.Size = new System.Drawing.Size( 78, 13);
      this.formatLabel.TabIndex = 29;
      this.formatLabel.Text = "Setpoint format";
      // 
      // RegValveCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.unitsComboBox);
      this.Controls.Add( this.unitsLabel);
      this.Controls.Add( this.formatTextBox);
      this.Controls.Add( this.formatLabel);
      this.Controls.Add( this.categoryComboBox);
      this.Controls.Add( this.categoryLabel);
      this.Controls.Add( this.groupBox3);
      this.Controls.Add( this.flowStableSecTextBox);
      this.Controls.Add( this.flowStableSecLabel);
      this.Controls.Add( this.stableTimeTextBox);
      this.Controls.Add( this.stableTimeLabel);
      this.Controls.Add( this.storedPosReuseCheckBox);
      this.Controls.Add( this.parentNameComboBox);
      this.Controls.Add( this.parentNameLabel);
      this.Controls.Add( this.nameTextBox);
      this.Controls.Add( this.nameLabel);
      this.Controls.Add( this.classNameLabel);
      this.Name = "RegValveCfgCtrl";
      this.Size = new System.Drawing.Size( 300, 700);
      this.Load += new System.EventHandler( this.RegulationValveCfgCtrl_Load);
      this.groupBox3.ResumeLayout( false);
      this.ResumeLayout( false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label parentNameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label classNameLabel;
    private System.Windows.Forms.ComboBox parentNameComboBox;
    private System.Windows.Forms.CheckBox storedPosReuseCheckBox;
    private System.Windows.Forms.TextBox stableTimeTextBox;
    private System.Windows.Forms.Label stableTimeLabel;
    private System.Windows.Forms.TextBox flowStableSecTextBox;
    private System.Windows.Forms.Label flowStableSecLabel;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Button openButton;
    private System.Windows.Forms.ComboBox categoryComboBox;
    private System.Windows.Forms.Label categoryLabel;
    private System.Windows.Forms.ComboBox unitsComboBox;
    private System.Windows.Forms.Label unitsLabel;
    private System.Windows.Forms.TextBox formatTextBox;
    private System.Windows.Forms.Label formatLabel;
  }
}
