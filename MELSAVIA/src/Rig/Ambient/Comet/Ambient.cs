/*
 * Reads temperature, humidity and pressure from a serial device and hands them to the rest of the
 * rig. Initialize loads the configured defaults and opens the port only when the config's
 * DebugLevel is Off; otherwise those defaults simply stay as the readings. RunDeviceAfter sends a
 * fixed 8-byte request on ticks where StateMachine.Time is a multiple of 10, and RunDeviceBefore
 * later reads the 13-byte reply, decodes it into the three fields and copies them to
 * Sequences.ProcessData. ReadAmbientOp binds three DoubleBox targets that Start and Run fill from
 * the same fields, and a serial exception drops the port so both run methods go idle.
 */
using System;
using System.IO.Ports;
using Common;
using log4net;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Ambient.Comet
{
    public class Ambient : ComponentBase, IDevice, IOperation, GenericDevices.IAmbient, IDrawingItCmpntWithMeasuredVal
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Ambient));
        public override string ToString()
        {
            // Passes -1, an index outside the parameter range, so a config's ToString(int) such as
            // AmbientCfg's falls to its one-line summary of name, position and port settings.
            return string.Format("{0}({1})", this.ClassName, this.Cfg.ToString(-1));
        }

        private readonly AmbientCfg ambientCfg;
        /// <summary>
        /// Null when simulated or after a read or write failure; every serial use checks it first.
        /// </summary>
        private SerialPort serialPort;

        /// <summary>
        /// Start from the configured defaults passed through Units.ConvertFrom and are overwritten
        /// by decoded telegrams; AltString passes them through Units.ConvertTo before formatting.
        /// </summary>
        private double temperature;
        private double pressure;
        private double humidity;
        private int msrmntTimeStamp;

        // Conveniences
        private Unit TempUnit { get { return ambientCfg.TempUnit; } }

        private double TempLimLo { get { return Units.ConvertFrom(TempUnit, ambientCfg.TempLimLo); } }

        private double TempLimHi { get { return Units.ConvertFrom(TempUnit, ambientCfg.TempLimHi); } }

        private double DefaultTemperature { get { return Units.ConvertFrom(TempUnit, ambientCfg.DefaultTemp); } }

        private Unit PressureUnit { get { return ambientCfg.PressureUnit; } }

        private double PressureLimLo { get { return Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimLo); } }

        private double PressureLimHi { get { return Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimHi); } }

        private double DefaultPressure { get { return Units.ConvertFrom(PressureUnit, ambientCfg.DefaultPressure); } }

        private Unit HumiUnit { get { return ambientCfg.HumiUnit; } }

        private double HumiLimLo { get { return Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimLo); } }

        private double HumiLimHi { get { return Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimHi); } }

        private double DefaultHumidity { get { return Units.ConvertFrom(HumiUnit, ambientCfg.DefaultHumi); } }

        // implements SchematicDrawing.IDrawingItCmpntWithMeasuredVal ///////
        public IDrawingItem DrawingItem { get { return ambientCfg; } }
        /// <summary>
        /// Always true, so the drawing shows the temperature even while it is still the default
        /// value.
        /// </summary>
        public bool MsrmntAvailable { get { return true; } }
        public double MeasuredVal { get { return temperature; } }
        //////////////////////////////////////////////////////////////////

        public string AltString
        {
            get
            {
                // The format's placeholders 0, 1 and 2 receive temperature, pressure and humidity;
                // a format such as "{0:F1} °C\n{1:F0} hPa\n{2:F0} R%" yields three lines.
                return string.Format(ambientCfg.Format, Units.ConvertTo(TempUnit, temperature), Units.ConvertTo(PressureUnit, pressure), Units.ConvertTo(HumiUnit, humidity));
            }
        }

        private DoubleBox tempBox;
        private DoubleBox pressureBox;
        private DoubleBox humiBox;

        /// <summary>
        /// Leaves ambientCfg null, so any member that reads the configuration throws on this
        /// instance.
        /// </summary>
        public Ambient()
        { }

        public Ambient(IComponentCfg cfg)
            : base(cfg)
        {
            // A config of another type makes this null, and Initialize then throws at the first
            // default it reads.
            ambientCfg = cfg as AmbientCfg;
            log.Warn(this.ToString());
        }

        public override void Initialize()
        {
            temperature = DefaultTemperature;
            pressure = DefaultPressure;
            humidity = DefaultHumidity;
            msrmntTimeStamp = 0;

            if (ambientCfg.DebugLevel == DebugMode.Off)
            { // communicate with the device
                // Port number 6 gives "COM6".
                string portName = "COM" + ambientCfg.ComPortNr.ToString();
                serialPort = new SerialPort(portName, ambientCfg.BaudRate, ambientCfg.Parity, ambientCfg.DataBits, ambientCfg.StopBits);
                serialPort.Handshake = ambientCfg.Handshake;
                serialPort.Open();
                if (ambientCfg.SetDtrToOne) { serialPort.DtrEnable = true; }
                log.FatalFormat("{0} - Device successfully initialized", this.Name);
            }
            else
            {
                serialPort = null;
                log.FatalFormat("{0} - Device simulated", this.Name);
            }
        }

        public void RunDeviceBefore()
        {
            if (ambientCfg.DebugLevel == DebugMode.Off && serialPort != null)
            {
                try
                {
                    int n = serialPort.BytesToRead;
                    // Nothing is read until at least 13 bytes are waiting; smaller amounts stay
                    // buffered for a later cycle.
                    if (n >= 13)
                    { // received
                        // The whole buffer is drained, so if more than 13 bytes piled up they are
                        // all consumed and then rejected by the length check below.
                        byte[] telegram = new byte[n];
                        for (int i = 0; i < n; i++)
                        {
                            telegram[i] = (byte)serialPort.ReadByte();
                        }
                        log.Debug(Telegram.LogTelegram("Received ", telegram));
                        // Only an exact 13-byte telegram starting 0x01 0x03 0x08 with a matching
                        // CRC is decoded; anything else is only logged, and the previous values
                        // remain.
                        if ((n == 13) && (telegram[0] == 0x01) && (telegram[1] == 0x03) && (telegram[2] == 0x08) && Telegram.VerifyTelegramCRC(telegram))
                        {
                            int v;
                            // Each value is a big-endian 16-bit word in tenths: bytes 0x00 0xFA
                            // give 250, i.e. 25.0. Bytes 7 and 8 are skipped.
                            v = telegram[3] * 256 + telegram[4];
                            temperature = v / 10.0;
                            v = telegram[5] * 256 + telegram[6];
                            humidity = v / 10.0;
                            v = telegram[9] * 256 + telegram[10];
                            // Pressure is scaled by 10000: bytes 0x27 0x92 give 10130, so pressure
                            // is 1.013 and the log shows 1013 mbar.
                            pressure = v / 10000.0;
                            msrmntTimeStamp = StateMachine.Time;
                            UpdateProcessData(temperature, pressure, humidity);
                            log.InfoFormat("Ambient: temperature = {0:F1} C, humidity = {1:F1} %, pressure = {2:F0} mbar", temperature, humidity, 1000 * pressure);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Switches the component to Absent and drops the port reference, so later
                    // calls skip all serial work; the port is not closed here.
                    DebugLevel = DebugMode.Absent;
                    serialPort = null;
                    log.FatalFormat("Ambient: Serial port read failure : {0}", ex.Message);
                    if (ex.InnerException != null) { log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message); }
                }
            }
        }

        public void RunDeviceAfter()
        {
            // A request goes out only when StateMachine.Time is divisible by 10, e.g. at 0, 10 and
            // 20; RunDeviceBefore picks up the reply on a later cycle.
            if ((ambientCfg.DebugLevel == DebugMode.Off) && (serialPort != null) && ((StateMachine.Time % 10) == 0))
            {
                try
                {
                    // Address and count are sent high byte first, e.g. 48 becomes 0x00 0x30.
                    UInt16 address = 48;
                    UInt16 count = 4;
                    byte[] telegram = new byte[8];
                    telegram[0] = 0x01;
                    telegram[1] = 0x03;
                    telegram[2] = (byte)(address >> 8);
                    telegram[3] = (byte)(address & 0x00FF);
                    telegram[4] = (byte)(count >> 8);
                    telegram[5] = (byte)(count & 0x00FF);
                    Telegram.UpdateTelegramCRC(telegram);
                    log.Debug(Telegram.LogTelegram("Sending ", telegram));
                    serialPort.Write(telegram, 0, telegram.Length);
                }
                catch (Exception ex)
                {
                    DebugLevel = DebugMode.Absent;
                    serialPort = null;
                    log.FatalFormat("Ambient: Serail port read failure : {0}", ex.Message);
                    if (ex.InnerException != null) { log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message); }
                }
            }
        }

        public void StopDevice()
        {
            if ((serialPort != null) && serialPort.IsOpen) { serialPort.Close(); }
        }

        /// <summary>
        /// Publishes the values as given, without unit conversion, to the shared process data.
        /// </summary>
        void UpdateProcessData(double temperature, double pressure, double humidity)
        {
            Sequences.ProcessData.AmbTemp.Val = temperature;
            Sequences.ProcessData.AmbPress.Val = pressure;
            Sequences.ProcessData.AmbHumi.Val = humidity;
        }

        /// <summary>
        /// The parameters shadow the fields of the same names; only the box references are stored,
        /// and this component itself is returned as the operation to run.
        /// </summary>
        public IOperation ReadAmbientOp(DoubleBox temperature, DoubleBox pressure, DoubleBox humidity)
        {
            tempBox = temperature;
            pressureBox = pressure;
            humiBox = humidity;
            return this;
        }

        public void StopDevice2()
        { }

        public void Start()
        {
            // A null box is skipped, so callers may bind only some of the three values.
            if (tempBox != null) { tempBox.Val = temperature; }
            if (pressureBox != null) { pressureBox.Val = pressure; }
            if (humiBox != null) { humiBox.Val = humidity; }
        }

        public Event Run()
        {
            if (tempBox != null) { tempBox.Val = temperature; }
            if (pressureBox != null) { pressureBox.Val = pressure; }
            if (humiBox != null) { humiBox.Val = humidity; }
            // Completes in one call: the boxes receive the latest stored readings, not a fresh
            // measurement.
            return Event.AmbientDone;
        }

        public void Stop() { }
    }
}
