namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;

using log4net;

using System;
using System.Collections.Generic;

using Generic;
using global::Common;
using GenericDevices;
using Boxes;

/// <summary>
/// Ultrasound Level Meter with integrated temperature sensor
/// </summary>
public class LevelMeter : ComponentBase, ILevelMeter
{
    /// <summary>
    /// Log4Net logging
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(LevelMeter));

    /// <summary>
    /// Cfg.ToString(-1) takes the default branch of the per-parameter switch, which prints the
    /// Modbus address as a summary.
    /// </summary>
    public override string ToString()
    {
        return $"{ClassName}({Cfg.ToString(-1)})";
    }

    #region ILevelMeter Implementation ===========================================
    /// <summary>
    /// Drawing pane data
    /// </summary>
    public SchematicDrawing.IDrawingItem DrawingItem => myCfg;
    /// <summary>
    /// Last read Level in units [mm]
    /// </summary>
    public double Level => level;
    /// <summary>
    /// True if the level meter can provide last measured value
    /// </summary>
    public bool MsrmntAvailable => true;
    #endregion

    #region IDrawingItem_MeasuredVal Implementation ======================
    /// <summary>
    /// Last measured value which can be displayed in double, string combo
    /// </summary>
    public double MeasuredVal => level;

    /// <summary>
    /// The limits are stored in the config in MsrdUnit and converted here for display on the
    /// schematic.
    /// </summary>
    public double MsrdValLimLo => Units.ConvertFrom(MsrdUnit, myCfg.MsrdValLimLo);

    public double MsrdValLimHi => Units.ConvertFrom(MsrdUnit, myCfg.MsrdValLimHi);

    public string MsrdFormat => myCfg.MsrdFormat;

    public Unit MsrdUnit => myCfg.MsrdUnit;

    /// <summary>
    /// Alternate string to display instead of MeasuredVal
    /// </summary>
    public string AltString => string.Empty;
    #endregion

    #region Component implementation ========================================
    /// <summary>
    /// This is null when the config passed to the constructor is not a LevelMeterCfg, and every
    /// later member dereferences it.
    /// </summary>
    private readonly LevelMeterCfg myCfg;

    /// <summary>
    /// The parameterless constructor leaves myCfg null, so this instance must not be initialized or
    /// polled.
    /// </summary>
    public LevelMeter() { }

    /// <summary>
    /// Initializes a new insance for serial devices with configuration
    /// </summary>
    /// <param name="cfg">Configuration</param>
    /// <param name="components"></param>
    public LevelMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
    {
        myCfg = cfg as LevelMeterCfg;
    }


    /// <summary>
    /// Finds the parent modbus and registers for polling,
    /// or sets simulated values in simulation mode
    /// </summary>
    public override void Initialize()
    {
        // The parent must already be registered under ParentName and must be a Modbus; otherwise
        // initialization stops with an exception.
        var cmpnt = MelsaviaComponents.FindComponent(myCfg.ParentName);
        modbus = cmpnt as MELSAVIA.Rig.Modbus.Common.Modbus;
        if (modbus == null)
        {
            throw new Exception("Cannot find " + Name + " parent");
        }

        // In hardware-free simulation the meter never registers for polling, so it gets no ticket
        // and never sends.
        if (myCfg.DebugLevel == DebugMode.DebugAllWOHW)
        {
            // These are fixed simulated readings: 200 mm distance, empty tank and 20 °C.
            distance = 200;
            level = 0;
            percentage = 0;
            temperature = 20;
            state = 0;
            msrmntTimeStamp = StateMachine.Time;
            log.FatalFormat("{0} simulated: {1}", Name, this);
            return;
        }

        // The ticket decides when IsMyTurn lets this meter send in the Modbus round-robin.
        ticketNumber = modbus.RegisterForPolling();

        log.FatalFormat("{0} initialized: {1}", Name, this);
    }
    #endregion

    #region ILevelMeter Implementation

    /// <summary>
    /// Return last read digital level value
    /// </summary>
    /// <returns>Level in [mm]</returns>
    public double ReadLevel()
    {
        return level;
    }

    /// <summary>
    /// Returns the last received temperature
    /// </summary>
    /// <returns></returns>
    public double ReadTemperature()
    {
        return temperature;
    }

    /// <summary>
    /// Returns an operation which reads the last received level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public IOperation ReadLevelOp(ref DoubleBox level)
    {
        return new ReadLevelOp(this, ref level);
    }

    /// <summary>
    /// Returns an operation which reads the last received level
    /// and waits if it is not stable
    /// </summary>
    /// <param name="level"></param>
    /// <param name="sdev"></param>
    /// <returns></returns>
    public IOperation ReadStableLevelOp(ref DoubleBox level, double sdev)
    {
        return new ReadStableLevelOp(this, ref level, sdev);
    }

    /// <summary>
    /// No manual read operation is provided; callers receive null.
    /// </summary>
    public IOperation ManualReadLevelOp(ref DoubleBox level)
    {
        return null;
    }

    /// <summary>
    /// Return an operation which reads the last received temperature
    /// </summary>
    /// <param name="temperature"></param>
    /// <returns></returns>
    public IOperation ReadTempOp(ref DoubleBox temperature)
    {
        return new ReadTempOp(this, ref temperature);
    }

    /// <summary>
    /// Returns an operation which reads the last received temperature
    /// </summary>
    /// <param name="temperature"></param>
    /// <param name="eventDone"></param>
    /// <returns></returns>
    public IOperation ReadTempOp(ref DoubleBox temperature, Event eventDone)
    {
        return new ReadTempOp(this, ref temperature, eventDone);
    }
    #endregion

    #region Private fields ===================================================
    /// <summary>
    /// The attached modbus device to communicate with
    /// </summary>
    private MELSAVIA.Rig.Modbus.Common.Modbus modbus;
    /// <summary>
    /// Distance to the water surface
    /// </summary>
    private double distance;
    /// <summary>
    /// Level of the water
    /// </summary>
    private double level;
    /// <summary>
    /// Percentage of tank fullness
    /// </summary>
    private double percentage;
    /// <summary>
    /// Temperature of the sensor
    /// </summary>
    private double temperature;
    /// <summary>
    /// State reported by the device
    /// </summary>
    private UInt16 state;
    /// <summary>
    /// Time stamp of the last measurement
    /// </summary>
    private int msrmntTimeStamp;
    /// <summary>
    /// Round-robin ticket in Modbus to run this instrument
    /// </summary>
    private int ticketNumber;
    #endregion
    #region IDevice Implementation ===========================================
    /// <summary>
    /// Read response from the device about 
    /// the measured value
    /// </summary>
    public void RunDeviceBefore()
    {
        // Both debug modes skip the bus but still refresh the timestamp, so the last values stay
        // current.
        switch (myCfg.DebugLevel)
        {
            case DebugMode.DebugAllWOHW:
            case DebugMode.DebugLimApi:
                msrmntTimeStamp = StateMachine.Time;
                return;
        }

        // Replies are queued per slave address, so this meter only consumes telegrams sent back
        // from its own address.
        var msgQueue = modbus.ReceivedTelegrams[myCfg.ModbusAddress];
        if (msgQueue.Count > 0)
        {
            var message = msgQueue.Dequeue();

            // A reply to a 5-register read is 15 bytes: address, function 3, byte count 10, ten
            // data bytes and a two-byte CRC.
            if (message.Length == 15 && message[1] == 0x03 && message[2] == 10)
            {
                // Registers are big-endian, high byte first; for example 0x01,0x2C gives 1*256 +
                // 44 = 300 mm.
                double distance = message[3] * 256 + message[4];
                double level = message[5] * 256 + message[6];
                double percentage = message[7] * 256 + message[8];
                double temperature = message[9] * 256 + message[10];
                UInt16 state = (UInt16)(message[11] * 256 + message[12]);
                var msg = string.Format("dist={0} mm level={1} mm, %={2} %, temp={3} °C, state={4}",
                    distance, level, percentage, temperature, state);
                // A zero distance is treated as no valid echo, so the previous readings are kept
                // while the line is still logged.
                if (distance > 0)
                {
                    this.distance = distance;
                    this.level = level;
                    this.percentage = percentage;
                    this.temperature = temperature;
                    this.state = state;
                }
                log.Debug(msg);
            }
        }
    }

    /// <summary>
    /// Transmit command to the device whenever
    /// the modbus is idle
    /// </summary>
    public void RunDeviceAfter()
    {
        // A request is sent only on this meter's polling turn and never in either debug mode.
        if (myCfg.DebugLevel == DebugMode.DebugAllWOHW
            || myCfg.DebugLevel == DebugMode.DebugLimApi
            || !modbus.IsMyTurn(ticketNumber))
            return;

        // This reads holding registers 100 to 104, one each for distance, level, percentage,
        // temperature and state.
        ushort register = 100;
        ushort numOfRegisters = 5;
        // Bytes 6 and 7 stay zero here; the CRC is left to SendMessage.
        byte[] msg = new byte[8];
        msg[0] = (byte)myCfg.ModbusAddress;
        msg[1] = 3;
        msg[2] = (byte)(register >> 8);
        msg[3] = (byte)(register & 0xFF);
        msg[4] = (byte)(numOfRegisters >> 8);
        msg[5] = (byte)(numOfRegisters & 0xFF);
        modbus.SendMessage(msg, Name);
    }

    /// <summary>
    /// No action to take
    /// </summary>
    public void StopDevice() { }

    /// <summary>
    /// No dependent components to stop.
    /// </summary>
    public void StopDevice2() { }
    #endregion
}
