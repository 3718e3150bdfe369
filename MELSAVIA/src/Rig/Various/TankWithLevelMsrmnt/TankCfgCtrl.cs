/*
 * Edits a TankCfg in a Windows Forms panel hosted by the component parameters dialog. Setting
 * Config shows its values through Redraw. On Load the valve and level-meter drop-downs are filled
 * from the dialog's component list, with "---" meaning none, and the values are shown again.
 * Fields stay disabled until Unlock. VerifyCfg checks the edited text and reports every problem at
 * once; UpdateCfg then copies the text into the config and relies on VerifyCfg having passed.
 */
using System;
using System.Windows.Forms;
using Common;

using Config.Entities;

using MELSAVIA.Rig.Generic;
using Resources = MELSAVIA.Resources.Strings;

namespace MELSAVIA.Rig.Various.TankWithLevelMsrmnt
{
  public partial class TankCfgCtrl : UserControl, IComponentCfgCtrl
  {
    private MELSAVIA.UI.Bench.Components.ComponentParametersDlg parent;

    private TankCfg config;

    public bool ShowMore { get { return false; } }
    /// <summary>
    /// The as cast turns any non-TankCfg value into null, and Redraw then leaves the fields
    /// unchanged.
    /// </summary>
    public IComponentCfg Config { get { return config; } set { config = value as TankCfg; Redraw(); } }

    public TankCfgCtrl()
    {
      InitializeComponent();
    }

    private void BalanceCfgCtrl_Load(object sender, EventArgs e)
    {
      parent = ParentForm as MELSAVIA.UI.Bench.Components.ComponentParametersDlg;
      // Outside that dialog the lists stay empty and Load does not redraw.
      if (parent == null) return;

      if (parent.CmpntEntities != null)
      {
        // "---" stands for no selection; Redraw and UpdateCfg translate it to and from an empty
        // string.
        drainValveComboBox.Items.Add("---");
        drainValve2ComboBox.Items.Add("---");
        levelMeasurementComboBox.Items.Add("---");

        foreach (Component entity in parent.CmpntEntities)
        {
          // A component counts as a valve or a level meter by the type of the factory registered
          // for its class name.
          IComponentFactory factory = MelsaviaComponents.CmpntFactoryFromClassName(entity.ClassName);
          if (factory is MELSAVIA.Rig.BuiltIn.Valve.ValveFactory)
          {
            // maintain the list of valves
            drainValveComboBox.Items.Add(entity.Name);
            drainValve2ComboBox.Items.Add(entity.Name);
          }
          if (factory is MELSAVIA.Rig.Modbus.UltrasoundLevelMeter.Factory || factory is MELSAVIA.Rig.Hart.Nivotrack.Factory)
          {
            // maintain the list of level meters
            levelMeasurementComboBox.Items.Add(entity.Name);
          }
        }
      }

      // Shows the config again now that the drop-downs hold their choices.
      Redraw();
    }

    public void Closing()
    {
    }

    private void Redraw()
    {
      if (config == null) return;

      // Assumes config.Factory is set, as the TankCfg constructor does.
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;

      capacityTextBox.Text = config.Capacity.ToString();
      emptyTextBox.Text = config.Empty.ToString();
      drainValveComboBox.Text = string.IsNullOrEmpty(config.DrainValve) ? "---" : config.DrainValve;
      drainValve2ComboBox.Text = string.IsNullOrEmpty(config.DrainValve2) ? "---" : config.DrainValve2;
      drainTimeTextBox.Text = config.DrainTimeSec.ToString();

      levelMeasurementComboBox.Text = string.IsNullOrEmpty(config.LevelMeasurement) ? "---" : config.LevelMeasurement;
      thresholdLevel1TextBox.Text = config.ThldLevel1.ToString();
      thresholdLevel2TextBox.Text = config.ThldLevel2.ToString();
      thresholdLevel3TextBox.Text = config.ThldLevel3.ToString();
      thresholdLevel4TextBox.Text = config.ThldLevel4.ToString();

      calibrationTableTextBox.Text = config.CalibrationTable;
    }

