/*
 * Drives one Danfoss VLT frequency converter as a pump over a serial line, and reports whether it
 * is on from one bit of the main control board's route. Setpoint changes from the drawing and from
 * the UI bridge, and the IOperation sequence, all end in TurnOn or TurnOff. Those build a telegram
 * and park it in a one-slot outbox through SendData. The cyclic loop calls RunDeviceBefore to
 * collect and log replies and RunDeviceAfter to write the parked telegram. Initialize must run
 * first: it builds the state mask, subscribes to setpoint changes and opens the port when
 * debugging is off.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using log4net;
using SchematicDrawing;
using Dirichlet.Numerics;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.Danfoss.VLT2800
{
  public class Pump : ComponentBase, IDevice, IComponent, IOperation, IPumpFM, IPump, IValve, IDrawingItCmpntWithSetpoint, IDrawingItCmpnt
  {
    public override string ToString() => $"{ClassName}({Cfg.ToString(-1)})";

    #region Fields

    readonly PumpCfg pumpCfg;
    static readonly ILog log = LogManager.GetLogger(typeof(Pump));
    /// <summary>
    /// Last commanded speed in percent of full scale; the step methods keep it between 0 and 100,
    /// and 0 means off.
    /// </summary>
    double power;
    int bitNr;

    /// <summary>
    /// Single bit 1 &lt;&lt; BitNr tested against the control board route; UInt128 allows bit
    /// numbers 0 to 127.
    /// </summary>
    public UInt128 Mask;

    SerialPort serialPort;
    /// <summary>
    /// Together with dataToSend this forms a one-telegram outbox that SendData fills and
    /// RunDeviceAfter drains.
    /// </summary>
    bool dataToSendReady;
    byte[] dataToSend;
    StringBuilder responseBuilder;
    /// <summary>
    /// Operation recorded by TurnOnOp or TurnOffOp, with powerForOp holding its speed; None means
    /// no sequence step is pending.
    /// </summary>
    CurrentOp currentOp;
    double powerForOp;

    #endregion

    #region Properties from IValve
    public IDrawingItem DrawingItem => pumpCfg;
    public int Delay => pumpCfg.Delay;
    public ValveCategory Category => ValveCategory.Feeding;
    public IValve CoupledTo => null;
    public bool InvertCouple => false;
    public int LagOpening => 0;
    public int LagClosing => 0;
    #endregion

    #region Properties from IPump
    public double Power => power;
    #endregion

    #region Parameters from drawing
    public double SetpointVal
    {
      get { return power; }
      // A nonzero value is sent at once, but assigning 0 only stores it and sends no stop
      // telegram.
      set
      {
        power = value;
        if (power != 0) TurnOn(power);
      }
    }
    /// <summary>
    /// Steps up by 2 percentage points and caps at 100, e.g. 99 becomes 101 and then 100, then
    /// resends the speed.
    /// </summary>
    public void IncreaseSetpoint()
    {
      power += 2;
      if (power > 100) power = 100;
      TurnOn(power);
    }
    /// <summary>
    /// Steps down by 2; at or below zero the pump gets a stop telegram instead of a speed, e.g. 1
    /// becomes -1, then 0 and TurnOff.
    /// </summary>
    public void DecreaseSetpoint()
    {
      power -= 2;
      if (power <= 0)
      {
        power = 0;
        TurnOff();
      }
      else TurnOn(power);
    }
    #endregion

    /// <summary>
    /// E.g. BitNr 5 gives Mask 0x20, and any route with that bit set counts as on.
    /// </summary>
    public bool State => (StateMachine.ControlBoardMain.Route & Mask) != 0;

    public Pump() { }

    public Pump(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
    {
      pumpCfg = cfg as PumpCfg;
    }

    public override void Initialize()
    {
      // Checked here because State reads this board on every call.
      if (StateMachine.ControlBoardMain == null) throw new Exception("Control board is missing");

      bitNr = pumpCfg.BitNr;
      Mask = (UInt128)1 << bitNr;


      // Every pump receives every change event, so the name filter lets only the addressed pump
      // react.
      Bridge.SetpointChangeHandler += (object sndr, SetpointChangeArgs args) => {
        if (args.Name == Name)
        {
          if(args.Increase) IncreaseSetpoint(); 
          else DecreaseSetpoint();
        }
      };


      // Only DebugMode.None opens a real port; any other mode leaves serialPort null.
      if (pumpCfg.DebugLevel == DebugMode.None)
      {
        var portName = $"COM{pumpCfg.ComPortNr}";
        serialPort = new SerialPort(portName, pumpCfg.BaudRate, pumpCfg.Parity, pumpCfg.DataBits, pumpCfg.StopBits);
        serialPort.Handshake = Handshake.None;    // otherwise DSR/DTR is wrongly taken into account
        serialPort.Open();

        // The reply buffer is created only when a real port is opened.
        responseBuilder = new StringBuilder(40);
        log.FatalFormat("{0} initialized: {1}", Name, this);
      }
      else
      {
        serialPort = null;
        log.FatalFormat("{0} - Device simulated", Name);
      }
    }

    public void RunDeviceBefore()
    {
      // With SimulateSc there is no port to read from.
      if (pumpCfg.DebugLevel == DebugMode.SimulateSc) return;

      responseBuilder.Append(serialPort.ReadExisting());
      // Bytes accumulate across cycles until at least 8 have arrived; then the whole buffer is
      // logged as one reply and cleared, without splitting longer bursts.
      if (responseBuilder.Length >= 8)
      {
        var response = responseBuilder.ToString();
        responseBuilder.Clear();
        log.Info(Telegram.LogTelegram("Received ", response));
      }
    }

    private bool SendData(byte[] data)
    {
      // Only one telegram can wait at a time: while one is pending, the new data is not stored and
      // false is returned.
      if (dataToSendReady) return false;

      dataToSend = data;
      dataToSendReady = true;

      log.Info(Telegram.LogTelegram("Sending ", data));

      return true;
    }

    public void RunDeviceAfter()
    {
      // The pending flag is cleared even under SimulateSc, so simulated commands are consumed
      // without being written.
      if (dataToSendReady)
      {
        if (pumpCfg.DebugLevel != Common.DebugMode.SimulateSc)
        {
          serialPort.Write(dataToSend, 0, dataToSend.Length);
        }
        dataToSendReady = false;
      }
    }

    public void StopDevice()
    {
      // Null when the device was simulated.
      if (serialPort == null) return;
      serialPort.Close();
    }


    #region Commands

    public void StopDevice2()
    {
    }

    public void TurnOn(double powerArg)
    {
      log.DebugFormat("{0}.TurnOn({1})", Name, powerArg);
      power = powerArg;

      // Control word sent with the speed; it differs from the TurnOff word only in bit 0x40.
      ushort word0 = 1148;                  // 0x47C
      // Scales percent to the 0..16384 range and rounds half up, e.g. 50 % gives 8192.5 and so
      // 8192 (0x2000), and 100 % gives 16384 (0x4000).
      ushort word1 = (ushort)(short)(powerArg * 16384.0 / 100.0 + 0.5);
      byte[] data;

      if (pumpCfg.Protocol == PumpProtocol.Modbus)
      {
        #region DSO telegram
        // The Modbus setting builds a 13-byte telegram with each word low byte first; the last two
        // bytes are not set here.
        data = new byte[13];

        // set fwd bit
        data[0] = (byte)pumpCfg.BusAddress;             // 00Has to be set for addressing the drive.
        data[1] = 15;                                   // 00    p1102 defines which control word 1 bit is used for this function.
        data[2] = 0;                                    // 00
        data[3] = 0;                                    // 00    p1070 is used to route this main setpoint.
        data[4] = 0;                                    // 00
        data[5] = 32;                                   // 20    Len = 2 words
        data[6] = 4;                                    // 04    Two words (four bytes) follow

        // output value               
        data[7] = (byte)(word0 & 0xFF);      // 7C    Output value: Control word 47C; Release speed setpoint
        data[8] = (byte)((word0 >> 8) & 0xFF); // 04    . . .
        data[9] = (byte)(word1 & 0xFF);      // 80    Output value: Hz-value (% of 16384) floating point number
        data[10] = (byte)((word1 >> 8) & 0xFF); // 3F    . . . 


        Telegram.UpdateTelegramCRC(data);
        #endregion
      }
      else
      {
        // Other protocols get an 8-byte telegram with each word high byte first, closed by
        // UpdateTelegramChecksum; byte 7 is not set here.
        data = new byte[8];
        data[0] = 2;          // VLT
        data[1] = 6;          // Write holding register
        data[2] = (byte)pumpCfg.BusAddress;         // VLT address
        data[3] = (byte)((word0 >> 8) & 0xFF); //  VLT register address high
        data[4] = (byte)(word0 & 0xFF);      //  VLT register address low
        data[5] = (byte)((word1 >> 8) & 0xFF); //  Value high
        data[6] = (byte)(word1 & 0xFF);      //  Value low
               
        Telegram.UpdateTelegramChecksum(data);
      }

      // The result is ignored, so a command issued while another telegram is still pending is not
      // sent.
      SendData(data);
    }

    public void TurnOff()
    {
      log.DebugFormat("{0}.TurnOff()", Name);
      // Zeroed before sending so Power and SetpointVal read 0 at once.
      power = 0;

      ushort word0 = 1084;                  // 0x43C
      // The speed word is 0, so both layouts carry a zero setpoint along with the stop control
      // word.
      ushort word1 = 0;
      byte[] data;

      if (pumpCfg.Protocol == PumpProtocol.Modbus)
      {
        #region DSO telegram
        data = new byte[13];

        // reset fwd bit
        data[0] = (byte)pumpCfg.BusAddress;             // 00Has to be set for addressing the drive.
        data[1] = 15;                                   // 00    p1102 defines which control word 1 bit is used for this function.
        data[2] = 0;                                    // 00
        data[3] = 0;                                    // 00    p1070 is used to route this main setpoint.
        data[4] = 0;                                    // 00
        data[5] = 32;                                   // 20    Len = 2 words
        data[6] = 4;                                    // 04    Two words (four bytes) follow

        // output value               
        data[7] = (byte)(word0 & 0xFF);      // 3C    Output value: Control word 43C
        data[8] = (byte)((word0 >> 8) & 0xFF); // 04    . . .
        data[9] = (byte)(word1 & 0xFF);      // 00    Output value: Hz-value (% of 16384)
        data[10] = (byte)((word1 >> 8) & 0xFF); // 00    . . . 

        Telegram.UpdateTelegramCRC(data);
        #endregion
      }
      else
      {
        data = new byte[8];
        data[0] = 2;          // VLT
        data[1] = 6;          // Write holding register
        data[2] = (byte)pumpCfg.BusAddress;         // VLT address
        data[3] = (byte)((word0 >> 8) & 0xFF); //  VLT register address high
        data[4] = (byte)(word0 & 0xFF);      //  VLT register address low
        data[5] = (byte)((word1 >> 8) & 0xFF); //  Value high
        data[6] = (byte)(word1 & 0xFF);      //  Value low

        Telegram.UpdateTelegramChecksum(data);
      }

      SendData(data);
    }
    #endregion


    #region Sequence

    public enum CurrentOp
    {
      None,
      TurnOn,
      TurnOff
    }

    /// <summary>
    /// Only records the request, and nothing is sent until Start; throws if an earlier operation
    /// was not reset by Stop.
    /// </summary>
    public IOperation TurnOnOp(double powerArg)
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
      currentOp = CurrentOp.TurnOn;
      powerForOp = powerArg;
      return this;
    }
    public IOperation TurnOffOp()
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
      currentOp = CurrentOp.TurnOff;
      return this;
    }

    public void Start()
    {
      // CurrentOp.None also falls through to TurnOff, so Start without a prepared operation stops
      // the pump.
      switch (currentOp)
      {
        case CurrentOp.TurnOn:
          TurnOn(powerForOp);
          break;
        case CurrentOp.TurnOff:
        default:
          TurnOff();
          break;
      }
    }

    /// <summary>
    /// Completes at once: Start has already queued the telegram, and no reply is awaited.
    /// </summary>
    public Event Run()
    {
      return Event.TurnPumpOnOffDone;
    }

    public void Stop()
    {
      // Resetting to None is what allows the next TurnOnOp or TurnOffOp.
      currentOp = CurrentOp.None;
    }

    #endregion



  }
}
