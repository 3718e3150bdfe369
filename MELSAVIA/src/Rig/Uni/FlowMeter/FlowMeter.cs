/*
 * Represents one flow meter attached to a Uni control board and turns the board's reference
 * frequency into volumetric flow. The constructor finds the parent UniCB among the components
 * already built. It also sorts the configured measurement corrections into six lists, indexed 0 to
 * 5 like the configuration's temperature ranges. Initialize then sets the display limits, rejects
 * an expired calibration and links UI measurement requests to the board. Availability, frequency
 * and flow all read shared board state, either this meter's own channel or its slot when the board
 * multiplexes meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.ComponentModel;

using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Boxes;

using MELSAVIA.UiBridge;
using MELSAVIA.UI;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Resources;

using Common;
using Config.CalendarEvent;
using Config.Entities;


namespace MELSAVIA.Rig.Uni.FlowMeter
{
    public class FlowMeter : ComponentBase, IFlowMeterSingle, IHasCalendarEvents
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FlowMeter));
        private readonly FlowMeterCfg flowMeterCfg;                                 // now contains much more than in 'parent-child' solution only
        private readonly UniCB uniCB;
        /// <summary>
        /// Holds one list per range index 0 to 5, filled in the constructor; it stays null only
        /// when the parameterless constructor is used, which LtrPerPulseCorrected checks before
        /// correcting.
        /// </summary>
        private IList<MeasurementCorrection>[] measurementCorrections;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Basic specification of the flow meter
        /// <summary>
        /// A 1-based number compared with the board's FlowmeterId; the values 1, 2 and 3 also
        /// select the lo, medium and hi slots when the board multiplexes meters.
        /// </summary>
        public int Idx1 { get { return flowMeterCfg == null ? 0 : flowMeterCfg.Idx1; } }

        /// <summary>
        /// nominal volumetric flow is taken from the configuration - now (Dec-2019) a user inserts
        /// it from UI or XML (flowMeter.NominalFlow)
        /// </summary>
        public double NominalFlow { get { return flowMeterCfg == null ? 0 : flowMeterCfg.NominalFlow; } }

        /// <summary>
        /// nominal frequency is taken from the configuration - now (Dec-2019) a user inserts
        /// it from UI or XML (flowMeter.NominalFreq) - depends on a frequency meter type
        /// </summary>
        public double NominalFreq { get { return flowMeterCfg == null ? 2000 : flowMeterCfg.NominalFreq; } }

        /// <summary>
        /// Litres per pulse is relevant for calculation of recalculated statistical volume
        /// </summary>
        public double LtrPerPulse { get { return flowMeterCfg == null ? 0 : flowMeterCfg.NominalFlow / (3.6 * NominalFreq); } }

        /// <summary>
        /// An SUT can have lo-medium-hi flowmeters and a user can select several temperature ranges for any of
        /// the flowmeter - rangeIdx shoud go from 0 to the number of ranges.
        /// The last range is frozen and corresponds to the maximum independent temperature interval
        /// </summary>

        public bool RangeEnabled(int ix)
        {
            // These range getters pass straight to the configuration and need flowMeterCfg to be
            // set, unlike the specification properties above, which fall back when it is null.
            return flowMeterCfg.RangeEnabled(ix);
        }
        public double GetTempLo(int ix)
        {
            return flowMeterCfg.GetTempLo(ix);
        }
        public double GetTempHi(int ix)
        {
            return flowMeterCfg.GetTempHi(ix);
        }
        public double GetPressLo(int ix)
        {
            return flowMeterCfg.GetPressLo(ix);
        }
        public double GetPressHi(int ix)
        {
            return flowMeterCfg.GetPressHi(ix);
        }
        #endregion

        #region schematic drawing         Icon container
        /// <summary>
        /// The configuration object itself is the drawable item, and the measured-value format,
        /// unit and limits below read and write it directly.
        /// </summary>
        public IDrawingItem DrawingItem { get { return flowMeterCfg; } }
        public string MsrdFormat { get { return flowMeterCfg.MsrdFormat; } }
        public Unit MsrdUnit { get { return flowMeterCfg.MsrdUnit; } }
        public double MsrdValLimLo { get { return flowMeterCfg.MsrdValLimLo; } set { flowMeterCfg.MsrdValLimLo = value; } }
        public double MsrdValLimHi { get { return flowMeterCfg.MsrdValLimHi; } set { flowMeterCfg.MsrdValLimHi = value; } }
        public bool MsrmntAvailable
        {
            get
            {
                // Nothing is available until the board reports FlowAcqDone. After that, a board
                // dedicated to this meter (FlowmeterId equal to Idx1) is always ready. A
                // multiplexing board (FlowmeterId 0) is ready through the lo, medium or hi flag
                // chosen by Idx1 1, 2 or 3. A board measuring another meter gives false.
                if ((uniCB.State & ControllerStateFlag.FlowAcqDone) == 0) {
                    return false;
                }
                if (uniCB.FlowmeterId == Idx1) {
                    return true;
                }
                if (uniCB.FlowmeterId == 0) { // flowmeters are multiplexed
                    switch (Idx1) {
                        case 1: return ((uniCB.State & ControllerStateFlag.FlowStatLoReady) != 0);
                        case 2: return ((uniCB.State & ControllerStateFlag.FlowStatMedReady) != 0);
                        case 3: return ((uniCB.State & ControllerStateFlag.FlowStatHiReady) != 0);
                        default: return false;
                    }
                } else {
                    return false;
                }
            }
        }
        //is used to draw line graphs (see FlowMeters.cs:TimerOnTick() )
        public double MeasuredVal
        {
            // Scales the frequency linearly to flow with the same formula as ReadFlow: at
            // NominalFlow 10 and NominalFreq 2000, a reading of 1000 Hz gives 5.
            get { return NominalFlow * ReadFrequency() / NominalFreq; }
        }
        public string AltString
        {
            get
            {
                return string.Format("Calibration expires on {0:dd.MM.yyyy}", flowMeterCfg.CalibValidDate);
            }
        }
        #endregion

        public double ReadFlow()
        {
            return NominalFlow * ReadFrequency() / NominalFreq;
        }

        public double ReadFrequency()
        {
            // Uses RefFrequency when the board is measuring this meter alone. When multiplexed, it
            // takes the ReferenceFreq slot numbered by Idx1 only once that slot's ready flag is
            // set, and otherwise returns 0, as it also does for a board measuring another meter.
            // Unlike MsrmntAvailable, it does not check FlowAcqDone.
            if (uniCB.FlowmeterId == Idx1) {
                return uniCB.RefFrequency;
            }
            if (uniCB.FlowmeterId == 0) {// flowmeters are multiplexed
                switch (Idx1) {
                    case 1:
                        if ((uniCB.State & ControllerStateFlag.FlowStatLoReady) == 0) { return 0; }
                        return uniCB.Data.ReferenceFreq[1];
                    case 2:
                        if ((uniCB.State & ControllerStateFlag.FlowStatMedReady) == 0) { return 0; }
                        return uniCB.Data.ReferenceFreq[2];
                    case 3:
                        if ((uniCB.State & ControllerStateFlag.FlowStatHiReady) == 0) { return 0; }
                        return uniCB.Data.ReferenceFreq[3];
                    default: return 0;
                }
            }
            return 0;
        }

        public int GetRange(float tempRngLo, float tempRngHi)
        {
            // Returns the first enabled range, scanning 0 to 5, whose temperature interval
            // contains the whole span, so a lower index wins when ranges overlap, and returns -1
            // when none fits. Example: with ranges 0 = 10..30 and 1 = 5..60, the span 20..25 gives
            // 0 and the span 20..40 gives 1.
            for (int ix = 0; ix <= 5; ix++) {
                if (RangeEnabled(ix)) {
                    if ((GetTempLo(ix) <= tempRngLo) && (tempRngHi <= GetTempHi(ix))) {
                        return ix;
                    }
                }
            }
            return -1;
        }

        public double LtrPerPulseCorrected(double flow, float temperature)
        {
            // A zero flow would divide by zero below, so the uncorrected litres per pulse is
            // returned instead.
            if (flow == 0) { return LtrPerPulse; }
            int rangeIx = GetRange(temperature, temperature);
            // If no range contains the temperature, or there are no correction lists, corrFlow
            // equals flow and the ratio below is 1.
            double corrFlow = measurementCorrections == null || rangeIx < 0 ? flow : CorrectedFlow(flow, rangeIx);
            // LtrPerPulse is NominalFlow / (3.6 * NominalFreq), which is litres per pulse for flow
            // in m3/h: 36 m3/h at 2000 Hz gives 0.005 L. Scaling by the corrected/raw ratio turns
            // a flow of 10 corrected to 10.2 into 0.0051 L.
            return LtrPerPulse * corrFlow / flow;
        }

        public double CorrectedFlow(double flow, int rng)
        {
            // rng must be 0 to 5, as returned by GetRange; a range with no configured corrections
            // passes an empty list to MeasurementCorrection.CorrectedValue.
            return MeasurementCorrection.CorrectedValue(flow, measurementCorrections[rng]);
        }

       

        #region Construction and initialization
        public FlowMeter() { }

        public FlowMeter(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            // A cfg of another type leaves flowMeterCfg null; the specification properties then
            // fall back to defaults, while the range getters, the drawing properties and
            // Initialize need it.
            flowMeterCfg = cfg as FlowMeterCfg;
            // The parent board must already be in components, so it has to be constructed before
            // its meters; otherwise construction fails with the exception below.
            uniCB = MelsaviaComponents.FindComponent(cfg.ParentName, components) as UniCB;
            if (uniCB == null) {
                throw new Exception(string.Format("Cannot find {0} (a parent of {1})", cfg.ParentName, Name));
            }

            measurementCorrections = new IList<MeasurementCorrection>[6];
            for (int i = 0; i < measurementCorrections.Length; ++i) {
                measurementCorrections[i] = new List<MeasurementCorrection>();
            }
            // Corrections whose RangeIx lies outside 0 to 5 are dropped; several corrections for
            // one range keep the order of the inherited Corrections list.
            foreach (var corr in this.Corrections) {
                if (corr.RangeIx >= 0 && corr.RangeIx < measurementCorrections.Length) {
                    measurementCorrections[corr.RangeIx].Add(corr);
                }
            }
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            // The display limits run from 0 to the nominal flow.
            MsrdValLimLo = 0;
            MsrdValLimHi = NominalFlow;

            for (int ix = 0; ix <= 5; ix++) {
                // Only enabled ranges with a calibration date are checked, DateTime.MinValue
                // meaning no date. Comparing dates alone lets a calibration that expires today
                // pass, and an expired one stops initialization with the range number in the
                // message.
                if (flowMeterCfg.RangeEnabled(ix) && flowMeterCfg.GetCalibValidDate(ix) != DateTime.MinValue){
                    if (flowMeterCfg.GetCalibValidDate(ix).Date < DateTime.Now.Date) {
                        throw new Exception(string.Format("{0}/r{1}: {2}", Name, ix, Strings.Calibration_certificate_validity_expired));
                    }
                }
            }
            
            // Each UI measurement request that names this device starts a flow measurement on the
            // board for this meter's Idx1.
            UiBridge.Bridge.MeasurementRequestHandler += delegate(object sender, MeasurementRequestArgs args) {
                if (args.Name == Name) {
                    uniCB.MeasureFlow(true, Idx1);
                }
            };
            log.FatalFormat("Successfully initialized device {0}", Name);
        }

        public IList<ICalendarEvent> GetCalendarEvents()
        {
            // Nothing is produced unless the calibration date lies after UI.Constants.MinDate;
            // with due day D, the due event is then always added. The early reminder at D-35 is
            // added only while today is at least 7 days before D, and the flagged reminder at D-5
            // while today is not past D. At D-10 both reminders are returned, at D-3 only the
            // flagged one, and after D neither.
            DateTime validDate = flowMeterCfg.CalibValidDate;
            IList<ICalendarEvent> res = new List<ICalendarEvent>();
            if (validDate > UI.Constants.MinDate) {
                res.Add(new CalibrationDueDateEvent(validDate.Date, Name, string.Format(Strings.Calibration_due_date_is_0, validDate.Date.ToString("dd.MM.yyyy"))));

                DateTime lastMonth = validDate.AddDays(-7); // Week instead of month
                if (DateTime.Now.Date <= lastMonth) {
                    res.Add(new CalibrationReminderEvent(validDate.Date.AddDays(-35), Name, string.Format(Strings.Calibration_due_date_is_0, validDate.Date.ToString("dd.MM.yyyy")), false));
                }
                if (DateTime.Now.Date <= validDate.Date) {
                    res.Add(new CalibrationReminderEvent(validDate.AddDays(-5), Name, string.Format(Strings.Calibration_due_date_is_0, validDate.Date.ToString("dd.MM.yyyy")), true));
                }


            }
            return res;
        }
        #endregion

        public IOperation ReadFlowOp(ref DoubleBox flow)
        {
            return new ReadFlowOp(this, ref flow);
        }
        public IOperation ReadFlowOp(ref DoubleBox flow, Event flowDone)
        {
            return new ReadFlowOp(this, ref flow, flowDone);
        }
    }
}
