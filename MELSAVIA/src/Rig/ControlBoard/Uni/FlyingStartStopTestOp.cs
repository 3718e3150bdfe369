/*
 * Drives one flying start/stop test on a control board as a small state machine. The constructor
 * checks and stores the devices and options, Start puts the board into the test activity and
 * starts the test, then repeated Run calls poll the board's State bits and move opState forward.
 * Each Run returns an Event for the current step. Stop sets the final activity from opState and
 * stops everything on the board. Start must come before Run, because Run reads opState and the
 * board's flow and state.
 */
using System;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Uni;
using MELSAVIA.Rig.Uni.Diverter;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
    public class FlyingStartStopTestOp : IOperation
    {
        private enum OpState
        {
            StartingTest,
            TestInProgress,
            TestPart1InProgress,
            TestPart2InProgress,
            TestCompleted
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(FlyingStartStopTestOp));

        private readonly UniCB uniCB;

        /// <summary>
        /// Lower flow bound; Run requires 0 &lt;= qFrom &lt; qTo.
        /// </summary>
        private readonly double qFrom;

        /// <summary>
        /// Upper flow bound; Run rejects it above 1.25 times the flow meter's NominalFlow.
        /// </summary>
        private readonly double qTo;

        private readonly int pulsesCount;

        private readonly bool withDiverter;

        private readonly bool isDelayedStart;

        private readonly bool isProlonged;

        private readonly int massPulsesCount;

        private readonly bool readDivTransition;

        private readonly Sequences.Statistics divStartPlotter;

        private readonly Sequences.Statistics divStopPlotter;

        private readonly IRegValve regV;

        private readonly IFlowMeter flowMeter;

        private readonly Diverter diverter;

        /// <summary>
        /// Set to StartingTest by Start and moved forward only by Run; Stop reads it to choose the
        /// final activity.
        /// </summary>
        private OpState opState;
        public override string ToString()
        {
            return $"{nameof(FlyingStartStopTestOp)}()";
        }

        public FlyingStartStopTestOp(UniCB cb, OutputPath devices, double qFrom, double qTo, int pulsesCount, bool withDiverter, bool isDelayedStart, bool isProlonged, int massPulsesCount, bool readDivTransition, Sequences.Statistics divStartPlotter, Sequences.Statistics divStopPlotter)
        {
            uniCB = cb;
            this.qFrom = qFrom;
            this.qTo = qTo;
            this.pulsesCount = pulsesCount;
            this.withDiverter = withDiverter;
            this.isDelayedStart = isDelayedStart;
            // Prolonged mode and transition reading need a diverter, so both are forced false when
            // withDiverter is false, whatever the caller passed.
            this.isProlonged = (withDiverter && isProlonged);
            this.massPulsesCount = massPulsesCount;
            this.readDivTransition = (withDiverter && readDivTransition);
            this.divStartPlotter = divStartPlotter;
            this.divStopPlotter = divStopPlotter;
            flowMeter = devices.FlowMeter;
            if (flowMeter == null)
            {
                // A missing flow meter or valve fails construction, so later calls can use both
                // without null checks.
                throw new ArgumentNullException("Invalid flow meter");
            }
            regV = devices.RegValve;
            if (regV == null)
            {
                throw new ArgumentNullException("Invalid regulation valve");
            }
            // A Diverter is kept only if withDiverter is set and the device really is a Diverter;
            // otherwise the field is null and Start passes 0 for its number and threshold.
            diverter = ((withDiverter && devices.Diverter is Diverter) ? (devices.Diverter as Diverter) : null);
            log.Debug(ToString());
        }

        public void Start()
        {
            log.InfoFormat("Op.Start() RV#={0} Et#={1} Div#={2} Qfrom={3} Qto={4}", regV.Idx1, flowMeter.Idx1, (diverter != null) ? diverter.DiverterNr : 0, qFrom, qTo);
            // This tests diverter, which stays null when the diverter device is not a
            // Diverter.
            if (diverter != null)
            {
                uniCB.DivResolution = diverter.Resolution;
            }
            uniCB.SetActivity((diverter == null) ? Activity.FlyingStartStopTest : Activity.FlyingStartStopTestWithDiverter);
            uniCB.StartTest(isFromUI: false, flowMeter.Idx1, (diverter != null) ? diverter.DiverterNr : 0, (diverter != null) ? diverter.StartThreshold : 0, isSyncMethod: true, withDiverter, isDelayedStart, isStartStop: false, isProlonged, pulsesCount, massPulsesCount);
            opState = OpState.StartingTest;
        }

        public Event Run()
        {
            log.DebugFormat("Op.Run() opState={0}", opState);
            switch (opState)
            {
                case OpState.StartingTest:
                    {
                        // With NominalFlow 100, a range from 10 to 20 passes, while qTo = 130
                        // fails because 130 > 125.
                        if (qFrom < 0.0 || qFrom >= qTo || qTo > 1.25 * flowMeter.NominalFlow)
                        {
                            return Event.OpArgumentError;
                        }
                        // In prolonged mode massPulsesCount must lie strictly between 0 and
                        // pulsesCount, e.g. 1 to 99 when pulsesCount is 100.
                        if (isProlonged && (massPulsesCount <= 0 || massPulsesCount >= pulsesCount))
                        {
                            return Event.OpArgumentError;
                        }
                        // Each bound is pulled 30% toward the midpoint. For qFrom 10 and qTo 20:
                        // qMid 15, qLo 11.5, qHi 18.5.
                        double qMid = (qFrom + qTo) / 2.0;
                        double qLo = 0.7 * qFrom + 0.3 * qMid;
                        double qHi = 0.7 * qTo + 0.3 * qMid;
                        // Bounds are scaled by 2000 / NominalFlow; with NominalFlow 100, 11.5 and
                        // 18.5 become 230 and 370.
                        uniCB.SetFlow(isFromUI: false, regV.Idx1, 2000.0 * qLo / flowMeter.NominalFlow, 2000.0 * qHi / flowMeter.NominalFlow);
                        // Transition data toward the tank is read once here, at the start; the
                        // stop transition is read where the test ends.
                        if (readDivTransition)
                        {
                            uniCB.DelayStartOrStop(isFromUI: false);
                            uniCB.GetDiverterTransitionData(isFromUI: false, diverter, toTank: true, divStartPlotter);
                        }
                        // The prolonged run goes through two parts before completing; the normal
                        // run has one.
                        opState = ((!isProlonged) ? OpState.TestInProgress : OpState.TestPart1InProgress);
                        if (!isProlonged)
                        {
                            return Event.TestInProgress;
                        }
                        return Event.TestPart1InProgress;
                    }
                case OpState.TestInProgress:
                    {
                        // The test counts as finished only once bit 16 of State is set; until then
                        // each call reports it still in progress.
                        if ((uniCB.State & 16uL) == 0)
                        {
                            return Event.TestInProgress;
                        }
                        if (readDivTransition)
                        {
                            uniCB.DelayStartOrStop(isFromUI: false);
                            uniCB.GetDiverterTransitionData(isFromUI: false, diverter, toTank: false, divStopPlotter);
                        }
                        opState = OpState.TestCompleted;
                        return Event.TestCompleted;
                    }
                case OpState.TestPart1InProgress:
                    {
                        // Part 1 lasts while bit 0x200 of State is set; once it clears, the op
                        // moves to part 2 without reading any transition data.
                        if ((uniCB.State & 0x200) != 0)
                        {
                            return Event.TestPart1InProgress;
                        }
                        opState = OpState.TestPart2InProgress;
                        return Event.TestPart2InProgress;
                    }
                case OpState.TestPart2InProgress:
                    {
                        if ((uniCB.State & 16uL) == 0)
                        {
                            return Event.TestPart2InProgress;
                        }
                        if (readDivTransition)
                        {
                            uniCB.DelayStartOrStop(isFromUI: false);
                            uniCB.GetDiverterTransitionData(isFromUI: false, diverter, toTank: false, divStopPlotter);
                        }
                        opState = OpState.TestCompleted;
                        return Event.TestCompleted;
                    }
                // Reached only in TestCompleted, so every later Run keeps returning TestCompleted.
                default:
                    return Event.TestCompleted;
            }
        }

        public void Stop()
        {
            log.Info("Op.Stop()");
            // A completed test ends in TestCompleted; a test stopped before completion ends in Idle.
            uniCB.SetActivity((opState == OpState.TestCompleted) ? Activity.TestCompleted : Activity.Idle);
            uniCB.StopAll(isFromUI: false);
        }
    }
}
