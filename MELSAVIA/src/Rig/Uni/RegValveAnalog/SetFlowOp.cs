/*
 * Regulates a valve until the flow meter reading stays inside a target band, as an operation
 * driven by Start, repeated Run calls that each return an Event, and Stop. The constructor
 * corrects the requested bounds, averages them and narrows the band toward the average. Run waits
 * for a flow measurement and a start delay, sends the band to the board as frequencies, then
 * counts consecutive in-band readings up to the valve's FlowStableSec. With StoredPositionReuse
 * on, the valve position at that moment goes into the valve's Dict, keyed by the average target
 * flow.
 */
using System;
using System.Linq;
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Boxes;
using Config.Entities;

namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
    public class SetFlowOp : IOperation
    {
        private enum OpState
        {
            Idle = 0,
            ValveMoveToPosition1,
            ValveMoveToPosition2,
            ValveMoveToPosition3,
            SettingPosition,
            Wait4FlowMsrmntAndSendRVMove,
            SettingFlow,
            FlowReached,
            SendCommandAgain
        }
        private UniCB uniCB;
        private RegValve regV;
        private IFlowMeter flowMeter;
        private double shrinkedTgtFlowLo;        // target flow range that is narrowed by a coefficient
        private double shrinkedTgtFlowHi;        //
        /// <summary>
        /// Sets the share of each bound's distance from the average that survives narrowing: 1
        /// would keep the band as requested, and 0 would collapse it onto the average.
        /// </summary>
        public const double RqrdFlowRangeRatio = 0.7;
        private double targetFlowAve = 0;
        private OpState opState;
        /// <summary>
        /// timeout and delay are in StateMachine.Time units and are added to the time at Start to
        /// form absolute deadlines.
        /// </summary>
        private int timeout;
        private int delay;
        private int expireTime;
        private bool leaveFlowControlRunning;
        private static readonly ILog log = LogManager.GetLogger(typeof(SetFlowOp));

        /// <summary>
        /// Copied from the narrowed band once a measurement is available in Run; until then they
        /// stay 0.
        /// </summary>
        private double currentReqFlowLo;
        private double currentReqFlowHi;
        /// <summary>
        /// Set to 1.25 times the nominal flow; Run rejects a band whose lower bound lies above it.
        /// </summary>
        private double maximalFlow;
        private double targetPositionLo = 0;
        private double targetPositionHi = 0;
        private int setFlowTime;
        private DoubleBox msrdFlow;
        /// <summary>
        /// Counts consecutive Run calls with the reading in band; Start and any reading outside the
        /// band reset it.
        /// </summary>
        private int isFlowOkDuration = 0;

        public override string ToString()
        {
            return string.Format("SetFlowOp({0}, Qfrom={1}, Qto={2})", regV.Name, shrinkedTgtFlowLo, shrinkedTgtFlowHi);
        }

        public SetFlowOp(UniCB uniCB, IRegValve regValve, IFlowMeter flowMeter, double qFrom, double qTo, DoubleBox msrdFlow, int timeout, int delay, bool leaveFlowControlRunning)
        {
            this.uniCB = uniCB;
            if (this.uniCB == null) {
                throw new ArgumentNullException("Control board is null or not Uni");
            }
            regV = regValve as RegValve;
            if (regV == null) {
                throw new ArgumentNullException(regValve.Name + " is not Uni.RegValveAnalog");
            }
            this.flowMeter = flowMeter;
            if (this.flowMeter == null) {
                throw new ArgumentNullException("flowMeter");
            }
            maximalFlow = flowMeter.NominalFlow * 1.25; // a servicing flow coefficient of a calibration rig is 1.25
            double corr;
            // Each bound has the correction that MeasurementCorrection.GetCorrection finds for it
            // subtracted, before averaging and narrowing.
            corr = MeasurementCorrection.GetCorrection(qFrom, this.flowMeter.Corrections);
            qFrom = qFrom - corr;
            corr = MeasurementCorrection.GetCorrection(qTo, this.flowMeter.Corrections);
            qTo = qTo - corr;
            targetFlowAve = (qFrom + qTo) / 2;          // average target flow, will be used as storage key
            // flow ranges narrowed by coefficient
            shrinkedTgtFlowLo = RqrdFlowRangeRatio * qFrom + (1 - RqrdFlowRangeRatio) * targetFlowAve;
            // Together with the line above, this moves each bound 30% of the way toward the
            // average: bounds 9 and 11 average 10 and narrow to 0.7*9 + 0.3*10 = 9.3 and 0.7*11 +
            // 0.3*10 = 10.7.
            shrinkedTgtFlowHi = RqrdFlowRangeRatio * qTo + (1 - RqrdFlowRangeRatio) * targetFlowAve;

            this.msrdFlow = msrdFlow;

            this.timeout = timeout;
            this.delay = delay;
            this.leaveFlowControlRunning = leaveFlowControlRunning;
            log.Debug(ToString());
        }
        public SetFlowOp(UniCB uniCB, IRegValve regValve, IFlowMeter flowMeter, double qFrom, double qTo, DoubleBox msrdFlow, int timeout, int delay)
            : this(uniCB, regValve, flowMeter, qFrom, qTo, msrdFlow, timeout, delay, false)
        { }

		// new mode: the algorithm takes an average target flow, finds 
		// corresponding position in the dictionary and assigns Lo an Hi position
		// boundaries by a coefficient
        private bool FetchTargetPosition(double avgReqFlow, out double positionLo, out double positionHi)
        {
            double pos;
            if (regV.Dict.TryGetValue(avgReqFlow, out pos))
            {
                positionLo = Math.Max(pos*0.95, 0);
                positionHi = Math.Min(pos*1.05, 100);
                return true;
            } else {
                positionLo = 0;
                positionHi = 0;
                return false;
            }
        }

		// new mode: a measured position is stored only once - for the average flow
        private void StoreTargetPosition(double avgReqFlow, double actPosition)
        {
            // The dictionary belongs to the valve, so entries persist across SetFlowOp instances
            // for that valve; an existing key is not replaced.
            if (!regV.Dict.ContainsKey(targetFlowAve)) {
                regV.Dict.Add(avgReqFlow, actPosition);
            }
        }

        // call after one time initialisation, restart is possible
        public void Start()
        {
            log.InfoFormat("SetFlowOp:Start() rv#={0} flowMtr#={1} TARGET: flowLo={2} flowHi={3}", 
                regV.Idx1, flowMeter.Idx1, currentReqFlowLo, currentReqFlowHi);
            // Both deadlines are absolute StateMachine.Time values, so a restart recomputes them
            // and also clears the stability count.
            setFlowTime = StateMachine.Time + delay;
            expireTime = StateMachine.Time + timeout;
            // An addition past int.MaxValue wraps to a negative value, so a very large timeout
            // becomes a deadline that is never passed.
            if (expireTime < 0) {
                expireTime = int.MaxValue;
            }
            isFlowOkDuration = 0;
            // Asks the board to measure this meter; Run waits until MsrmntAvailable reports the
            // result before sending any setpoint.
            uniCB.MeasureFlow(false, flowMeter.Idx1);
            opState = OpState.Wait4FlowMsrmntAndSendRVMove;
        }

        public Event Run()
        {
            log.DebugFormat("Op.Run() opState={0}", opState);

            // The deadline is checked before any state is handled, so a timeout ends the operation
            // whichever step is running.
            if (StateMachine.Time > expireTime)
            {
                return Event.RegulValveTimeOut;  
            }
            if (opState == OpState.Wait4FlowMsrmntAndSendRVMove) {
                if (!flowMeter.MsrmntAvailable) {
                    return Event.Starting;
                }
                flowMeter.ReadFlow();
                currentReqFlowLo = shrinkedTgtFlowLo;
                currentReqFlowHi = shrinkedTgtFlowHi;
                // Rejects an empty or inverted band, a band whose lower bound is above 1.25 times
                // the nominal flow, and a band lying entirely at or below zero.
                if (currentReqFlowLo >= currentReqFlowHi || currentReqFlowLo > maximalFlow || currentReqFlowHi <= 0) {
                    return Event.OpArgumentError;
                }
                // we take a few seconds before setting flow, to let the flow meter measure actual flow first
                if (StateMachine.Time > setFlowTime) {
                    // The bounds are sent as frequencies by inverting ReadFlow's scaling: at
                    // NominalFlow 10 and NominalFreq 2000, the band 9.3 to 10.7 becomes 1860 to
                    // 2140. Until the delay has passed, Run keeps returning Starting.
                    uniCB.SetFlow(false, regV.Idx1,
                        flowMeter.NominalFreq * currentReqFlowLo / flowMeter.NominalFlow,
                        flowMeter.NominalFreq * currentReqFlowHi / flowMeter.NominalFlow);
                    log.InfoFormat("Run(): rv#={0} TARGET: flowLo={1} flowHi={2}",
                        regV.Idx1, currentReqFlowLo, currentReqFlowHi);
                    opState = OpState.SettingFlow;
                }
                return Event.Starting;
            }
            // 
            // New mode of operation: we don't move a valve to a position, we rely on a flow only
            // We keep the following blocks of code to be able to revert the solution
            // 
            if (opState == OpState.ValveMoveToPosition1) {
                opState = OpState.ValveMoveToPosition2;
                return Event.Starting;
            }
            if (opState == OpState.ValveMoveToPosition2) {
                regV.MoveToPosition(false, targetPositionLo);
                opState = OpState.SettingPosition;
                return Event.Starting;
            }
            if (opState == OpState.ValveMoveToPosition3) {
                opState = OpState.SettingPosition;
                return Event.Starting;
            }
            if (opState == OpState.SettingPosition) {
                double actPosition = regV.Position;
                if (targetPositionLo <= actPosition && actPosition <= targetPositionHi) {
                    opState = OpState.Wait4FlowMsrmntAndSendRVMove;
                    return Event.Starting;
                }
                else {

                    return Event.Starting;
                }
            }
            if (opState == OpState.SettingFlow)
            {
                flowMeter.ReadFrequency();                      // first read frequency
                double actFlow = flowMeter.ReadFlow();          // then ReadFlow() uses last obtained frequency
                // A zero reading, such as one from a multiplexed meter whose slot is not ready,
                // leaves the last published value in msrdFlow.
                if (msrdFlow != null && actFlow != 0) {
                    msrdFlow.Val = actFlow;
                }
                if ((currentReqFlowLo <= actFlow) && (actFlow <= currentReqFlowHi))
                {
        			// wait sometime for the actual flow to stay inside the boundaries
				    // then take the flow as reached
                    ++isFlowOkDuration;
                    // The count grows once per Run call, so FlowStableSec counts consecutive
                    // in-band calls: with 3, the readings in, in, out, in, in, in reach the flow
                    // on the sixth call.
                    if (isFlowOkDuration >= regV.FlowStableSec) {
                        if (regV.StoredPositionReuse)
                        {
                            double actPosition = regV.Position;
                            double storedPosition;
                            if (regV.Dict.TryGetValue(targetFlowAve, out storedPosition))
                            {               // store a broadened error interval if it exists
                                StoreTargetPosition(targetFlowAve, (actPosition + storedPosition) / 2);
                                log.InfoFormat("  Run() rv#={0} reqFlow={1} pos={2}% stored={3} <--- Updating a stored position", 
                                    regV.Idx1, targetFlowAve, actPosition.ToString("F1"), storedPosition);
                            }
                            else
                            {               // store new values
                                StoreTargetPosition(targetFlowAve, actPosition);
                                log.InfoFormat("  Run() rv#={0} reqFlow={1} pos={2}% <--- Storing a new position", 
                                    regV.Idx1, targetFlowAve, actPosition.ToString("F1"));
                            }
                        }
                        log.InfoFormat("  flow = {0} m3/h (lo={1}, hi={2}, REACHED)", 
                                actFlow.ToString("F3"), currentReqFlowLo.ToString("F3"), currentReqFlowHi.ToString("F3"));
                        // Later Run calls fall through to the final return and keep reporting
                        // FlowReached.
                        opState = OpState.FlowReached;
                        return Event.FlowReached;
                    }
                    log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2}, FLOW_OK_TIMER={3}s)", 
                         actFlow, currentReqFlowLo, currentReqFlowHi, isFlowOkDuration);
                    return Event.Busy;
                }
                else
                {       // flow is still out of the boundaries
                    isFlowOkDuration = 0;
                    log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2})",
                         actFlow, currentReqFlowLo, currentReqFlowHi);
                    return Event.Busy;
                }
                
            }
            // Every state not handled above, such as FlowReached or Idle after Stop, reports
            // FlowReached; here the flow is read only for the log.
            log.InfoFormat("flow = {0} m3/h (lo={1}, hi={2}, REACHED)", 
                flowMeter.ReadFlow(), currentReqFlowLo, currentReqFlowHi);
            return Event.FlowReached;
        }

        /// <summary>
        /// Unless leaveFlowControlRunning was set, sends RegVlvMoveToPos for this valve with the
        /// board's first StavDA value. In every case the state returns to Idle, so Start can begin
        /// the operation again.
        /// </summary>
        public void Stop()
        {
			// We control valve by PID. The PID will stop on its own (MELSAVIA_NET Lib).
            if (!leaveFlowControlRunning) {
				// this will kill dangling valves on flow loss
                 uniCB.RegVlvMoveToPos(false, regV.Idx1, uniCB.Data.StavDA[0], -1);
            }
            opState = OpState.Idle;
        }
    }
}
