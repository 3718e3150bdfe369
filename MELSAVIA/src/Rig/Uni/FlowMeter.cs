/*
 * Presents up to three single flow meters, found by name under a UniCB parent, as one combined
 * meter. Initialize resolves the parent and meters, sums their nominal flow and frequency, builds
 * a bitfield of their indices and derives litres per pulse; it must run before any read. Live flow
 * scales the board's reference frequency by the summed nominal ratio. A test's statistics run
 * StartStatistics, then UpdateStatistics per step, then StopStatistics once, after which
 * LtrPerPulseCorrected scales litres per pulse by the ratio of corrected to raw average flow.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Boxes;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.UI;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni
{
    namespace FlowMetersInParallel
    {
        public class FlowMeter : ComponentBase, IFlowMeter
        {
            private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FlowMeter));
            private readonly FlowMeterCfg myCfg; // dodani flowmeter
            private UniCB uniCB; // parent
            private IFlowMeterSingle flowMtr1; // flowmeter
            private IFlowMeterSingle flowMtr2; // flowmeter
            private IFlowMeterSingle flowMtr3; // flowmeter
            /// <summary>
            /// A meter that must report no measurement for the combined reading to count as
            /// available.
            /// </summary>
            private IFlowMeterSingle inactiveFlowMtr; // flowmeter
            private double nominalFlow;
            private double nominalFreq;
            private double ltrPerPulse;
            private int flowMetersCount;
            /// <summary>
            /// One bit per configured meter at position Idx1 + 2, exposed through Idx1.
            /// </summary>
            private int flowMetersBitfield;
            // -----------------------------------
            private double flowRawSum;      // calculated at every step (not sampled!)
            private double flowSum;      // calculated at every step (not sampled!)
            private int timeSum;         // [ms]
            /// <summary>
            /// Correction range index for each meter, picked per test in StartStatistics and never
            /// below 0.
            /// </summary>
            private int rng1, rng2, rng3;

            public override string ToString()
            {
                return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
            }

            public int Idx1 { get { return flowMetersBitfield; } }
            public double NominalFlow { get { return nominalFlow; } }
            public double NominalFreq { get { return nominalFreq; } }
            public double LtrPerPulse { get { return ltrPerPulse; } }

            public IDrawingItem DrawingItem { get { return myCfg; } }
            public string MsrdFormat { get { return myCfg.MsrdFormat; } }
            public Unit MsrdUnit { get { return myCfg.MsrdUnit; } }
            public double MsrdValLimLo { get { return myCfg.MsrdValLimLo; } set { myCfg.MsrdValLimLo = value; } }
            public double MsrdValLimHi { get { return myCfg.MsrdValLimHi; } set { myCfg.MsrdValLimHi = value; } }

            public bool MsrmntAvailable
            {
                get
                {
                    // True only when every configured meter has a measurement and the inactive
                    // meter does not; with no meters configured it stays true.
                    var r = true;
                    if (flowMtr1 != null) { r = r && flowMtr1.MsrmntAvailable; }
                    if (flowMtr2 != null) { r = r && flowMtr2.MsrmntAvailable; }
                    if (flowMtr3 != null) { r = r && flowMtr3.MsrmntAvailable; }
                    if (inactiveFlowMtr != null) { r = r && !inactiveFlowMtr.MsrmntAvailable; }

                    return r;
                }
            }
            public double MeasuredVal { get { return ReadFlow(); } }
            public string AltString { get { return "Invalid format"; } }

            public FlowMeter() { }
            public FlowMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
            {
                myCfg = cfg as FlowMeterCfg;
            }

            public override void Initialize()
            {
                // The parent is looked up here in the global component registry, so Initialize
                // must come after the board has been registered.
                uniCB = MelsaviaComponents.FindComponent(myCfg.ParentName) as UniCB;
                if (uniCB == null) throw new Exception("Cannot find " + Name + " parent");

                if (!string.IsNullOrEmpty(myCfg.Flowmeter1))
                {
                    // A name that resolves to something other than IFlowMeterSingle leaves this
                    // slot null, and the meter is then treated as not configured.
                    flowMtr1 = MelsaviaComponents.FindComponent(myCfg.Flowmeter1) as IFlowMeterSingle;
                }

                if (!string.IsNullOrEmpty(myCfg.Flowmeter2))
                {
                    flowMtr2 = MelsaviaComponents.FindComponent(myCfg.Flowmeter2) as IFlowMeterSingle;
                }

                if (!string.IsNullOrEmpty(myCfg.Flowmeter3))
                {
                    flowMtr3 = MelsaviaComponents.FindComponent(myCfg.Flowmeter3) as IFlowMeterSingle;
                }

                if (!string.IsNullOrEmpty(myCfg.InactiveFlowmtr))
                {
                    inactiveFlowMtr = MelsaviaComponents.FindComponent(myCfg.InactiveFlowmtr) as IFlowMeterSingle;
                }


                // nominalFreq is reset here as well, so a second Initialize starts the sums from
                // zero.
                nominalFlow = .0;
                nominalFreq = .0;
                flowMetersCount = 0;
                flowMetersBitfield = 0;
                if (flowMtr1 != null)
                {
                    nominalFlow += flowMtr1.NominalFlow;
                    nominalFreq += flowMtr1.NominalFreq;
                    // E.g. meters with Idx1 0 and 1 give 0x04 | 0x08 = 0x0C.
                    flowMetersBitfield |= (0x04 << flowMtr1.Idx1);
                    flowMetersCount++;
                }
                if (flowMtr2 != null)
                {
                    nominalFlow += flowMtr2.NominalFlow;
                    nominalFreq += flowMtr2.NominalFreq;
                    flowMetersBitfield |= (0x04 << flowMtr2.Idx1);
                    flowMetersCount++;
                }
                if (flowMtr3 != null)
                {
                    nominalFlow += flowMtr3.NominalFlow;
                    nominalFreq += flowMtr3.NominalFreq;
                    flowMetersBitfield |= (0x04 << flowMtr3.Idx1);
                    flowMetersCount++;
                }

                // At least one meter has to resolve, otherwise the ratios below would have nothing
                // to divide.
                if (flowMetersCount == 0) throw new Exception("Missing flowmeters");
                // The display's upper limit follows the summed nominal flow.
                MsrdValLimHi = nominalFlow;
                // Flow is in m3/h and frequency in Hz: dividing by 3.6 turns m3/h into litres per
                // second, and dividing that by pulses per second gives litres per pulse; e.g. 36
                // m3/h at 1000 Hz is 10 l/s / 1000 = 0.01 l per pulse.
                ltrPerPulse = nominalFlow / (3.6 * nominalFreq);

                log.FatalFormat("{0} initialized: {1} nom.flow={2} m3/h nom.freq={3} Hz bitfield=0x{4:X2}",
                                Name, this, nominalFlow, nominalFreq, flowMetersBitfield);
               
            }

            public double ReadFlow()
            {
                // Linear scaling: at half the summed nominal frequency this returns half the
                // summed nominal flow.
                return (ReadFrequency() * nominalFlow / nominalFreq);
            }

            public double ReadFrequency()
            {
                // Comes from the parent board, not from the individual meters that the statistics
                // read.
                return (uniCB.RefFrequency);
            }

            public IOperation ReadFlowOp(ref DoubleBox flow)
            {
                return new ReadFlowOp(this, ref flow);
            }

            public IOperation ReadFlowOp(ref DoubleBox flow, MELSAVIA.Rig.Event flowDone)
            {
                return new ReadFlowOp(this, ref flow, flowDone);
            }

		    public void StartStatistics(Test test)
		    {
		        flowRawSum = 0D;
                flowSum    = 0D;
                timeSum    = 0;
                // Ranges are chosen from the test's temperature limits; a negative result becomes
                // range 0. Slots without a meter keep their old value but are never read.
                if (flowMtr1 != null) rng1 = Math.Max(0, flowMtr1.GetRange(test.TempLimLo, test.TempLimHi));
                if (flowMtr2 != null) rng2 = Math.Max(0, flowMtr2.GetRange(test.TempLimLo, test.TempLimHi));
                if (flowMtr3 != null) rng3 = Math.Max(0, flowMtr3.GetRange(test.TempLimLo, test.TempLimHi));
	        }

		    /// <summary>
		    /// Accumulates time-weighted sums across all meters, so the averages are of total flow;
		    /// e.g. 100 ms with meters reading 2.0 and 3.0 adds 500 to the raw sum.
		    /// </summary>
		    public void UpdateStatistics(int timeDelta)
	        {
                double flow;
	            if (flowMtr1 != null)
	            {
	                // The assignment inside the expression keeps the raw reading so the correction
	                // uses the same value without a second read.
	                flowRawSum += timeDelta * (flow = flowMtr1.ReadFlow());
	                flowSum    += timeDelta * flowMtr1.CorrectedFlow(flow, rng1);
	            }
	            if (flowMtr2 != null)
	            {
	                flowRawSum += timeDelta * (flow = flowMtr2.ReadFlow());
	                flowSum    += timeDelta * flowMtr2.CorrectedFlow(flow, rng2);
	            }
	            if (flowMtr3 != null)
	            {
	                flowRawSum += timeDelta * (flow = flowMtr3.ReadFlow());
	                flowSum    += timeDelta * flowMtr3.CorrectedFlow(flow, rng3);
	            }
                timeSum    += timeDelta;
            }

		    public void StopStatistics()
	        {
                // Turns the sums into time-weighted averages in m3/h. It needs timeSum above zero,
                // and it must run only once per StartStatistics, since a second call divides
                // again.
                flowRawSum /= Convert.ToDouble(timeSum);
                flowSum    /= Convert.ToDouble(timeSum);
                log.WarnFormat("StopStatistics()  flowRawSum = {0:F3} m3/h  flowSum = {1:F3} m3/h", flowRawSum, flowSum);
	        }

		    public double LtrPerPulseCorrected(double flow, float temperature)
		    {
                // With no raw flow accumulated the uncorrected value is used; otherwise e.g. raw
                // 10.0 and corrected 10.2 scale litres per pulse by 1.02. The flow and temperature
                // arguments are only logged.
                var ltrPerPulseCorrected = flowRawSum == 0D
                                               ? LtrPerPulse
                                               : LtrPerPulse * flowSum / flowRawSum;

                log.WarnFormat("LtrPerPulseCorrected()  flow = {0:F3} m3/h  flowRawSum = {1:F3} m3/h  flowSum = {2:F3} m3/h  temperature = {3:F1} C  ltrPerPulseCorrected = {4}", flow, flowRawSum, flowSum, temperature, ltrPerPulseCorrected);

		        return ltrPerPulseCorrected;
		    }
        }
    }
}
