namespace MELSAVIA.Rig.Modbus.TempMeter.Cydaren;

using log4net;

using System;
using System.Collections.Generic;

using global::Common;
using Generic;
using GenericDevices;
using Boxes;

/// <summary>
/// Temperaturemeter using Cydaren protocol
/// </summary>
public class TempMeter : ComponentBase, ITempMeter
{
    /// <summary>
    /// Log4Net logging
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(TempMeter));

    /// <summary>
    /// Cfg.ToString(-1) prints the name, the parent ("-" if empty) and the address.
    /// </summary>
    public override string ToString()
    {
        return $"{ClassName}({Cfg.ToString(-1)})";
    }

    #region ITempMeter Implementation ===========================================
    /// <summary>
    /// Drawing pane data
    /// </summary>
    public SchematicDrawing.IDrawingItem DrawingItem => tempMtrCfg;

    #endregion

    #region IDrawingItem_MeasuredVal Implementation ======================
    /// <summary>
    /// True if the meter can provide last measured value
    /// </summary>
    public bool MsrmntAvailable => true;

    /// <summary>
    /// Last measured value which can be displayed in double, string combo
    /// </summary>
    public double MeasuredVal { get { return receivedTemp; } }

    /// <summary>
    /// The limits are kept in the config's MsrdUnit and converted for the display bar.
    /// </summary>
    public double MsrdValLimLo => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimLo);

    public double MsrdValLimHi => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimHi);

    public string MsrdFormat => tempMtrCfg.MsrdFormat;

    public Unit MsrdUnit => tempMtrCfg.MsrdUnit;

    public string AltString => string.Empty;
    #endregion

    #region Component implementation ========================================
    /// <summary>
    /// This is null if the config passed in is not a TempMeterCfg.
    /// </summary>
    private readonly TempMeterCfg tempMtrCfg;

    /// <summary>
    /// Parent communication controller
    /// </summary>
    private MELSAVIA.Rig.Modbus.Common.Modbus modbus;

    /// <summary>
    /// Temperature received from the device
    /// </summary>
    private double receivedTemp;
    /// <summary>
    /// Round-robin ticket in Modbus to run this instrument
    /// </summary>
    private int ticketNumber;

    /// <summary>
    /// The parameterless constructor leaves the config null and is only used for factory dummies.
    /// </summary>
    public TempMeter() { }

    /// <summary>
    /// Initializes a new insance for serial devices with configuration
    /// </summary>
    /// <param name="cfg">Configuration</param>
    /// <param name="components"></param>
    public TempMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
    {
        // The parent is resolved later in Initialize, so component order at construction does not
        // matter.
        tempMtrCfg = cfg as TempMeterCfg;
    }

    /// <summary>
    /// Find parent objects and registers myself at the proper
    /// polling location within the parent object
    /// </summary>
    public override void Initialize()
    {
        // A missing parent or a non-Modbus parent stops initialization with an exception.
        var cmpnt = MelsaviaComponents.FindComponent(tempMtrCfg.ParentName);
        modbus = cmpnt as MELSAVIA.Rig.Modbus.Common.Modbus;
        if (modbus == null) {
            throw new Exception("Cannot find " + Name + " parent");
        }

        // The name is registered for this address so the bus can attribute telegrams; two devices
        // on one address would overwrite each other.
        modbus.ComponentNames[tempMtrCfg.ModbusAddress] = Name;
        // Registration happens even in debug modes; RunDeviceAfter is what suppresses sending.
        ticketNumber = modbus.RegisterForPolling();
        log.FatalFormat("{0} initialized: {1}", Name, this);
    }
    #endregion

    #region IDevice Implementation ===========================================
    /// <summary>
    /// Read response from the device about 
    /// the measured value
    /// </summary>
    public void RunDeviceBefore()
    {
        #region process input from the telegram queue
        // Replies are dequeued one per cycle for this device's address only.
        var msgQueue = modbus.ReceivedTelegrams[tempMtrCfg.ModbusAddress];
        if (msgQueue.Count > 0)
        {
            var message = msgQueue.Dequeue();

            // A two-register read reply is 9 bytes: address, function 4, byte count 4, four data
            // bytes and a CRC.
            if (message.Length == 9 && message[1] == 0x04 && message[2] == 4)
            {
                // restore bytes into correct order
                byte b1 = message[3];
                // The device sends the float most-significant byte first, while BitConverter on
                // x86 expects least-significant first, so the four bytes are reversed.
                byte b2 = message[4];
                byte b3 = message[5];
                byte b4 = message[6];
                message[3] = b4;
                message[4] = b3;
                message[5] = b2;
                message[6] = b1;
                // The value is widened from a 32-bit float to double.
                receivedTemp = BitConverter.ToSingle(message, 3);
                
                log.WarnFormat("Temperature: {0}={1}°C", 
                    Name, receivedTemp.ToString("F1"));
            }
        }
        #endregion
    }

    /// <summary>
    /// Transmit command to the device whenever
    /// the modbus is idle
    /// </summary>
    public void RunDeviceAfter()
    {
        // A request is sent only on this meter's turn and never in either debug mode.
        if (tempMtrCfg.DebugLevel == DebugMode.DebugAllWOHW
            || tempMtrCfg.DebugLevel == DebugMode.DebugLimApi
            || !modbus.IsMyTurn(ticketNumber))
            return;

        // request the value
        modbus.SendMessage(
            (byte)tempMtrCfg.ModbusAddress, // address of the temperature meter device
            0x04,                           // read input registers
            0, 2, Name                      // read temperature from register 0:2
            );
    }

    /// <summary>
    /// No action to take
    /// </summary>
    public void StopDevice() { }

    /// <summary>
    /// No dependent components to stop.
    /// </summary>
    public void StopDevice2() { }

    /// <summary>
    /// In Normal mode the calibration corrections are applied; simulation returns a fixed 20 °C;
    /// any other mode returns 0.
    /// </summary>
    public double ReadTemperature()
    {
        switch (Cfg.DebugLevel)
        {
            case DebugMode.Normal:
                {
                    return Config.Entities.MeasurementCorrection.CorrectedValue(receivedTemp, Corrections);
                }
            case DebugMode.DebugAllWOHW:
                return 20;
        }
        return 0;
    }

    public IOperation ReadTempOp(ref DoubleBox tempBox)
    {
        return new ReadTempOp(this, ref tempBox);
    }

    public IOperation ReadTempOp(ref DoubleBox tempBox, Event tempDone)
    {
        return new ReadTempOp(this, ref tempBox, tempDone);
    }
    #endregion
}
