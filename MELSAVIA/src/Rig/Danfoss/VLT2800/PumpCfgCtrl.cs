/*
 * Edits one PumpCfg through a panel of text boxes and combo boxes. The constructor fills the
 * protocol, parity and stop-bit lists, and Load fills the unit list and then redraws. Assigning
 * Config also redraws, copying each PumpCfg field into its control as text. The inputs start
 * disabled until Unlock enables them. VerifyCfg checks the control text against ranges and
 * collects messages, and UpdateCfg parses the controls back into the same PumpCfg object.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Danfoss.VLT2800
{
  public partial class PumpCfgCtrl : UserControl, IComponentCfgCtrl
  {
    /// <summary>
    /// Only a PumpCfg is kept: the Config setter stores null for any other IComponentCfg type, so
    /// Redraw then does nothing and UpdateCfg returns MajorErrors.
    /// </summary>
    private PumpCfg config;

    public bool ShowMore { get { return false; } }
    public IComponentCfg Config{ get{ return config; }
      set{ config = value as PumpCfg; Redraw(); }}

    public PumpCfgCtrl()
    {
      InitializeComponent();
      // Items are the enum names, so the later comparisons against ToString() of the same enum
      // values line up with the list entries.
      protocolComboBox.Items.Add(PumpProtocol.Modbus.ToString());
      protocolComboBox.Items.Add(PumpProtocol.FC.ToString());
      parityComboBox.Items.Add(Parity.None.ToString());
      parityComboBox.Items.Add(Parity.Even.ToString());
      parityComboBox.Items.Add(Parity.Odd.ToString());
      stopBitsComboBox.Items.Add(StopBits.One.ToString());
      stopBitsComboBox.Items.Add(StopBits.OnePointFive.ToString());
      stopBitsComboBox.Items.Add(StopBits.Two.ToString());
    }

    /// <summary>
    /// Maps a list string back to Parity by comparing enum names; a string matching none of None,
    /// Even or Odd gives the value cast from -1.
    /// </summary>
    private Parity GetParity(string str)
    {
      if (str.Equals(Parity.None.ToString()))
        return Parity.None;
      if (str.Equals(Parity.Even.ToString()))
        return Parity.Even;
      if (str.Equals(Parity.Odd.ToString()))
        return Parity.Odd;
      return (Parity)(-1);
    }

    /// <summary>
    /// Same name lookup for StopBits, which also recognizes None; no match gives the value cast
    /// from -1.
    /// </summary>
    private StopBits GetStopBits(string str)
    {
      if (str.Equals(StopBits.None.ToString()))
        return StopBits.None;
      if (str.Equals(StopBits.One.ToString()))
        return StopBits.One;
      if (str.Equals(StopBits.OnePointFive.ToString()))
        return StopBits.OnePointFive;
      if (str.Equals(StopBits.Two.ToString()))
        return StopBits.Two;
      return (StopBits)(-1);
    }

    private void PumpCfgCtrl_Load(object sender, EventArgs e)
    {
      // Tries each Unit value from 0 through 72 and lists only those Units.IsQuantity reports as
      // Pressure, so Redraw runs after the list is filled.
      for (Unit unit = 0; (int)unit < 73; unit++)
      {
        if (Units.IsQuantity(unit, Quantity.Pressure))
          unitsComboBox.Items.Add(unit.ToString());
      }
      Redraw();
    }

    public void Closing() { }

    private void Redraw()
    {
      // Config may be assigned before or after Load; with no config the controls keep whatever
      // text they hold.
      if (config == null)
        return;
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
      delayTextBox.Text = config.Delay.ToString();
      bitPositionTextBox.Text = config.BitNr.ToString();
      protocolComboBox.Text = config.Protocol.ToString();
      busAddressTextBox.Text = config.BusAddress.ToString();
      comPortNrTextBox.Text = config.ComPortNr.ToString();
      baudRateTextBox.Text = config.BaudRate.ToString();
      parityComboBox.Text = config.Parity.ToString();
      dataBitsTextBox.Text = config.DataBits.ToString();
      stopBitsComboBox.Text = config.StopBits.ToString();
      formatTextBox.Text = config.SetpFormat;
      unitsComboBox.Text = config.SetpUnit.ToString();
    }

    public void Unlock()
    {
      nameTextBox.Enabled = true;
      delayTextBox.Enabled = true;
      bitPositionTextBox.Enabled = true;
      protocolComboBox.Enabled = true;
      busAddressTextBox.Enabled = true;
      comPortNrTextBox.Enabled = true;
      baudRateTextBox.Enabled = true;
      parityComboBox.Enabled = true;
      dataBitsTextBox.Enabled = true;
      stopBitsComboBox.Enabled = true;
      formatTextBox.Enabled = true;
      unitsComboBox.Enabled = true;
    }

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags flags = CfgUpdateFlags.Updated;
      // With no PumpCfg nothing is written and MajorErrors is returned; otherwise every field is
      // overwritten and the result is Updated.
      if (config == null)
        return CfgUpdateFlags.MajorErrors;
      config.Name = nameTextBox.Text;
      // int.Parse throws on text that is not a whole number; VerifyCfg checks these same boxes
      // with TryParse and range limits.
      config.Delay = int.Parse(delayTextBox.Text);
      config.BitNr = int.Parse(bitPositionTextBox.Text);
      // Any text other than the Modbus name, for example FC or a typed value, becomes FC.
      config.Protocol = protocolComboBox.Text.Equals(PumpProtocol.Modbus.ToString()) ? PumpProtocol.Modbus : PumpProtocol.FC;
      config.BusAddress = int.Parse(busAddressTextBox.Text);
      config.ComPortNr = int.Parse(comPortNrTextBox.Text);
      config.BaudRate = int.Parse(baudRateTextBox.Text);
      config.Parity = GetParity(parityComboBox.SelectedItem.ToString());
      config.DataBits = int.Parse(dataBitsTextBox.Text);
      config.StopBits = GetStopBits(stopBitsComboBox.SelectedItem.ToString());
      config.SetpFormat = formatTextBox.Text;
      // SetpUnit is reset to 0 and then replaced by the Unit whose name equals the combo text; if
      // no name matches it stays 0.
      config.SetpUnit = 0;
      for (Unit unit = 0; (int)unit < 73; unit++)
      {
        if (unitsComboBox.Text == unit.ToString())
        {
          config.SetpUnit = unit;
          break;
        }
      }
      return flags;
    }

    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      // Each failed check ORs in MajorErrors and appends its own line to message, so one call
      // reports every bad field and a form with no failures returns None. Example: delay 400 and
      // data bits 9 give MajorErrors and two added lines.
      CfgUpdateFlags flags = CfgUpdateFlags.None;
      int value;
      if (!int.TryParse(delayTextBox.Text, out value) || value < 0 || value > 300)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Delay' is not valid";
      }
      if (!int.TryParse(bitPositionTextBox.Text, out value) || value < 0 || value >= 128)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
      }
      if (!protocolComboBox.Items.Contains(protocolComboBox.Text))
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Protocol' should Modbus or FC";
      }
      if (!int.TryParse(busAddressTextBox.Text, out value) || value < 1 || value > 247)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Bus Address' should be in range 1..247";
      }
      if (!int.TryParse(comPortNrTextBox.Text, out value) || value < 1 || value > 999)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Serial Port Number' is not valid";
      }
      if (!int.TryParse(baudRateTextBox.Text, out value) || value < 150 || value > 115200)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Baud Rate' is not valid";
      }
      if (!int.TryParse(dataBitsTextBox.Text, out value) || value < 7 || value > 8)
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "'Data Bits' is not valid";
      }
      // Only names already in the list, the pressure units added at Load, pass this check.
      if (!unitsComboBox.Items.Contains(unitsComboBox.Text))
      {
        flags |= CfgUpdateFlags.MajorErrors;
        message += Environment.NewLine + "Invalid 'Units'";
      }
      return flags;
    }
  }
}
