/*
 * Reads temperature, humidity and pressure from a serial ambient sensor, keeps the latest values,
 * and pushes them into the shared process data. Initialize loads the configured defaults, and
 * opens the port only when DebugLevel is Off. RunDeviceBefore is polled each cycle: it appends
 * whatever text has arrived and parses a record once at least 22 characters are buffered.
 * ReadAmbientOp binds three boxes, and Start and Run copy the current values into them. A read
 * failure switches the component to the static model.
 */
using System;
using Common;
using System.IO.Ports;
using System.Globalization;
using System.Text;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Ambient.Torladex
{
    public class Ambient : ComponentBase, IDevice, IOperation, IAmbient, SchematicDrawing.IDrawingItCmpntWithMeasuredVal
    {
        /// <summary>
        /// The same log is shared by every Ambient instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Ambient));
        private readonly AmbientCfg ambientCfg;

        private SerialPort serialPort;
        private StringBuilder measurementBuilder;

        private double temperature;
        private double pressure;
        private double humidity;

        private int msrmntTimeStamp;

        private MELSAVIA.Boxes.DoubleBox tempBox;
        private MELSAVIA.Boxes.DoubleBox pressureBox;
        private MELSAVIA.Boxes.DoubleBox humiBox;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Each limit and default is converted from the configured unit into the internal unit with
        /// Units.ConvertFrom; AltString converts the values back with Units.ConvertTo for display.
        /// </summary>
        private Unit TempUnit          { get { return ambientCfg.TempUnit; } }
        private double TempLimLo       { get { return Units.ConvertFrom(TempUnit, ambientCfg.TempLimLo); } }
        private double TempLimHi       { get { return Units.ConvertFrom(TempUnit, ambientCfg.TempLimHi); } }
        private double DefaultTemperature { get { return Units.ConvertFrom(TempUnit, ambientCfg.DefaultTemp); } }
        private Unit PressureUnit      { get { return ambientCfg.PressureUnit; } }
        private double PressureLimLo   { get { return Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimLo); } }
        private double PressureLimHi   { get { return Units.ConvertFrom(PressureUnit, ambientCfg.PressureLimHi); } }
        private double DefaultPressure { get { return Units.ConvertFrom(PressureUnit, ambientCfg.DefaultPressure); } }
        private Unit HumiUnit          { get { return ambientCfg.HumiUnit; } }
        private double HumiLimLo       { get { return Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimLo); } }
        private double HumiLimHi       { get { return Units.ConvertFrom(HumiUnit, ambientCfg.HumiLimHi); } }
        private double DefaultHumidity { get { return Units.ConvertFrom(HumiUnit, ambientCfg.DefaultHumi); } }

        #region IAmbient Members
        public SchematicDrawing.IDrawingItem DrawingItem { get { return ambientCfg; } }
        public bool MsrmntAvailable { get { return true; } }
        /// <summary>
        /// Only the temperature serves as the single measured value; pressure and humidity appear
        /// only in AltString and the boxes.
        /// </summary>
        public double MeasuredVal { get { return temperature; } }
        /// <summary>
        /// ambientCfg.Format receives three arguments in the order temperature, pressure, humidity,
        /// so {0}, {1} and {2} must be used in that order.
        /// </summary>
        public string AltString { get { return string.Format(ambientCfg.Format, Units.ConvertTo(TempUnit, temperature), Units.ConvertTo(PressureUnit, pressure), Units.ConvertTo(HumiUnit, humidity)); } }
        #endregion
        public Ambient() { }
        public Ambient(IComponentCfg cfg) : base(cfg)
        {
            // A cfg that is not an AmbientCfg leaves ambientCfg null, and every limit property and
            // Initialize then throw.
            ambientCfg = cfg as AmbientCfg;
            log.Warn(ToString());
        }
        public override void Initialize()
        {
            // Defaults are set before the port opens, so readers see sensible values until the
            // first valid record arrives.
            temperature = DefaultTemperature;
            pressure = DefaultPressure;
            humidity = DefaultHumidity;
            msrmntTimeStamp = 0;

            if (ambientCfg.DebugLevel == DebugMode.Off)
            {
                string pc = "COM" + ambientCfg.ComPortNr;
                serialPort = new SerialPort(pc, ambientCfg.BaudRate, ambientCfg.Parity, ambientCfg.DataBits, ambientCfg.StopBits);
                serialPort.Handshake = ambientCfg.Handshake;

                serialPort.Open();

                // The buffer exists only in hardware mode, and RunDeviceBefore's hardware branch
                // relies on it.
                measurementBuilder = new StringBuilder(40);

                log.FatalFormat("{0} - Device successfully initialized", Name);
            }
            else
            {
                serialPort = null;

                log.FatalFormat("{0} - Device simulated", Name);
            }
        }
        public void RunDeviceBefore()
        {
            // simulated
            if (ambientCfg.DebugLevel == DebugMode.StaticModel || ambientCfg.DebugLevel == DebugMode.SeperatorModel)
            {
                msrmntTimeStamp = StateMachine.Time;
                return;
            }

            //hardware
            try
            {
                // ReadExisting returns only what has arrived so far, so a record can span several
                // cycles; text accumulates until 22 characters are present.
                measurementBuilder.Append(serialPort.ReadExisting());

                int len = measurementBuilder.Length;

                if (len >= 22)
                {
                    string measurementString = measurementBuilder.ToString();
                    // The buffer is cleared whether or not parsing succeeds, so a malformed burst
                    // is dropped rather than blocking later records.
                    measurementBuilder.Clear();

                    double temp = 0.0;
                    double humi = 0.0;
                    double pressraw = 0.0;

                    // Only the last 22 characters are checked: three 6-character fields at len-22,
                    // len-15 and len-8, tabs at len-16 and len-9, and CRLF at the end. Example: "
                    // 23.45\t 45.60\t1013.2\r\n" gives temp 23.45, humi 45.60 and raw pressure
                    // 1013.2. Any earlier text in the buffer is ignored.
                    if (double.TryParse(measurementString.Substring(len - 22, 6), NumberStyles.AllowLeadingWhite | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out temp)
                        && measurementString[len - 16] == '\t'
                        && double.TryParse(measurementString.Substring(len - 15, 6), NumberStyles.AllowLeadingWhite | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out humi)
                        && measurementString[len - 9] == '\t'
                        && double.TryParse(measurementString.Substring(len - 8, 6), NumberStyles.AllowLeadingWhite | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out pressraw)
                        && measurementString[len - 2] == '\r' && measurementString[len - 1] == '\n')
                    {
                        temperature = temp;
                        humidity = humi;
                        // The raw pressure is divided by 1000, giving 1013.2 → 1.0132. The log
                        // line multiplies it back and labels the raw figure as mbar.
                        pressure = pressraw/1000.0;

                        // Only a fully valid record reaches the shared process data; an invalid
                        // one leaves the previous values in place.
                        UpdateProcessData(temperature, pressure, humidity);
                        
                        msrmntTimeStamp = StateMachine.Time;

                        log.InfoFormat("Ambient: temperature = {0:F1} C, humidity = {1:F1} %, pressure = {2:F0} mbar", temperature, humidity, pressure*1000.0);
                    }
                    else
                        log.Warn("Invalid string received: " + measurementString);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised from a null port or buffer, drops the port
                // and marks the component as the static model instead of letting the exception
                // escape.
                DebugLevel = DebugMode.StaticModel;
                serialPort = null;
                log.FatalFormat("Ambient: Serail port read failure : {0}", ex.Message);
                if (ex.InnerException != null)
                    log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
            }
        }

        public void RunDeviceAfter()
        {
        }

        public void StopDevice()
        {
            // In simulation, or after a read failure, the port is null and nothing needs closing.
            if (serialPort != null)

                if(serialPort.IsOpen)
                    serialPort.Close();
        }
        public void StopDevice2() { }
        #region Private Methods
        /// <summary>
        /// These are static process-data slots, so each valid reading overwrites whatever any other
        /// writer put there.
        /// </summary>
        private void UpdateProcessData(double temperature, double pressure, double humidity)
        {
            MELSAVIA.Rig.Sequences.ProcessData.AmbTemp.Val = temperature;
            MELSAVIA.Rig.Sequences.ProcessData.AmbPress.Val = pressure;
            MELSAVIA.Rig.Sequences.ProcessData.AmbHumi.Val = humidity;
        }
        #endregion

        /// <summary>
        /// Binds the target boxes and returns this object as the operation. The boxes stay bound
        /// until the next call, and a null box is simply skipped.
        /// </summary>
        public IOperation ReadAmbientOp(MELSAVIA.Boxes.DoubleBox temperature, MELSAVIA.Boxes.DoubleBox pressure, MELSAVIA.Boxes.DoubleBox humidity)
        {
            this.tempBox = temperature;
            this.pressureBox = pressure;
            this.humiBox = humidity;
            return this;
        }
        /// <summary>
        /// Fills the boxes right away, so they hold the latest reading even before Run is called.
        /// </summary>
        public void Start()
        {
            if (tempBox != null)
                tempBox.Val = temperature;
            if (pressureBox != null)
                pressureBox.Val = pressure;
            if (humiBox != null)
                humiBox.Val = humidity;
        }
        /// <summary>
        /// Copies the values again and reports AmbientDone on the first Run, so the operation never
        /// waits for a new measurement.
        /// </summary>
        public Event Run()
        {
            if (tempBox != null)
                tempBox.Val = temperature;
            if (pressureBox != null)
                pressureBox.Val = pressure;
            if (humiBox != null)
                humiBox.Val = humidity;
            return Event.AmbientDone;
        }
        public void Stop() { }
    }
}
