/*
 * Reads temperature, relative humidity and pressure from one Modbus slave under a Common.Modbus
 * parent, and hands them to process data, the schematic drawing and sequence operations.
 * Initialize must run first: it finds the parent, registers this slave's address and takes a
 * polling ticket. When the ticket's turn comes, RunDeviceAfter sends a register read, and
 * RunDeviceBefore decodes one queued reply into the shared reading fields.
 */
using System;
using System.Collections.Generic;
using Common;

namespace MELSAVIA.Rig.Modbus.Ambient.Comet;

using log4net;
using GenericDevices;
using Boxes;
using Generic;

public class Ambient : ComponentBase, IDevice, IOperation, IAmbient, SchematicDrawing.IDrawingItCmpntWithMeasuredVal {

  private static readonly ILog log = LogManager.GetLogger(typeof(Ambient));
  private readonly AmbientCfg ambientCfg;
  private Common.Modbus modbus; // parent
  private double temperature, pressure, humidity; // measurement values
  private int msrmntTimeStamp; // in ticks
  // modbus polling control:
  private int ticketNumber;
  // operation
  private DoubleBox tempBox, pressureBox, humiBox;

  public override string ToString() => $"{ClassName}({Cfg.ToString(-1)})";

  // parameters
  private Unit TempUnit => ambientCfg.TempUnit;
  /// <summary>
  /// Limits and defaults are kept in the configured unit and converted here with ConvertFrom, while
  /// AltString converts back with ConvertTo.
  /// </summary>
  private double TempLimLo => Units.ConvertFrom(TempUnit, ambientCfg.TempLimLo);
  private double TempLimHi => Units.ConvertFrom(TempUnit, ambientCfg.TempLimHi);
  private double DefaultTemperature => Units.ConvertFrom(TempUnit, ambientCfg.DefaultTemp);
  private Unit PressureUnit => ambientCfg.PressureUnit;
  private double PressureLimLo => Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimLo);
  private double PressureLimHi => Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimHi);
  private double DefaultPressure => Units.ConvertFrom(PressureUnit, ambientCfg.DefaultPressure);
  private Unit HumiUnit => ambientCfg.HumiUnit;
  private double HumiLimLo => Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimLo);
  private double HumiLimHi => Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimHi);
  private double DefaultHumidity => Units.ConvertFrom(HumiUnit, ambientCfg.DefaultHumi);

  public SchematicDrawing.IDrawingItem DrawingItem => ambientCfg;

  public bool MsrmntAvailable => true;

  public double MeasuredVal => temperature;

  /// <summary>
  /// ambientCfg.Format takes {0} for temperature, {1} for pressure and {2} for humidity, each in
  /// its configured unit.
  /// </summary>
  public string AltString => string.Format(ambientCfg.Format,
    Units.ConvertTo(TempUnit, temperature),
    Units.ConvertTo(PressureUnit, pressure),
    Units.ConvertTo(HumiUnit, humidity));

  public Ambient() {
  }

  public Ambient(IComponentCfg cfg, IList<IComponent> components) : base(cfg) {
    ambientCfg = cfg as AmbientCfg;
  }

  public override void Initialize() {
    // The lookup is by name and the cast is an 'as' cast, so a missing parent and a parent of
    // another type both reach the exception below.
    modbus = MelsaviaComponents.FindComponent(ambientCfg.ParentName) as Common.Modbus;
    if (modbus == null)
      throw new Exception($"Cannot find {Name} parent");
    temperature = DefaultTemperature;
    pressure = DefaultPressure;
    humidity = DefaultHumidity;
    msrmntTimeStamp = 0;
    modbus.ComponentNames[ambientCfg.ModbusAddress] = Name;
    ticketNumber = modbus.RegisterForPolling();
    log.FatalFormat("{0} initialized: {1}", Name, this);
  }

  public void RunDeviceBefore() {
    // Only one reply is dequeued per call, and any further replies for this address stay queued.
    if (modbus.ReceivedTelegrams[ambientCfg.ModbusAddress].Count > 0) {
      byte[] telegram = modbus.ReceivedTelegrams[ambientCfg.ModbusAddress].Dequeue();
      // A reply to a read of 4 registers has the address, function 3, byte count 8, eight data
      // bytes and two trailing bytes, 13 bytes in all. Any other telegram is dropped.
      if (telegram.Length == 13 && telegram[1] == 3 && telegram[2] == 8) {
        // The cast to short makes the first register signed. For example, 0xFF 0x9C gives -100, or
        // -10.0 degrees, and 0x00 0xFA gives 25.0.
        int ia = (short)(telegram[3] * 256 + telegram[4]);
        temperature = ia / 10.0;
        ia = telegram[5] * 256 + telegram[6];
        humidity = ia / 10.0;
        // Bytes 7 and 8, the third register, are skipped. Pressure is the fourth register divided
        // by 10000: 10130 gives 1.013, which the log shows as 1013 mbar.
        ia = telegram[9] * 256 + telegram[10];
        pressure = ia / 10000.0;
        msrmntTimeStamp = StateMachine.Time;
        UpdateProcessData(temperature, pressure, humidity);
        log.InfoFormat("Ambient: temperature = {0:F1} C, humidity = {1:F1} %, pressure = {2:F0} mbar",
          temperature, humidity, 1000.0 * pressure);
      }
    }
  }

  public void RunDeviceAfter() {
    // A request is built only when the parent's polling reaches this ticket.
    if (modbus.IsMyTurn(ticketNumber)) {
      ushort msgStartAddr = 0x30;
      ushort nRegs = 4;
      byte[] message = new byte[8];
      message[0] = (byte)ambientCfg.ModbusAddress;
      message[1] = 3;
      message[2] = (byte)(msgStartAddr / 256);
      message[3] = (byte)(msgStartAddr % 256);
      message[4] = (byte)(nRegs / 256);
      message[5] = (byte)(nRegs % 256);
      modbus.SendMessage(message, Name);
    }
  }

  public void StopDevice() {
  }

  public void StopDevice2() {
  }

  private void UpdateProcessData(double temperature, double pressure, double humidity) {
    Sequences.ProcessData.AmbTemp.Val = temperature;
    Sequences.ProcessData.AmbPress.Val = pressure;
    Sequences.ProcessData.AmbHumi.Val = humidity;
  }

  // Factory methods

  public IOperation ReadAmbientOp(DoubleBox temperature, DoubleBox pressure, DoubleBox humidity) {
    // The boxes are stored on the component itself, so a later ReadAmbientOp call replaces them
    // for anyone holding the returned operation.
    tempBox = temperature;
    pressureBox = pressure;
    humiBox = humidity;
    return this;
  }

  // IOperation (continue)

  public void Start() {
    if (tempBox != null)
      tempBox.Val = temperature;
    if (pressureBox != null)
      pressureBox.Val = pressure;
    if (humiBox != null)
      humiBox.Val = humidity;
  }

  /// <summary>
  /// The operation ends on its first Run. It copies the latest readings into the non-null boxes and
  /// returns AmbientDone at once.
  /// </summary>
  public Event Run() {
    if (tempBox != null)
      tempBox.Val = temperature;
    if (pressureBox != null)
      pressureBox.Val = pressure;
    if (humiBox != null)
      humiBox.Val = humidity;
    return Event.AmbientDone;
  }

  public void Stop() {
  }

} // class Ambient
