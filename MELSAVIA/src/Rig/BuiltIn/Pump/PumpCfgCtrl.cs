/*
 * Edits a PumpCfg inside the component parameters dialog. Load fills the parent list with
 * control-board names from the dialog's entities. Both Load and the Config setter call Redraw to
 * copy the config into the fields, which stay disabled until Unlock. VerifyCfg checks the field
 * text and collects every problem in message. UpdateCfg parses the same text back into the config
 * and throws on non-numeric text, which VerifyCfg would have reported.
 */
using System;
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.BuiltIn.Pump
{
  public partial class PumpCfgCtrl :
    UserControl,
    IComponentCfgCtrl
  {
    // Attributes
    private ComponentParametersDlg parent;
    private PumpCfg             config;
    
    
    #region ShowMore

    public bool ShowMore
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region Config

    public IComponentCfg Config
    {
      get
      {
        return this.config;
      }
      set
      {
        this.config = value as PumpCfg;
        this.Redraw();
      }
    }
    #endregion

    #region Constructor

    // Default ctor
    public PumpCfgCtrl()
    {
      InitializeComponent();
    }

    #endregion


    #region Method

    #region Load

    private void PumpCfgCtrl_Load(object sender, EventArgs e)
    {
      // Outside a ComponentParametersDlg the parent list stays empty, so VerifyCfg will reject any
      // parent name.
      if ((this.parent = this.ParentForm as ComponentParametersDlg) == null)
        return;

      if (this.parent.CmpntEntities != null)
      {
        foreach (Component cmp in this.parent.CmpntEntities)
        {
          // This is a substring match: any component class whose name contains "ControlBoard" is
          // offered as a parent.
          if (cmp.ClassName.Contains("ControlBoard"))
          {
              this.parentNameComboBox.Items.Add(cmp.Name);
          }
        }
      }

      this.Redraw();
    }

    #endregion


    public void Closing()
    {
    }


    #region Redraw

    private void Redraw()
    {
      if (this.config == null)
      {
        return;
      }

      this.classNameLabel.Text = this.config.Factory.ClassName;
      this.nameTextBox.Text = this.config.Name;
      // "---" stands for an empty parent; UpdateCfg maps it back to an empty string.
      this.parentNameComboBox.Text = string.IsNullOrEmpty(this.config.ParentName) ? "---" : this.config.ParentName;
      this.bitPositionTextBox.Text = this.config.BitNr.ToString();
      this.delayTextBox.Text = this.config.Delay.ToString();
    }

    #endregion

    #region Unlock

    public void Unlock()
    {
      this.nameTextBox.Enabled = true;
      this.parentNameComboBox.Enabled = true;
      this.bitPositionTextBox.Enabled = true;
      this.delayTextBox.Enabled = true;
    }

    #endregion


    #region UpdateCfg

    public CfgUpdateFlags UpdateCfg()
    {
      // Reports ContentChanged whenever a config is loaded, without comparing old and new values.
      CfgUpdateFlags     flags = CfgUpdateFlags.ContentChanged;

      if (this.config == null)
        return CfgUpdateFlags.Error;

      this.config.Name        = this.nameTextBox.Text;
      this.config.ParentName  = this.parentNameComboBox.Text.Equals("---") ? string.Empty : this.parentNameComboBox.Text;
      this.config.BitNr       = int.Parse(this.bitPositionTextBox.Text);
      this.config.Delay       = int.Parse(this.delayTextBox.Text);

      return flags;
    }

    # endregion


    #region VerifyCfg

    public CfgUpdateFlags VerifyCfg(
      ref string          message
      )
    {
      // Every check runs, so message gains one line per failed field, and Error is set if any
      // check fails.
      CfgUpdateFlags flags = CfgUpdateFlags.ContentUnchanged;
      int            val;


      // "---" is never added as an item, so an empty parent fails here.
      if (!this.parentNameComboBox.Items.Contains(this.parentNameComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Parent Name'";
      }

      // The 0..127 range keeps the bit inside the 128-bit mask that Pump builds from it.
      if (!int.TryParse(this.bitPositionTextBox.Text, out val) || val < 0 || val >= 128)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
      }

      // Accepts 0 through 299.
      if (!int.TryParse(this.delayTextBox.Text, out val) || val < 0 || val >= 300 || val % 1 != 0 )
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Delay' should be between 0 and 300s (5min)";
      }

      return flags;
    }


    #endregion


    #endregion
  }
}
