using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELSAVIA.Rig.Generic;

using Common;

namespace MELSAVIA.Rig.Configs.NameOnly
{
  /// <summary>
  /// Control to show and edit the name of a test method configuration
  /// </summary>
  public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
  {
    /// <summary>
    /// This control has nothing more to show
    /// </summary>
    public bool ShowMore { get { return false; } }

    /// <summary>
    /// The configuration this control is for
    /// </summary>
    private IComponentCfg config;

    /// <summary>
    /// Get and set the config
    /// </summary>
    public IComponentCfg Config { get { return config; } set { config = value; Redraw(); } }

    #region Contststruction and Load/Close handling

    /// <summary>
    /// Contructor
    /// </summary>
    public TestMethodCfgCtrl()
    {
      // Builds the child controls; the name box starts disabled so the name stays read-only until
      // Unlock is called.
      InitializeComponent();
    }

    /// <summary>
    /// When the window is loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
    {
      // Redraw also runs when Config is assigned; running it again on load fills the labels when
      // the config was set before the control was shown.
      Redraw();
    }

    /// <summary>
    /// When shutting down
    /// </summary>
    public void Closing()
    { }

    #endregion
    
    #region Context

    /// <summary>
    /// Update the displayed informaiton
    /// </summary>
    private void Redraw()
    {
      // With no config set the panel keeps its designer text.
      if (config == null)  
        return;

      this.classNameLabel.Text = config.Factory.ClassName;
      this.nameTextBox.Text = config.Name;
    }

    /// <summary>
    /// Unlock the config for editing
    /// </summary>
    public void Unlock()
    {
      // Only the name can be edited; the class name label is never made editable.
      this.nameTextBox.Enabled = true;
    }

    /// <summary>
    /// Verify that the new configuration is valid
    ///</summary>
    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      // A name-only config has no rule to check, so every entry, including an empty name, is
      // accepted.
      return CfgUpdateFlags.None;
    }

    /// <summary>
    /// Update our config with new values from the panel
    /// </summary>
    public CfgUpdateFlags UpdateCfg()
    {
      // The config is reported as modified on every call, even when the text is unchanged.
      CfgUpdateFlags flags = CfgUpdateFlags.Modified;
      if (config == null) 
        return CfgUpdateFlags.NoCfg;

      // The text is copied as typed, with no trimming or check for an empty name.
      config.Name = this.nameTextBox.Text;
      return flags;
    }
    #endregion

    #region Windows Form Designer generated code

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

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(137, 57);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(130, 20);
      this.nameTextBox.TabIndex = 5;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(27, 60);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(35, 13);
      this.nameLabel.TabIndex = 4;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point(134, 33);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size(83, 13);
      this.classNameLabel.TabIndex = 3;
      this.classNameLabel.Text = "ComonentName";
      // 
      // BasicPrinterCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.classNameLabel);
      this.Name = "BasicPrinterCfgCtrl";
      this.Size = new System.Drawing.Size(300, 200);
      this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    /// <summary>
    /// The container for our control
    /// </summary>
    private IContainer components;
    /// <summary>
    /// The name text box
    /// </summary>
    private System.Windows.Forms.TextBox nameTextBox;
    /// <summary>
    /// The name label
    /// </summary>
    private System.Windows.Forms.Label nameLabel;
    /// <summary>
    /// The class name label
    /// </summary>
    private System.Windows.Forms.Label classNameLabel;
    #endregion
  }
}
