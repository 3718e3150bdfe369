/*
 * Models one diverter driven by a UniCB control board. The constructor finds the parent board
 * among the given components and builds a one-bit UInt128 mask, so State reads this diverter's bit
 * from the board's Route. Initialize must run before ConditionOp or the switch-time boxes are
 * used, because it creates them and the two SwitchDiverterOp operations. Configuration commands
 * reach diverters through one static event: OnCfgChange raises it, and StartChangeHandler
 * subscribes one delegate per diverter name that ignores commands for other diverters. Calendar
 * entries for calibration come from the configured valid-until date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dirichlet.Numerics;
using MELSAVIA.Boxes;
using Common;
using Config.Entities;
using SchematicDrawing;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using Config.CalendarEvent;
using MELSAVIA.Resources;
using MELSAVIA.UI;


namespace MELSAVIA.Rig.Uni
{
    namespace Diverter
    {
        public class Diverter : ComponentBase, IDiverter, ISequenceCondition, IHasCalendarEvents
        {
            /// <summary>
            /// Shared by every diverter instance; each subscribed delegate checks the config name
            /// itself to pick out its own commands.
            /// </summary>
            public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
            /// <summary>
            /// Maps diverter name to the delegate currently on CfgChangeHandler, so a repeated
            /// StartChangeHandler can remove the old one first; guarded by locking on the
            /// dictionary.
            /// </summary>
            private static readonly Dictionary<string, EventHandler<CfgChangeArgs>> changeHandlers = new Dictionary<string, EventHandler<CfgChangeArgs>>();
            private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Diverter));
            private readonly DiverterCfg divCfg;
            private readonly UniCB uniCB;
            /// <summary>
            /// Exactly one bit set, at position BitNr, selecting this diverter inside the board's
            /// 128-bit Route.
            /// </summary>
            private readonly UInt128 mask;
            private IOperation diverterToTankOp;
            private IOperation diverterToSinkOp;
            private FloatBox switchTimeStart;
            private FloatBox switchTimeEnd;

            // ---------------------------------------
            public override string ToString()
            {
                return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
            }

            public int DiverterNr { get { return divCfg.DivNr1; } }
            public int AdcNr { get { return divCfg.AdcNr; } }
            public int AdcValueToSink { get { return divCfg.AdcValueToSink; } }
            public int AdcValueToTank { get { return divCfg.AdcValueToTank; } }
            public DivResolution Resolution { get { return divCfg.Resolution; } }

            public IDrawingItem DrawingItem { get { return divCfg; } }
            /// <summary>
            /// Linear interpolation from the sink ADC value towards the tank ADC value, clamped to
            /// 0..1023; e.g. sink 100, tank 900, 25 % gives 100 + 800 * 0.25 = 300. The same
            /// formula with other percentages gives ThresholdLo and ThresholdHi.
            /// </summary>
            public int StartThreshold { get { return Math.Max(0, Math.Min(1023, Convert.ToInt32(divCfg.AdcValueToSink + (divCfg.AdcValueToTank - divCfg.AdcValueToSink) * (divCfg.StartThresholdPct / 100.0)))); } }
            public int ThresholdLo { get { return Math.Max(0, Math.Min(1023, Convert.ToInt32(divCfg.AdcValueToSink + (divCfg.AdcValueToTank - divCfg.AdcValueToSink) * (divCfg.ThresholdLoPct / 100.0)))); } }
            public int ThresholdHi { get { return Math.Max(0, Math.Min(1023, Convert.ToInt32(divCfg.AdcValueToSink + (divCfg.AdcValueToTank - divCfg.AdcValueToSink) * (divCfg.ThresholdHiPct / 100.0)))); } }
            /// <summary>
            /// Read live from the board on each call; true when this diverter's bit is set in
            /// Route.
            /// </summary>
            public bool State { get { return (uniCB.Route & mask) != 0; } }
            public FloatBox SwitchTimeStart { get { return switchTimeStart; } }
            public FloatBox SwitchTimeEnd { get { return switchTimeEnd; } }

            public double TestTimeCorrection(double flow) { return MeasurementCorrection.GetCorrection(flow, Corrections); }

            public Diverter() { }

            public Diverter(IComponentCfg cfg, IList<IComponent> components)
                : base(cfg)
            {
                // The bit-range check below dereferences divCfg, so cfg has to be a DiverterCfg.
                divCfg = cfg as DiverterCfg;
                uniCB = MelsaviaComponents.FindComponent(cfg.ParentName, components) as UniCB;
                if (uniCB == null) throw new Exception("Cannot find " + Name + " parent");
                // The mask is 128 bits wide, so only bit numbers 0 to 127 can be represented.
                if ((divCfg.BitNr < 0) || (divCfg.BitNr > 127)) throw new ArgumentOutOfRangeException("position");
                // E.g. BitNr 5 gives mask 0x20; BitNr 100 sets bit 100 in the high half.
                mask = (UInt128)1 << divCfg.BitNr;
                log.Warn(ToString());
            }

            public override void Initialize()
            {
                // Config values are in milliseconds and the boxes hold seconds, e.g. 1500 ms
                // becomes 1.5.
                switchTimeStart = new FloatBox(divCfg.DfltSwithTimeStartMs / 1000f);
                switchTimeEnd = new FloatBox(divCfg.DfltSwithTimeEndMs / 1000f);
                // These two operations are what ConditionOp hands out; they stay null until
                // Initialize runs.
                diverterToTankOp = new SwitchDiverterOp(uniCB, DiverterNr, true);
                diverterToSinkOp = new SwitchDiverterOp(uniCB, DiverterNr, false);
                log.FatalFormat("{0} - Device successfully initialized", Name);
            }

            public IList<ICalendarEvent> GetCalendarEvents()
            {
                DateTime calibValidDate = divCfg.CalibValidDate;
                IList<Config.CalendarEvent.ICalendarEvent> list = new List<Config.CalendarEvent.ICalendarEvent>();
                // A date at or before MinDate counts as not set and yields an empty list.
                if (calibValidDate > MELSAVIA.UI.Constants.MinDate)
                {
                    list.Add(new CalibrationDueDateEvent(calibValidDate.Date, Name, string.Format(Strings.Calibration_due_date_is_0, calibValidDate.Date.ToString("dd.MM.yyyy"))));
                    // The early reminder sits 35 days before the due date and is added only while
                    // today is at least 7 days before it; due in 10 days adds it, due in 6 days
                    // drops it.
                    if (DateTime.Now.Date <= calibValidDate.AddDays(-7.0))
                    {
                        list.Add(new CalibrationReminderEvent(calibValidDate.Date.AddDays(-35.0), Name, string.Format(Strings.Calibration_due_date_is_0, calibValidDate.Date.ToString("dd.MM.yyyy")), false));
                    }
                    // The late reminder, flagged true, is 5 days before the due date and is
                    // offered until the due day has passed; this one keeps the time of day of
                    // calibValidDate.
                    if (DateTime.Now.Date <= calibValidDate.Date)
                    {
                        list.Add(new CalibrationReminderEvent(calibValidDate.AddDays(-5.0), Name, string.Format(Strings.Calibration_due_date_is_0, calibValidDate.Date.ToString("dd.MM.yyyy")), true));
                    }
                }
                return list;
            }

            public void RunDeviceBefore()
            {
                // Publishes the current reading of the configured ADC channel, tagged with BitNr,
                // through Handlers.OnAdcChanged.
                var adcValue = uniCB.Data.AnalogInput[divCfg.AdcNr];
                Handlers.OnAdcChanged(this, new CmdResponseArgs(CfgChangeCmd.GetAdc, divCfg.BitNr, adcValue));
            }

            public void RunDeviceAfter() { }
            public void StopDevice() { }
            public void StopDevice2() { }

            // ISequenceCondition
            public int ConditionsCount { get { return 2; } }
            /// <summary>
            /// Index 0 is the start condition; any other index, negative ones included, falls
            /// through to the end condition.
            /// </summary>
            public string ConditionName(int i)
            {
                switch (i)
                {
                    case 0: return string.Format("{0} {1}", Name, Strings.Start);
                    case 1: default: return string.Format("{0} {1}", Name, Strings.End);
                }
            }
            /// <summary>
            /// Same indexing as ConditionName: 0 switches to tank, everything else to sink.
            /// </summary>
            public IOperation ConditionOp(int i)
            {
                switch (i)
                {
                    case 0: return diverterToTankOp;
                    case 1: default: return diverterToSinkOp;
                }
            }

            public static void OnCfgChange(object sender, CfgChangeArgs args)
            {
                // Nothing to raise when no diverter has subscribed yet.
                if (CfgChangeHandler == null) return;
                try
                {
                    // A throwing delegate is logged and swallowed here; any delegates after it in
                    // the multicast list are not invoked for this call.
                    CfgChangeHandler(sender, args);
                }
                catch (Exception e)
                {
                    log.Error("CfgChangeHandler(...) failed", e);
                }
            }

            /// <summary>
            /// Replaces any handler registered earlier under this diverter's name, so each command
            /// runs once.
            /// </summary>
            public override void StartChangeHandler()
            {
                // Acts only on DiverterCfg arguments whose Name equals this diverter's and whose
                // command is not plain CfgChange; other commands are silently ignored.
                EventHandler<CfgChangeArgs> handler = delegate(object sender, CfgChangeArgs args)
                {
                    var dCfg = args.Cfg as DiverterCfg;
                    if ((dCfg != null) && dCfg.Name.Equals(Name) && (args.Command != CfgChangeCmd.CfgChange))
                    {
                        if (args.Command == CfgChangeCmd.GetAdc1 || args.Command == CfgChangeCmd.GetAdc2)
                        {
                            // Both ADC commands are answered with the same current reading;
                            // echoing args.Command lets the caller tell which one it asked for.
                            var adcValue = uniCB.Data.AnalogInput[divCfg.AdcNr];
                            DiverterCfgCtrl.OnCmdResponse(this, new CmdResponseArgs(args.Command, divCfg.BitNr, adcValue));
                        }
                        else if (args.Command == CfgChangeCmd.DivToTank)
                        {
                            // Third argument true sends the flow to the tank, matching
                            // diverterToTankOp; false below sends it to the sink.
                            uniCB.SwitchDiverter(true, divCfg.DivNr1, true);
                        }
                        else if (args.Command == CfgChangeCmd.DivToSink)
                        {
                            uniCB.SwitchDiverter(true, divCfg.DivNr1, false);
                        }
                        else if (args.Command == CfgChangeCmd.ReadDivTransition)
                        {
                            // Passes the current Route bit so the board knows which position the
                            // diverter starts from.
                            uniCB.GetDiverterTransitionData(true, this, this.State, null);
                        }
                    }
                };
                // Keeps lookup, unsubscribe and resubscribe together, so two starts for the same
                // name cannot leave two delegates on the event.
                lock (changeHandlers)
                {
                    EventHandler<CfgChangeArgs> old;
                    if (changeHandlers.TryGetValue(Name, out old)) CfgChangeHandler -= old;
                    changeHandlers[Name] = handler;
                    CfgChangeHandler += handler;
                }
            }
        }
    }
}
