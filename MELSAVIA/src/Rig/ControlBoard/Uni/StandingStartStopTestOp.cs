/*
 * Runs a standing start/stop test as an operation that a caller steps through. The constructor
 * resolves the flow meter, and the diverter when one is requested, from the output path. Start
 * configures the control board and starts the test with the requested pulse count. Each call to
 * Run moves a three-state machine forward, ending when the board's reference pulse count reaches
 * that count. Stop sets the board's activity from the final state and stops the board.
 */
using System;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.Rig.Uni.FlowMeter;
using log4net;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
public class StandingStartStopTestOp : IOperation
    {
        private enum OpState { StartingTest, TestInProgress, TestCompleted };
        private readonly UniCB uniCB;

        private readonly FlowMeter flowMeter;
        private readonly MELSAVIA.Rig.Uni.Diverter.Diverter diverter;
        private readonly Int32 pulsesCount;
        private readonly bool withDiverter;
        private OpState opState;

        public override string ToString() { return string.Format("StandingStartStopTestOp()"); }

        public StandingStartStopTestOp(UniCB cb, OutputPath devices, Int32 pulsesCount, bool withDiverter)
        {
            uniCB = cb;

            // The cast uses "as", so a device of another type gives null and reaches the exception
            // below instead of an InvalidCastException.
            flowMeter = devices.FlowMeter as FlowMeter;
            if (flowMeter == null)
                throw new ArgumentNullException("Invalid flow meter");
            this.pulsesCount = pulsesCount;
            this.withDiverter = withDiverter;

            if (withDiverter)
            {
                // The diverter is looked up and checked only when withDiverter is true; otherwise
                // it stays null and Start never reads it.
                diverter = devices.Diverter as MELSAVIA.Rig.Uni.Diverter.Diverter;
                if (diverter == null)
                    throw new ArgumentNullException("Invalid diverter");
            }
            log.Debug(ToString());
        }

        public void Start()
        {
            log.InfoFormat("Start() Et#={0} pulses={1} withDiverter={2}",
                flowMeter.Idx1, pulsesCount, withDiverter);

            if (withDiverter)
            {
                // The diverter's resolution is copied to the board before StartTest is issued.
                uniCB.DivResolution = diverter.Resolution;
            }
            uniCB.SetActivity(Activity.StandingStartStopTest);
            // The board receives diverter number 0 when no diverter is used, and pulsesCount as
            // the pulse target.
            uniCB.StartTest(false, flowMeter.Idx1, withDiverter ? diverter.DiverterNr : 0, 0, false, withDiverter, false, true, false, pulsesCount, -1);
            opState = OpState.StartingTest;
        }

        public Event Run()
        {
            log.DebugFormat("Run() opState={0}", opState);

            switch(opState)
            {
                case OpState.StartingTest:
                    // The first Run after Start reports progress without checking pulses, so
                    // completion can be reported no earlier than the second call.
                    opState = OpState.TestInProgress;
                    return Event.TestInProgress;
                case OpState.TestInProgress:
                    // Example: with pulsesCount 1000, RefPulses 999 keeps the test in progress and
                    // 1000 completes it; a pulsesCount of 0 or less completes on the second call.
                    if (uniCB.RefPulses >= pulsesCount)
                    {
                        opState = OpState.TestCompleted;
                        return Event.TestCompleted;
                    }
                    return Event.TestInProgress;
                case OpState.TestCompleted:
                // Once completed, every further Run returns TestCompleted without touching the
                // board.
                default:
                    return Event.TestCompleted;
            }
        }

        public void Stop()
        {
            log.Info("Stop()");

            // A test stopped before completion leaves the board Idle rather than TestCompleted.
            uniCB.SetActivity(opState == OpState.TestCompleted ? Activity.TestCompleted : Activity.Idle);
            uniCB.StopAll(false);
        }
        //-----------------------------------------------------------------------------
        private static readonly ILog log = LogManager.GetLogger(typeof(StandingStartStopTestOp));
    }
}
