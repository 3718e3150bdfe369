/*
 * Holds the serial-port settings of the Modbus parent component: port number, baud rate, parity,
 * data bits, stop bits and handshake. It exposes them as six parameters, indexed 0 to 5, through
 * the same provider methods as the child configs. ParentName is empty and GetControl offers no
 * parent list. Fixed choice lists back validation of indexes 1 to 5, and the enum names in those
 * lists are the same strings ToString(int) returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;
using ParamsProvider = MELSAVIA.Rig.Configs.ParamsProvider;
using Config.Entities;

namespace MELSAVIA.Rig.Modbus.Common;

using System.IO.Ports;

public class ModbusCfg :
  ComponentCfgBase, IComponentCfg, IParamsProvider {

    public int ComPortNr;
    public int BaudRate;
    public Parity Parity;
    public int DataBits;
    public StopBits StopBits;
    public Handshake Handshake;

    public override XmlSerializer GetSerializer() => Serializer;

    /// <summary>
    /// Passes null instead of a list of parent entities.
    /// </summary>
    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) =>
      new ParamsProvider.ComponentCfgCtrl(this, null);

    private string[] paramNames = [
      "Serial port number",
      "Baud rate",
      "Parity",
      "Data bits",
      "Stop bits",
      "Handshake",
    ];

    /// <summary>
    /// Leaves every field at its type default; Clone fills in the port settings afterwards.
    /// </summary>
    public ModbusCfg() {
    }

    public ModbusCfg(string name, IComponentFactory factory) {
      Name = name;
      Factory = factory;
      ParentName = string.Empty;
      InitializeAll();
    }

    public string ComponentName => Name;

    /// <summary>
    /// Sets the defaults: port 3, 9600 baud, 8 data bits, no parity, one stop bit and no handshake.
    /// </summary>
    public void InitializeAll() {
      ComPortNr = 3;
      BaudRate = 9600;
      Parity = Parity.None;
      DataBits = 8;
      StopBits = StopBits.One;
      Handshake = Handshake.None;
    }

    public string ParamName(int i) => paramNames[i];

    public int ParamsCount() => paramNames.Length;

    /// <summary>
    /// Index 0 has no list and any other index gets null. DataBits can only be chosen as 7 or 8.
    /// </summary>
    public ICollection<string> ParamValues(int i) => i switch {
      1 => ["150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200"],
      2 => [Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString()],
      3 => ["7", "8"],
      4 => [StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString()],
      5 => [Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString()],
      _ => null
    };

    public string ToString(int i) => i switch {
      0 => ComPortNr.ToString(),
      1 => BaudRate.ToString(),
      2 => Parity.ToString(),
      3 => DataBits.ToString(),
      4 => StopBits.ToString(),
      5 => Handshake.ToString(),
      _ => $"{Name}: Com{ComPortNr}, {BaudRate}Bd, {DataBits}-bits, parity={Parity}, stopBits={StopBits}, {Handshake}"
    };

    /// <summary>
    /// Indexes 0, 1 and 3 use int.Parse, which throws on text that is not a number, so values
    /// should pass ValidateParam first.
    /// </summary>
    public CfgUpdateFlags UpdateParam(int i, string str) {
      switch (i) {
        case 0:
          ComPortNr = int.Parse(str);
          return CfgUpdateFlags.HardwareChanged;
        case 1:
          BaudRate = int.Parse(str);
          return CfgUpdateFlags.HardwareChanged;
        case 2:
          Parity = Utils.GetParity(str, Parity.None);
          return CfgUpdateFlags.HardwareChanged;
        case 3:
          DataBits = int.Parse(str);
          return CfgUpdateFlags.HardwareChanged;
        case 4:
          StopBits = Utils.GetStopBits(str, StopBits.One);
          return CfgUpdateFlags.HardwareChanged;
        case 5:
          Handshake = Utils.GetHandshake(str, Handshake.None);
          return CfgUpdateFlags.HardwareChanged;
      }
      return CfgUpdateFlags.NoUpdate;
    }

    public bool ValidateParam(int i, string strValue, out string message) {
      message = string.Empty;
      switch (i) {
        case 0:
          // The port number must parse and be above zero; there is no upper bound.
          if (int.TryParse(strValue, out int n) && n > 0)
            return true;
          break;
        case 1: case 2: case 3: case 4: case 5:
          if (ParamValues(i).Contains(strValue))
            return true;
          break;
        default:
          message = "Invalid index";
          return false;
      }
      message = $"{ParamName(i)} is invalid";
      return false;
    }

    /// <summary>
    /// Copies only the six port settings into prms.
    /// </summary>
    private void CopyContentTo(ModbusCfg prms) {
      prms.ComPortNr = this.ComPortNr;
      prms.BaudRate = this.BaudRate;
      prms.Parity = this.Parity;
      prms.DataBits = this.DataBits;
      prms.StopBits = this.StopBits;
      prms.Handshake = this.Handshake;
    }

    public IParamsProvider Clone() {
      var prms = new ModbusCfg();
      CopyContentTo(prms);
      return prms;
    }

    public bool UpdateEmbeddedDbEntity() => true;

    /// <summary>
    /// Static serializer shared by GetSerializer and the Common factory's CreateFromDbEntity call.
    /// </summary>
    public static XmlSerializer Serializer =
      XmlSerializer.FromTypes([typeof(ModbusCfg)])[0];

  } // class ModbusCfg
