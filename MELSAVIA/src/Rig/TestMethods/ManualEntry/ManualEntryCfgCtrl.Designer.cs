namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
  partial class ManualEntryCfgCtrl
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
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.cultureLabel = new System.Windows.Forms.Label();
      this.cultureComboBox = new System.Windows.Forms.ComboBox();
      this.itemsButton = new System.Windows.Forms.Button();
      this.promptLabel = new System.Windows.Forms.Label();
      this.promptTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(116, 47);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(146, 20);
      this.nameTextBox.TabIndex = 2;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(25, 50);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(35, 13);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point(113, 25);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size(83, 13);
      this.classNameLabel.TabIndex = 0;
      this.classNameLabel.Text = "ComonentName";
      // 
      // cultureLabel
      // 
      this.cultureLabel.AutoSize = true;
      this.cultureLabel.Location = new System.Drawing.Point(25, 74);
      this.cultureLabel.Name = "cultureLabel";
      this.cultureLabel.Size = new System.Drawing.Size(42, 13);
      this.cultureLabel.TabIndex = 17;
      this.cultureLabel.Text = "Cullture";
      // 
      // cultureComboBox
      // 
      this.cultureComboBox.Enabled = false;
      this.cultureComboBox.FormattingEnabled = true;
      this.cultureComboBox.Location = new System.Drawing.Point(116, 71);
      this.cultureComboBox.Name = "cultureComboBox";
      this.cultureComboBox.Size = new System.Drawing.Size(146, 21);
      this.cultureComboBox.TabIndex = 18;
      // 
      // itemsButton
      // 
      this.itemsButton.Enabled = false;
      this.itemsButton.Location = new System.Drawing.Point(116, 120);
      this.itemsButton.Name = "itemsButton";
      this.itemsButton.Size = new System.Drawing.Size(146, 23);
      this.itemsButton.TabIndex = 25;
      this.itemsButton.Text = "Items";
      this.itemsButton.UseVisualStyleBackColor = true;
      this.itemsButton.Click += new System.EventHandler(this.itemsButton_Click);
      // 
      // promptLabel
      // 
      this.promptLabel.AutoSize = true;
      this.promptLabel.Location = new System.Drawing.Point(25, 99);
      this.promptLabel.Name = "promptLabel";
      this.promptLabel.Size = new System.Drawing.Size(40, 13);
      this.promptLabel.TabIndex = 23;
      this.promptLabel.Text = "Prompt";
      // 
      // promptTextBox
      // 
      this.promptTextBox.Enabled = false;
      this.promptTextBox.Location = new System.Drawing.Point(116, 96);
      this.promptTextBox.Name = "promptTextBox";
      this.promptTextBox.Size = new System.Drawing.Size(146, 20);
      this.promptTextBox.TabIndex = 24;
      // 
      // ManualEntryCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.promptLabel);
      this.Controls.Add(this.promptTextBox);
      this.Controls.Add(this.itemsButton);
      this.Controls.Add(this.cultureComboBox);
      this.Controls.Add(this.cultureLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.classNameLabel);
      this.Name = "ManualEntryCfgCtrl";
      this.Size = new System.Drawing.Size(400, 300);
      this.Load += new System.EventHandler(this.ManualEntryCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label classNameLabel;
    private System.Windows.Forms.Label cultureLabel;
    private System.Windows.Forms.ComboBox cultureComboBox;
    private System.Windows.Forms.Button itemsButton;
    private System.Windows.Forms.Label promptLabel;
    private System.Windows.Forms.TextBox promptTextBox;
  }
}
