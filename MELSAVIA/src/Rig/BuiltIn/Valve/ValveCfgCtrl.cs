/*
 * Edits one valve's configuration inside a component parameters dialog. The Config setter takes a
 * ValveCfg and shows its values, and the Load handler fills the category, parent and coupled-valve
 * lists from the hosting dialog before showing the values again. All inputs start disabled and are
 * enabled only by Unlock. The host is expected to call VerifyCfg, which gathers every problem into
 * one message, before UpdateCfg, which parses the inputs without checks, writes them into the
 * shared ValveCfg object and announces the change through Valve.OnCfgChange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.UI.Bench.Components;

namespace MELSAVIA.Rig.BuiltIn.Valve
{
  public partial class ValveCfgCtrl :
    UserControl,
    IComponentCfgCtrl
  {
    // Attributes
    private ComponentParametersDlg parent;
    /// <summary>
    /// Null when Config is given anything other than a ValveCfg; Redraw then shows nothing and
    /// UpdateCfg returns Error.
    /// </summary>
    private ValveCfg config;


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
        // The as cast turns an unsuitable object into null instead of throwing.
        this.config = value as ValveCfg;
        this.Redraw();
      }
    }
    #endregion

    #region Constructor

    // Default ctor
    public ValveCfgCtrl()
    {
      InitializeComponent();
    }

    #endregion


    #region Method

    #region Load

    private void ValveCfgCtrl_Load(object sender, EventArgs e)
    {
      // Categories are listed by enum name, the same text that Redraw shows and UpdateCfg parses
      // back with Enum.Parse.
      foreach (ValveCategory category in Enum.GetValues(typeof(ValveCategory)))
        this.categoryComboBox.Items.Add(category.ToString());

      // "---" stands for a valve that is not coupled.
      this.coupledToComboBox.Items.Add("---");

      // Parent and coupled valve candidates are only listed when hosted in ComponentParametersDlg.
      // Otherwise any parent fails VerifyCfg.
      if ((this.parent = this.ParentForm as ComponentParametersDlg) == null)
        return;

      if (this.parent.CmpntEntities != null)
      {
        foreach (Component cmp in this.parent.CmpntEntities)
        {
          // A substring match, so any class name containing ControlBoard qualifies as a parent.
          if (cmp.ClassName.Contains("ControlBoard"))
          {
            this.parentNameComboBox.Items.Add(cmp.Name);
          }
          // Other valves of this class can be coupled to, but not the valve itself.
          if (this.config != null && cmp.ClassName == this.config.Factory.ClassName && cmp.Name != this.config.Name)
          {
            // Listed only when Config was assigned before this handler runs; a later assignment
            // does not refill this list.
            this.coupledToComboBox.Items.Add(cmp.Name);
          }
        }
      }

      // Shows the values again now that the lists are filled, so a text that matches a listed item
      // can select it.
      this.Redraw();
    }

    #endregion


    /// <summary>
    /// Nothing to release or save when the host closes.
    /// </summary>
    public void Closing()
    {
    }


    #region Redraw

    private void Redraw()
    {
      // Called from the Config setter, possibly before Load, so it only fills texts and never
      // touches the item lists.
      if (this.config == null)
      {
        return;
      }

      this.classNameLabel.Text = this.config.Factory.ClassName;
      this.nameTextBox.Text = this.config.Name;
      // An empty parent or coupled valve shows as "---". UpdateCfg turns it back into an empty
      // string.
      this.parentNameComboBox.Text = string.IsNullOrEmpty(this.config.ParentName) ? "---" : this.config.ParentName;
      this.bitPositionTextBox.Text = this.config.BitNr.ToString();
      this.invertedCheckBox.Checked = this.config.Inverted;
      this.categoryComboBox.Text = this.config.Category.ToString();
      this.openCloseTimeTextBox.Text = this.config.OpenCloseTime.ToString();
      this.coupledToComboBox.Text = string.IsNullOrEmpty(this.config.CoupledToName) ? "---" : this.config.CoupledToName;
      this.invertCoupleCheckBox.Checked = this.config.InvertCouple;
      this.lagOpeningTextBox.Text = this.config.LagOpening.ToString();
      this.lagClosingTextBox.Text = this.config.LagClosing.ToString();
    }

    #endregion

    #region Unlock

    public void Unlock()
    {
      this.nameTextBox.Enabled = true;
      this.parentNameComboBox.Enabled = true;
      this.bitPositionTextBox.Enabled = true;
      this.invertedCheckBox.Enabled = true;
      this.categoryComboBox.Enabled = true;
      this.openCloseTimeTextBox.Enabled = true;
      this.coupledToComboBox.Enabled = true;
      this.invertCoupleCheckBox.Enabled = true;
      this.lagOpeningTextBox.Enabled = true;
      this.lagClosingTextBox.Enabled = true;
    }

    #endregion


    #region UpdateCfg

    /// <summary>
    /// Expects VerifyCfg to have passed, since int.Parse throws on non-numeric text. Running valves
    /// of the same name take over the new timing values.
    /// </summary>
    public CfgUpdateFlags UpdateCfg()
    {
      // ContentChanged is returned on every successful call, whether or not any value differs.
      CfgUpdateFlags     flags = CfgUpdateFlags.ContentChanged;

      if (this.config == null)
        return CfgUpdateFlags.Error;

      this.config.Name           = this.nameTextBox.Text;
      this.config.ParentName     = this.parentNameComboBox.Text.Equals("---") ? string.Empty : this.parentNameComboBox.Text;
      // Assignments run in order, so if a later parse throws, the fields written before it keep
      // their new values.
      this.config.BitNr          = int.Parse(this.bitPositionTextBox.Text);
      this.config.Inverted       = this.invertedCheckBox.Checked;
      this.config.Category       = (ValveCategory)Enum.Parse(typeof(ValveCategory), this.categoryComboBox.Text);
      this.config.OpenCloseTime  = int.Parse(this.openCloseTimeTextBox.Text);
      this.config.CoupledToName  = this.coupledToComboBox.Text.Equals("---") ? string.Empty : this.coupledToComboBox.Text;
      this.config.InvertCouple   = this.invertCoupleCheckBox.Checked;
      this.config.LagOpening     = int.Parse(this.lagOpeningTextBox.Text);
      this.config.LagClosing     = int.Parse(this.lagClosingTextBox.Text);

      // Sent after all fields are written, so listeners see the complete new configuration in the
      // same object.
      Valve.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, this.config));

      return flags;
    }

    # endregion


    #region VerifyCfg

    public CfgUpdateFlags VerifyCfg(
      ref string          message
      )
    {
      // Starts as ContentUnchanged and only gains Error, so a clean check reports no change; the
      // checks do not stop early, so every failing field adds its own line to message.
      CfgUpdateFlags flags = CfgUpdateFlags.ContentUnchanged;
      int            val;


      // The parent list holds no '---' entry, so a valve shown without a parent fails this check.
      if (!this.parentNameComboBox.Items.Contains(this.parentNameComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Parent Name'";
      }

      // 0..127 matches the 128-bit mask built in Valve.
      if (!int.TryParse(this.bitPositionTextBox.Text, out val) || val < 0 || val >= 128)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
      }

      if (!this.categoryComboBox.Items.Contains(this.categoryComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Category'";
      }

      // Accepts whole seconds from 0 to 299; for example, 299 passes and 300 is rejected.
      if (!int.TryParse(this.openCloseTimeTextBox.Text, out val) || val < 0 || val >= 300)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Open/close time' should be between 0 and 300s (5min)";
      }

      // '---' is in this list, so no coupling is accepted here, unlike an empty parent.
      if (!this.coupledToComboBox.Items.Contains(this.coupledToComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Coupled to'";
      }

      if (!int.TryParse(this.lagOpeningTextBox.Text, out val) || val < 0 || val >= 300)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Lag opening' should be between 0 and 300s (5min)";
      }

      if (!int.TryParse(this.lagClosingTextBox.Text, out val) || val < 0 || val >= 300)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Lag closing' should be between 0 and 300s (5min)";
      }

      return flags;
    }


    #endregion


    #endregion
  }
}