    public void Unlock()
    {
      nameTextBox.Enabled = true;

      capacityTextBox.Enabled = true;
      emptyTextBox.Enabled = true;
      drainValveComboBox.Enabled = true;
      drainValve2ComboBox.Enabled = true;
      drainTimeTextBox.Enabled = true;

      levelMeasurementComboBox.Enabled = true;
      thresholdLevel1TextBox.Enabled = true;
      thresholdLevel2TextBox.Enabled = true;
      thresholdLevel3TextBox.Enabled = true;
      thresholdLevel4TextBox.Enabled = true;

      calibrationTableTextBox.Enabled = true;
    }

    /// <summary>
    /// Every check runs even after a failure, so the message lists all problems. Flags start at
    /// Valid and are OR-combined; for example, capacity "0" and drain time "1000" each add Error
    /// and a line.
    /// </summary>
    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      CfgUpdateFlags flags = CfgUpdateFlags.Valid;

      if (!Utils.TryParseUFloat(capacityTextBox.Text, out float uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Tank Capacity' is not valid";
      }

      if (!Utils.TryParseUFloat(emptyTextBox.Text, out uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Tank Empty' is not valid";
      }

      // Passes only if the text exactly matches a listed entry, so a hand-typed name or a
      // component no longer listed fails; if the list was never filled, even "---" fails.
      if (!drainValveComboBox.Items.Contains(drainValveComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, drainValveLabel.Text);
      }

      if (!drainValve2ComboBox.Items.Contains(drainValve2ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, drainValve2Label.Text);
      }

      // Must be a whole number: "180" passes, while "0", "1000" or "2.5" fail.
      if (!int.TryParse(drainTimeTextBox.Text, out int drainTimeSec) || drainTimeSec < 1 || drainTimeSec > 999)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Tank drain time' should be between 1 and 999 sec";
      }

      if (!levelMeasurementComboBox.Items.Contains(levelMeasurementComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + string.Format(Resources.Strings.Invalid_0, levelMeasurementLabel.Text);
      }

      // Each threshold only has to be above zero; the order of the four is not checked.
      if (!Utils.TryParseUFloat(thresholdLevel1TextBox.Text, out uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Threshold level 1' is not valid";
      }

      if (!Utils.TryParseUFloat(thresholdLevel2TextBox.Text, out uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Threshold level 2' is not valid";
      }

      if (!Utils.TryParseUFloat(thresholdLevel3TextBox.Text, out uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Threshold level 3' is not valid";
      }

      if (!Utils.TryParseUFloat(thresholdLevel4TextBox.Text, out uFloat) || uFloat <= 0)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Threshold level 4' is not valid";
      }

      // The name and the calibration table path are not checked here; a bad path shows only when
      // Tank fails to load it and falls back to its curves.
      return flags;
    }

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags flags = CfgUpdateFlags.Saved;

      // A null config is reported before any field is written.
      if (config == null) return CfgUpdateFlags.Error;

      config.Name = nameTextBox.Text;

      config.Capacity = Utils.ParseUFloat(capacityTextBox.Text);
      config.Empty = Utils.ParseUFloat(emptyTextBox.Text);
      // Int32.Parse throws on text that VerifyCfg would have rejected.
      config.DrainTimeSec = Int32.Parse(drainTimeTextBox.Text);
      // "---" is stored as an empty string, the reverse of Redraw.
      config.DrainValve = drainValveComboBox.Text.Equals("---") ? string.Empty : drainValveComboBox.Text;
      config.DrainValve2 = drainValve2ComboBox.Text.Equals("---") ? string.Empty : drainValve2ComboBox.Text;

      config.LevelMeasurement = levelMeasurementComboBox.Text.Equals("---") ? string.Empty : levelMeasurementComboBox.Text;
      config.ThldLevel1 = Utils.ParseUFloat(thresholdLevel1TextBox.Text);
      config.ThldLevel2 = Utils.ParseUFloat(thresholdLevel2TextBox.Text);
      config.ThldLevel3 = Utils.ParseUFloat(thresholdLevel3TextBox.Text);
      config.ThldLevel4 = Utils.ParseUFloat(thresholdLevel4TextBox.Text);
      // The path is stored as typed, without checking that the file exists.
      config.CalibrationTable = calibrationTableTextBox.Text;

      return flags;
    }
  }
}
