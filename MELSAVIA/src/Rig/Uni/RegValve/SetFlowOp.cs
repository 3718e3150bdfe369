/*
 * Drives a regulation valve until a flow meter shows the requested flow, as a polled state
 * machine. Start sets the delay and timeout deadlines, asks the control board to measure flow and
 * enters the waiting state. Each later Run call advances one step and returns an Event. Once a
 * reading is available and the delay has passed, the flow window is converted to meter frequency
 * and sent to the board, and Run then watches the measured flow until it stays inside the window
 * long enough. Stop ends board flow control unless told to leave it running, and the valve's
 * dictionary can learn the position that gave each requested flow.
 */
using System;
using Config.Entities;
using MELSAVIA.Boxes;
using Common;
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.RegValve
{
    public class SetFlowOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (SetFlowOp));

        public const double RqrdFlowRangeRatio = 0.50;   // if 0.5 then range=halfRange

        private readonly UniCB uniCB;
        private readonly Uni.RegValve.RegValve regV;
        private readonly IFlowMeter flowMeter;
        private OpState opState;
        private readonly double maximalFlow;

        private double currentReqFlowLo;  // kopírujeme a prepisujeme target, ktorý sa potom musí rovnať ali byť mimo zadaný interval [Lo, Hi]
        private double currentReqFlowHi;  // kopírujeme a prepisujeme target, ktorý sa potom musí rovnať ali byť mimo zadaný interval [Lo, Hi]
        /// <summary>
        /// Corrected and narrowed window, copied into currentReqFlowLo/Hi on each waiting step; the
        /// midpoint targetFlowAve is also the key for stored valve positions.
        /// </summary>
        private readonly double shrinkedTgtFlowLo;
        private readonly double shrinkedTgtFlowHi;
        private readonly double targetFlowAve;

        private double targetPositionLo, targetPositionHi;

        private readonly int timeout;
        private readonly int delay;
        /// <summary>
        /// Absolute StateMachine times: setFlowTime is when the flow command may first be sent, and
        /// expireTime is when Run starts returning RegulValveTimeOut.
        /// </summary>
        private int setFlowTime;
        private int expireTime;

        private readonly bool leaveFlowControlRunning;

        private DoubleBox msrdFlow;
        /// <summary>
        /// Count of consecutive SettingFlow calls with the flow inside the window; any reading
        /// outside the window resets it to zero.
        /// </summary>
        private int isFlowOkDuration;

        public override string ToString()
        {
            return $"SetFlowOp({regV.Name}, Qfrom={shrinkedTgtFlowLo}, Qto={shrinkedTgtFlowHi})";
        }

        public SetFlowOp(UniCB uniCB,
            IRegValve regValve,
            IFlowMeter flowMeter,
            double qFrom, double qTo,
            DoubleBox msrdFlow,
            int timeout,
            int delay,
            bool leaveFlowControlRunning)
        {
            this.uniCB = uniCB;
            if (this.uniCB == null)
                throw new ArgumentNullException("Control board is null or not Uni");

            regV = regValve as Uni.RegValve.RegValve;
            if (regV == null)
                throw new ArgumentNullException($"{regValve.Name} is not Uni.RegValve");

            this.flowMeter = flowMeter;
            if (this.flowMeter == null)
                throw new ArgumentNullException(nameof(flowMeter));
            // Upper limit for a request: Run rejects a lower bound above 125% of the meter's
            // nominal flow, e.g. a nominal 40 gives a limit of 50.
            maximalFlow = flowMeter.NominalFlow * 1.25;


            // Each requested bound has the meter's correction at that flow subtracted before any
            // other arithmetic.
            var corrFrom = qFrom - MeasurementCorrection.GetCorrection(qFrom, flowMeter.Corrections);
            var corrTo = qTo - MeasurementCorrection.GetCorrection(qTo, flowMeter.Corrections);
            targetFlowAve = (corrFrom + corrTo)/2; // average
            // Moves each bound halfway toward the midpoint: for qFrom 10 and qTo 20 with no
            // correction, the average is 15 and the window becomes 12.5 to 17.5.
            shrinkedTgtFlowLo = RqrdFlowRangeRatio*corrFrom + (1 - RqrdFlowRangeRatio)*targetFlowAve;
            shrinkedTgtFlowHi = RqrdFlowRangeRatio*corrTo + (1 - RqrdFlowRangeRatio)*targetFlowAve;

            this.msrdFlow = msrdFlow;
            this.timeout = timeout;
            this.delay = delay;
            this.leaveFlowControlRunning = leaveFlowControlRunning;

            log.Debug(ToString());          
        }

        /// <summary>
        /// The shorter overloads fill in defaults: leaveFlowControlRunning false, then delay 0,
        /// then an int.MaxValue timeout, which Start's overflow check turns into a deadline Run
        /// never passes.
        /// </summary>
        public SetFlowOp(UniCB uniCB,
            IRegValve regValve,
            IFlowMeter flowMeter, 
            double qFrom, double qTo,
            DoubleBox flowbox, int timeout, int delay)
            : this(uniCB, regValve, flowMeter, qFrom, qTo, flowbox, timeout, delay, false)
        {}
        public SetFlowOp(UniCB uniCB,
            IRegValve regValve, 
            IFlowMeter flowMeter,
            double qFrom, double qTo,
            DoubleBox flowbox, int timeout)
            : this(uniCB, regValve, flowMeter, qFrom, qTo, flowbox, timeout, 0, false)
        {}
        public SetFlowOp(UniCB uniCB,
            IRegValve regValve, 
            IFlowMeter flowMeter,
            double qFrom, double qTo,
            DoubleBox flowbox)
            : this(uniCB, regValve, flowMeter, qFrom, qTo, flowbox, int.MaxValue, 0, false)
        {}


        /// <summary>
        /// States Run dispatches on; ValveMoveToPosition1 and 2 issue a MoveToPosition one call
        /// apart, and SettingPosition waits for the valve to enter the target band before returning
        /// to flow measurement.
        /// </summary>
        private enum OpState { Idle, ValveMoveToPosition1, ValveMoveToPosition2, ValveMoveToPosition3, SettingPosition, Wait4FlowMsrmntAndSendRVMove, SettingFlow, FlowReached, SendCommandAgain }

        /// <summary>
        /// Looks up a stored position by exact key and returns a band of ±5% around it clamped to
        /// 0..100, e.g. a stored 98 gives 93.1 to 100; with no entry both bounds are 0 and the
        /// result is false.
        /// </summary>
        private bool FetchTargetPosition(double avgReqFlow, out double positionLo, out double positionHi)
        {
            double position;
            if (regV.Dict.TryGetValue(avgReqFlow, out position))
            {
                positionLo = Math.Max(position*0.95, 0.0);
                positionHi = Math.Min(position*1.05, 100.0);
                return true;
            }
            positionLo = 0.0;
            positionHi = 0.0;
            return false;
        }

        /// <summary>
        /// Overwrites any earlier entry for the same flow; the dictionary belongs to the valve, so
        /// what is stored here outlives this operation.
        /// </summary>
        private void StoreTargetPosition(double avgReqFlow, double actPosition)
        {
            regV.Dict[avgReqFlow] = actPosition;
        }

        #region IOperation Members
        public void Start()
        {
            log.InfoFormat("SetFlowOp:Start() rv#={0} flowMtr#={1} TARGET: flowLo={2} flowHi={3}",
                regV.Idx1, flowMeter.Idx1, currentReqFlowLo, currentReqFlowHi);

            // The delay postpones only the SetFlow command; until it passes, the waiting state
            // keeps returning Starting.
            setFlowTime = StateMachine.Time + delay;
            expireTime = StateMachine.Time + timeout;
            // With a large timeout the int sum wraps negative in the default unchecked context, so
            // it is clamped to int.MaxValue, which Run's strict comparison never exceeds.
            if (expireTime < 0)
                expireTime = int.MaxValue;  // prevent overflow
            isFlowOkDuration = 0;
            // Measurement must be requested here before Run can see MsrmntAvailable in the waiting
            // state.
            uniCB.MeasureFlow(false, flowMeter.Idx1);
            opState = OpState.Wait4FlowMsrmntAndSendRVMove;
       }

        public Event Run()
        {
            log.DebugFormat("Op.Run() opState={0}", opState);
            // The deadline is checked first on every call, so it applies in every state, including
            // after the flow was reached.
            if (StateMachine.Time > expireTime)
                return Event.RegulValveTimeOut;

            if (opState == OpState.Wait4FlowMsrmntAndSendRVMove)
            {
                // With the meter at DebugMode.Low the operation reports success at once, without
                // any valve command.
                if (flowMeter.DebugLevel == DebugMode.Low)
                    return Event.FlowReached;
                if (!flowMeter.MsrmntAvailable)
                    return Event.Starting;

                flowMeter.ReadFlow();

                // copy/paste required flow 
                currentReqFlowLo = shrinkedTgtFlowLo;
                currentReqFlowHi = shrinkedTgtFlowHi;
                // The window must be non-empty, reach above zero and start no higher than
                // maximalFlow; otherwise OpArgumentError is returned and the state stays
                // unchanged.
                if ((currentReqFlowLo >= currentReqFlowHi) || (currentReqFlowLo > maximalFlow) || (currentReqFlowHi <= 0))
                    return Event.OpArgumentError;

                if (StateMachine.Time > setFlowTime)
                {
                    // Bounds are converted to meter frequency by NominalFreq/NominalFlow: with a
                    // nominal flow of 40 and a nominal frequency of 400, a bound of 12.5 becomes
                    // 125.
                    uniCB.SetFlow(false, regV.Idx1, currentReqFlowLo * flowMeter.NominalFreq / flowMeter.NominalFlow, currentReqFlowHi * flowMeter.NominalFreq / flowMeter.NominalFlow);
                    log.InfoFormat("Run(): rv#={0} TARGET: flowLo={1} flowHi={2}", regV.Idx1, currentReqFlowLo, currentReqFlowHi);
                    opState = OpState.SettingFlow;
                }

                return Event.Starting;
            }
            // Each valve-move state takes one Run call and returns Starting, so the move command
            // goes out one call after ValveMoveToPosition1.
            if (opState == OpState.ValveMoveToPosition1)
            {
                opState = OpState.ValveMoveToPosition2;
                return Event.Starting;
            }
            if (opState == OpState.ValveMoveToPosition2)
            {
                regV.MoveToPosition(false, this.targetPositionLo, this.targetPositionHi);
                opState = OpState.SettingPosition;
                return Event.Starting;
            }
            if (opState == OpState.ValveMoveToPosition3)
            {
                opState = OpState.SettingPosition;
                return Event.Starting;
            }
            if (opState == OpState.SettingPosition)
            {
                double position = regV.Position;
                if ((targetPositionLo <= position) && (position <= targetPositionHi))
                    opState = OpState.Wait4FlowMsrmntAndSendRVMove;
                return Event.Starting;
            }

            if (opState == OpState.SettingFlow)
            {
                flowMeter.ReadFrequency();
                var curFlow = flowMeter.ReadFlow();
                // A zero reading is not copied to msrdFlow, so the box keeps the last nonzero
                // value.
                if (msrdFlow != null && curFlow != 0)
                    msrdFlow.Val = curFlow;

                if ((currentReqFlowLo <= curFlow) && (curFlow <= currentReqFlowHi))
                {
                    ++isFlowOkDuration;
                    // Success needs FlowStableSec consecutive in-range calls; with FlowStableSec
                    // 5, readings in, in, out restart the count at the out reading.
                    if (isFlowOkDuration >= regV.FlowStableSec)
                    {
                        if (regV.StoredPositionReuse)
                        {
                            var position = regV.Position;
                            double pos1;
                            // An existing position for this flow is averaged with the current one,
                            // e.g. a stored 40% and a current 50% store 45%, so the stored value
                            // moves halfway toward each new success.
                            if (regV.Dict.TryGetValue(targetFlowAve, out pos1))
                            {
                                this.StoreTargetPosition(targetFlowAve, (position+pos1)/2);
                                log.InfoFormat("Run(): rv#={0} reqFlow={1} pos={2}% stored={3} <--- Updating a stored position", regV.Idx1, targetFlowAve, position.ToString("F1"), pos1);
                            }
                            else
                            {
                                this.StoreTargetPosition(targetFlowAve, position);
                                log.InfoFormat("Run(): rv#={0} reqFlow={1} pos={2}% <--- Storing a new position", regV.Idx1, targetFlowAve, position.ToString("F1"));
                            }
                        }
                        log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2}, REACHED)", curFlow, currentReqFlowLo, currentReqFlowHi);
                        // After this, Run keeps returning FlowReached through the fallthrough
                        // below until Stop or the deadline.
                        opState = OpState.FlowReached;
                        return Event.FlowReached;
                    }
                    log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2}, FLOW_OK_TIMER={3}s)", curFlow, currentReqFlowLo, currentReqFlowHi, isFlowOkDuration);
                    return Event.Busy;
                }
                isFlowOkDuration = 0;
                log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2})", curFlow, currentReqFlowLo, currentReqFlowHi);
                return Event.Busy;
            }
            // Reached in the FlowReached and Idle states; the flow is read once more only for the
            // log.
            log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2}, REACHED)", flowMeter.ReadFlow(), currentReqFlowLo, currentReqFlowHi);
            return Event.FlowReached;
        }



        public void Stop()
        {
            // Resetting to Idle means a later Start begins from its own setup and not from the old
            // state.
            if (!leaveFlowControlRunning)
                uniCB.StopFlowControl(false, regV.Idx1);
            opState = OpState.Idle;
        }
        #endregion

   }
}
