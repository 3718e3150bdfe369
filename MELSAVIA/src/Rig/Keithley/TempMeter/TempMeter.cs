/*
 * Turns a multimeter channel's resistance reading into a platinum-thermometer temperature and
 * exposes it as a measured value, as calendar calibration events and as cached read operations.
 * The parent multimeter is resolved from the configuration's parent name when the component is
 * built, and every reading goes through it on the configured channel. Initialize creates the two
 * operation caches, so it has to run before either ReadTempOp overload is called. The
 * configuration supplies the choice between ITS-90 and ITS-27 coefficients and the calibration
 * validity date.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Common;
using log4net;
using Config.CalendarEvent;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.MettlerToledo.Standard;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Keithley.Multimeter_2010_RS232;
using MELSAVIA.Boxes;
using SchematicDrawing;
using MELSAVIA.Rig.Keithley.TempMeter;
using MELSAVIA.UI;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Keithley.TempMeter
{
    public class TempMeter : ComponentBase, ITempMeter, IHasCalendarEvents, IDrawingItCmpnt
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TempMeter));

        readonly TempMeterCfg tempMtrCfg;
        public readonly Multimeter_2010_RS232.Multimeter Multimeter;
        /// <summary>
        /// Caches operations built with the default completion event, keyed by the box they write
        /// to; operations2 holds those built with a caller-supplied event.
        /// </summary>
        Dictionary<DoubleBox, IOperation> operations;
        Dictionary<DoubleBox, IOperation> operations2;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString());
        }

        public IDrawingItem DrawingItem => tempMtrCfg;
        public string MsrdFormat => tempMtrCfg.MsrdFormat;
        public Unit MsrdUnit => tempMtrCfg.MsrdUnit;
        /// <summary>
        /// Limits come from the configuration and pass through Units.ConvertFrom with the measured
        /// unit.
        /// </summary>
        public double MsrdValLimLo => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimLo);
        public double MsrdValLimHi => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimHi);
        public bool MsrmntAvailable => true;
        /// <summary>
        /// Each get queries the multimeter; nothing is cached.
        /// </summary>
        public double MeasuredVal => ReadTemperature();
        public string AltString => string.Empty;

        public int Channel { get { return tempMtrCfg.Channel; } }

        /// <summary>
        /// Used to construct dummy instance
        /// </summary>
        public TempMeter()
            : base()
        {
        }

        /// <summary>
        /// Used to construct instance
        /// </summary>
        public TempMeter(IComponentCfg cfg,
            IList<IComponent> components)
            : base(cfg)
        {
            tempMtrCfg = cfg as TempMeterCfg;

            // The parent is looked up by name among the components created so far; a match of
            // another type fails the cast with InvalidCastException.
            Multimeter = (Multimeter_2010_RS232.Multimeter)MelsaviaComponents.FindComponent(
                    cfg.ParentName, components);
            if (Multimeter == null)
            {
                throw new Exception("Cannot find " + Name + " parent");
            }
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            operations = new Dictionary<DoubleBox, IOperation>();
            operations2 = new Dictionary<DoubleBox, IOperation>();
        }

        public IList<ICalendarEvent> GetCalendarEvents()
        {
            DateTime dtCalValid = this.tempMtrCfg.CalibValidDate;
            IList<ICalendarEvent> lstCalEvents = new List<ICalendarEvent>();
            // Dates at or before UI.Constants.MinDate count as unset and produce no events.
            if(dtCalValid > UI.Constants.MinDate)
            {
                lstCalEvents.Add(new CalibrationDueDateEvent(dtCalValid.Date,
                    Name, string.Format(Strings.Calibration_due_date_is_0, dtCalValid.Date.ToString("dd.MM.yyyy"))));
                // Worked case: with the due date ten days away, both the 35-day early reminder and
                // the 5-day reminder are added; with it three days away, only the 5-day reminder
                // is added; once the date has passed, only the due-date event remains.
                if (DateTime.Now.Date <= dtCalValid.AddDays(-7))
                {
                    lstCalEvents.Add(new CalibrationReminderEvent(dtCalValid.Date.AddDays(-35),
                        Name, string.Format(Strings.Calibration_due_date_is_0, dtCalValid.Date.ToString("dd.MM.yyyy")), false));
                }
                                                             
                if (DateTime.Now.Date <= dtCalValid.Date)
                {
                    lstCalEvents.Add(new CalibrationReminderEvent(dtCalValid.AddDays(-5),
                        Name, string.Format(Strings.Calibration_due_date_is_0, dtCalValid.Date.ToString("dd.MM.yyyy")), true));
                }

            }

            return lstCalEvents;
        }

        public double ReadTemperature()
        {
            double resistance = this.Multimeter.ReadResistance(this.tempMtrCfg.Channel);
            double temperature = 0.0;
            // Only resistances strictly between 0 and 2000 ohm are converted; anything else,
            // including a 0 from the meter, returns 0.0 without a log line.
            if (resistance > 0 && resistance < 2000)
            {
                if (this.tempMtrCfg.UseITS90)
                {
                    temperature = Formulas.PlatinumResistanceTM_ITS90_R2T(resistance,
                        this.tempMtrCfg.R001C, this.tempMtrCfg.a7, this.tempMtrCfg.b7, this.tempMtrCfg.c7);
                }
                else
                {
                    temperature = Formulas.PlatinumResistanceTM_ITS27_R2T(resistance,
                        this.tempMtrCfg.R0, this.tempMtrCfg.A, this.tempMtrCfg.B);
                }
                log.DebugFormat("Ch = {0}, R = {1} Ohm, T = {2} °C", this.Channel,
                    resistance.ToString("F3"), temperature.ToString("F3"));
            }

            return temperature;
        }

        public IOperation ReadTempOp(ref DoubleBox temp)
        {
            IOperation output;
            // Returning the cached instance means repeated calls for one box share a single
            // operation rather than creating new ones.
            if (operations.TryGetValue(temp, out output))
            {
                return output;
            }
            output = new ReadTempOp(this, ref temp);
            operations.Add(temp, output);
            return output;
        }

        public IOperation ReadTempOp(ref DoubleBox temp, Event tempDone)
        {
            IOperation output;
            // Keyed by box only: a second call for the same box returns the first operation even
            // if tempDone differs.
            if (operations2.TryGetValue(temp, out output))
            {
                return output;
            }
            output = new ReadTempOp(this, ref temp, tempDone);
            operations2.Add(temp, output);
            return output;
        }

    }
}
