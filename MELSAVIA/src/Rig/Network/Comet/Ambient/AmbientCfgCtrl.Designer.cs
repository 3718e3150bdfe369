namespace MELSAVIA.Rig.Network.Comet.Ambient
{
  partial class AmbientCfgCtrl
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
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.serialNrTextBox = new System.Windows.Forms.TextBox();
      this.serialNrLabel = new System.Windows.Forms.Label();
      this.ipAddressLabel = new System.Windows.Forms.Label();
      this.ipAddressTextBox = new System.Windows.Forms.TextBox();
      this.tcpPortTextBox = new System.Windows.Forms.TextBox();
      this.tcpPortLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(140, 43);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(130, 20);
      this.nameTextBox.TabIndex = 2;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(36, 46);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(35, 13);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point(137, 18);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size(83, 13);
      this.classNameLabel.TabIndex = 0;
      this.classNameLabel.Text = "ComonentName";
      // 
      // serialNrTextBox
      // 
      this.serialNrTextBox.Enabled = false;
      this.serialNrTextBox.Location = new System.Drawing.Point(140, 121);
      this.serialNrTextBox.Name = "serialNrTextBox";
      this.serialNrTextBox.Size = new System.Drawing.Size(130, 20);
      this.serialNrTextBox.TabIndex = 10;
      // 
      // serialNrLabel
      // 
      this.serialNrLabel.AutoSize = true;
      this.serialNrLabel.Location = new System.Drawing.Point(36, 124);
      this.serialNrLabel.Name = "serialNrLabel";
      this.serialNrLabel.Size = new System.Drawing.Size(71, 13);
      this.serialNrLabel.TabIndex = 9;
      this.serialNrLabel.Text = "Serial number";
      // 
      // ipAddressLabel
      // 
      this.ipAddressLabel.AutoSize = true;
      this.ipAddressLabel.Location = new System.Drawing.Point(36, 72);
      this.ipAddressLabel.Name = "ipAddressLabel";
      this.ipAddressLabel.Size = new System.Drawing.Size(58, 13);
      this.ipAddressLabel.TabIndex = 5;
      this.ipAddressLabel.Text = "IP Address";
      // 
      // ipAddressTextBox
      // 
      this.ipAddressTextBox.Enabled = false;
      this.ipAddressTextBox.Location = new System.Drawing.Point(140, 69);
      this.ipAddressTextBox.Name = "ipAddressTextBox";
      this.ipAddressTextBox.Size = new System.Drawing.Size(130, 20);
      this.ipAddressTextBox.TabIndex = 6;
      // 
      // tcpPortTextBox
      // 
      this.tcpPortTextBox.Enabled = false;
      this.tcpPortTextBox.Location = new System.Drawing.Point(140, 95);
      this.tcpPortTextBox.Name = "tcpPortTextBox";
      this.tcpPortTextBox.Size = new System.Drawing.Size(130, 20);
      this.tcpPortTextBox.TabIndex = 8;
      // 
      // tcpPortLabel
      // 
      this.tcpPortLabel.AutoSize = true;
      this.tcpPortLabel.Location = new System.Drawing.Point(36, 98);
      this.tcpPortLabel.Name = "tcpPortLabel";
      this.tcpPortLabel.Size = new System.Drawing.Size(65, 13);
      this.tcpPortLabel.TabIndex = 7;
      this.tcpPortLabel.Text = "TCP/IP Port";
      // 
      // AmbientCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.tcpPortTextBox);
      this.Controls.Add(this.tcpPortLabel);
      this.Controls.Add(this.ipAddressTextBox);
      this.Controls.Add(this.ipAddressLabel);
      this.Controls.Add(this.serialNrTextBox);
      this.Controls.Add(this.serialNrLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.classNameLabel);
      this.Name = "AmbientCfgCtrl";
      this.Size = new System.Drawing.Size(400, 254);
      this.Load += new System.EventHandler(this.AmbientCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label classNameLabel;
    private System.Windows.Forms.TextBox serialNrTextBox;
    private System.Windows.Forms.Label serialNrLabel;
    private System.Windows.Forms.Label ipAddressLabel;
    private System.Windows.Forms.TextBox ipAddressTextBox;
    private System.Windows.Forms.TextBox tcpPortTextBox;
    private System.Windows.Forms.Label tcpPortLabel;
  }
}
