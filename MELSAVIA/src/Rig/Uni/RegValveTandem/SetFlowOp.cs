/*
 * Brings the flow through one regulation valve into a requested band while a second, fixed valve
 * is held at a set opening. Start derives a working flow band from the current flow, may recall a
 * valve position learned for the same average flow, and sends a flow polling command. Each Run
 * reads both valve positions and the board frequency, converted to flow as frequency × nominal
 * flow / 2000. It then advances the state machine: regulation valve, fixed valve, flow control
 * start, then waiting for stable flow. Once the flow is stable, the position reached is learned in
 * the valve's dictionary.
 */
using System;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.Rig.Uni.FlowMetersInParallel;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    public class SetFlowOp : IOperation
    {
        private readonly UniCB uniCB;
        private readonly MELSAVIA.Rig.Uni.RegValve.RegValve regValve;
        private readonly MELSAVIA.Rig.Uni.RegValve.RegValve fixedRV;
        /// <summary>
        /// The band, in percent, that the fixed valve's position must reach before flow control
        /// starts.
        /// </summary>
        private readonly double fixedPctLo;
        private readonly double fixedPctHi;
        private enum OpState {
            Idle,
            IssueSetPositionCommand,
            SettingPosition,
            IssueSetPositionCommand_FixedRV,
            SettingPosition_FixedRV,
            IssueSetFlowCommand,
            SettingFlow,
            FlowReached
        }
        private readonly int flowMeterNr;
        private readonly double finalReqFlowLo;
        private readonly double finalReqFlowHi;
        private readonly double reqFlowAve;
        private readonly int timeout;
        private readonly int delay;
        private readonly bool leaveFlowControlRunning;

        private OpState opState = OpState.Idle;
        private readonly double nominalFlow;
        private readonly double maximalFlow;
        /// <summary>
        /// The working band sent to the board. Each bound starts at the average and widens to its
        /// final value once the measured flow has reached or passed the average from that side.
        /// </summary>
        private double currentReqFlowLo;
        private double currentReqFlowHi;
        private double targetPositionLo, targetPositionHi;
        /// <summary>
        /// One deadline, set in Start, covers valve positioning and flow settling together. Waiting
        /// states return RegulValveTimeOut once it has passed.
        /// </summary>
        private int expireTime = -1;
        private DoubleBox measuredFlow;
        /// <summary>
        /// Counts consecutive Run calls with the flow inside the working band. It is reset when the
        /// flow leaves the band.
        /// </summary>
        private int flowWithinBoundsTime = 0;

        private static readonly ILog log = LogManager.GetLogger(typeof(SetFlowOp));

        public override string ToString()
        {
            return String.Format("SetFlowOp({0}, Qfrom={1}, Qto={2})", regValve.Name, finalReqFlowLo, finalReqFlowHi);
        }

        public SetFlowOp(IControlBoard cb, IRegValve regV, IRegValve fxdRV,
            float fxdPctLo, float fxdPctHi, IFlowMeter flowMeter,
            double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow, int timeout, int delay,
            bool leaveFlowControlRunning)
        {
            // control board
            uniCB = cb as UniCB;
            if (uniCB == null)
            {
                throw new ArgumentNullException("ctrlBoard is not Uni");
            }

            // regulation valve
            regValve = regV as MELSAVIA.Rig.Uni.RegValve.RegValve;
            if (regValve == null)
            {
                throw new ArgumentNullException("regValve is null or not Uni");
            }

            // fixed regulation valve
            fixedRV = fxdRV as MELSAVIA.Rig.Uni.RegValve.RegValve;
            if (fixedRV == null)
            {
                throw new ArgumentNullException("regValve is null or not Uni");
            }
            this.fixedPctLo = fxdPctLo;
            this.fixedPctHi = fxdPctHi;

            // flow meter
            if (flowMeter is MELSAVIA.Rig.Uni.FlowMeter.FlowMeter)
            {
                flowMeterNr = (flowMeter as MELSAVIA.Rig.Uni.FlowMeter.FlowMeter).Idx1;
                nominalFlow = flowMeter.NominalFlow;
            }
            else if (flowMeter is MELSAVIA.Rig.Uni.FlowMetersInParallel.FlowMeter)
            {
                flowMeterNr = 0;
                nominalFlow = flowMeter.NominalFlow;
            }
            else
            {
                throw new ArgumentNullException("flowMeter is null or not Uni");
            }
            nominalFlow = flowMeter.NominalFlow;

            // maximal flow
            maximalFlow = flowMeter.NominalFlow * 1.25;

            // required flow
            reqFlowAve = (requiredFlowLo + requiredFlowHi) / 2.0;
            // Pulls the requested band 30 % toward its middle. For a request of 4..6 the average
            // is 5 and the final band is 4.3..5.7.
            finalReqFlowLo = 0.7 * requiredFlowLo + 0.3 * reqFlowAve;
            finalReqFlowHi = 0.7 * requiredFlowHi + 0.3 * reqFlowAve;

            // measured flow
            this.measuredFlow = measuredFlow;

            this.timeout = timeout;
            this.delay = delay;
            this.leaveFlowControlRunning = leaveFlowControlRunning;

            log.Debug(this.ToString());
        }

        /// <summary>
        /// Same as the main constructor with leaveFlowControlRunning set to false, so Stop always
        /// stops flow control.
        /// </summary>
        public SetFlowOp(UniCB uniCB, IRegValve regValve, IRegValve fixedRV,
            float fixedPctLo, float fixedPctHi, IFlowMeter flowMeter,
            double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow, int timeout, int delay)
            : this(uniCB, regValve, fixedRV, fixedPctLo, fixedPctHi, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, delay, false)
        {
        }

        /// <summary>
        /// Looks up a position learned for exactly this average flow, since the dictionary is keyed
        /// by the double value. The position is widened by ±5 % and clamped to 0..100. A stored 40
        /// gives 38..42, and a stored 98 gives 93.1..100.
        /// </summary>
        private bool FetchTargetPosition(double avgReqFlow, out double positionLo, out double positionHi)
        {
            double value;
            if (regValve.Dict.TryGetValue(avgReqFlow, out value))
            {
                positionLo = Math.Max(value * 0.95, 0);
                positionHi = Math.Min(value * 1.05, 100);
                return true;
            }

            positionLo = 0;
            positionHi = 0;
            return false;
        }

        private void StoreTargetPosition(double avgReqFlow, double actPosition)
        {
            if (!regValve.Dict.ContainsKey(avgReqFlow))
            {
                regValve.Dict.Add(avgReqFlow, actPosition);
            }
            else
            {
                regValve.Dict[avgReqFlow] = actPosition;
            }
        }

        public void Start()
        {
            double measFreq = uniCB.RefFrequency;
            currentReqFlowLo = reqFlowAve;
            currentReqFlowHi = reqFlowAve;
            // Without a frequency reading, both bounds take their final values at once. With a
            // reading, a flow of 4 against an average of 5 widens only the upper bound, giving a
            // working band of 5..5.7.
            if (measFreq != 0)
            {
            double measflow = (measFreq * nominalFlow) / 2000.0;
            if (measuredFlow != null)
            {
                measuredFlow.Val = measflow;
            }
                if (measflow >= reqFlowAve)
                {
                    currentReqFlowLo = finalReqFlowLo;
                }
                if (measflow <= reqFlowAve)
                {
                    currentReqFlowHi = finalReqFlowHi;
                }
            }
            else
            {
                currentReqFlowLo = finalReqFlowLo;
                currentReqFlowHi = finalReqFlowHi;
            }

            flowWithinBoundsTime = 0;

            // set regulation valve position?
            if (regValve.StoredPositionReuse && this.FetchTargetPosition(reqFlowAve, out targetPositionLo, out targetPositionHi))
            {
                log.InfoFormat("Start(): rv#={0} flowMtr#={1} TARGET: flowLo={2} flowHi={3} FETCHED: posLo={4} posHi={5}",
                    regValve.Idx1, flowMeterNr, currentReqFlowLo, currentReqFlowHi, targetPositionLo, targetPositionHi);
                opState = OpState.IssueSetPositionCommand;
            }
            else
            {
                log.InfoFormat("Start(): rv#={0} flowMtr#={1} TARGET: flowLo={2} flowHi={3}",
                    regValve.Idx1, flowMeterNr, currentReqFlowLo, currentReqFlowHi);
                opState = OpState.IssueSetPositionCommand_FixedRV;
            }

            // If the sum overflows, unchecked arithmetic wraps it negative. It is then replaced by
            // Int32.MaxValue, which means no time limit.
            expireTime = StateMachine.Time + timeout;
            if (expireTime < 0)
            {
                expireTime = Int32.MaxValue;
            }

            // issue polling command
            uniCB.MeasureFlow(false, flowMeterNr);
        }

        public Event Run()
        {
            // acquire data
            // ...regulation valve
            double actPosition = regValve.Position;
            // ...fixed regulation valve
            double actFixedPosition = fixedRV.Position;
            // ...flow meter
            double measFreq = uniCB.RefFrequency;
            // The conversion happens before the zero check. A zero reading therefore gives a flow
            // of 0 that is logged but leaves the shared box and the working band unchanged.
            double measuredFlow = (measFreq * nominalFlow) / 2000.0;
            if (measFreq != 0)
            {
                if (this.measuredFlow != null)
                {
                    this.measuredFlow.Val = measuredFlow;
                }
                if (measuredFlow >= reqFlowAve)
                {
                    currentReqFlowLo = finalReqFlowLo;
                }
                if (measuredFlow <= reqFlowAve)
                {
                    currentReqFlowHi = finalReqFlowHi;
                }
            }

            log.InfoFormat("Run(): rv#={0} pos={1}% freq={2} flow={3} opState={4}",
                regValve.Idx1, actPosition.ToString("F1"), measFreq, measuredFlow, opState);

            // state machine
            if (opState == OpState.IssueSetPositionCommand)
            {
                // issue "set regulation valve position" command
                regValve.MoveToPosition(false, targetPositionLo, targetPositionHi);
                opState = OpState.SettingPosition;

                return Event.None;
            }

            if (opState == OpState.SettingPosition)
            {
                // Reaching the band only moves on to the fixed valve; the timeout is tested only
                // while the position is still outside it.
                if (targetPositionLo <= actPosition && actPosition <= targetPositionHi)
                {
                    opState = OpState.IssueSetPositionCommand_FixedRV;
                }
                else if (StateMachine.Time > expireTime)
                {
                    return Event.RegulValveTimeOut;
                }
                return Event.None;
            }

            if (opState == OpState.IssueSetPositionCommand_FixedRV)
            {
                // issue "set fixed regulation valve position" command
                fixedRV.MoveToPosition(false, fixedPctLo, fixedPctHi);
                opState = OpState.SettingPosition_FixedRV;

                return Event.None;
            }

            if (opState == OpState.SettingPosition_FixedRV)
            {
                if (fixedPctLo <= actFixedPosition && actFixedPosition <= fixedPctHi)
                {
                    opState = OpState.IssueSetFlowCommand;
                }
                else if (StateMachine.Time > expireTime)
                {
                    return Event.RegulValveTimeOut;
                }
                return Event.None;
            }

            if (opState == OpState.IssueSetFlowCommand)
            {
                // Rejects a working band that is empty or inverted, whose lower bound exceeds 1.25
                // × nominal flow, or whose upper bound is at or below zero. A request of 5..5
                // gives a band of 5..5 here and fails.
                if (this.currentReqFlowLo >= this.currentReqFlowHi ||
                    this.currentReqFlowLo > this.maximalFlow || this.currentReqFlowHi <= 0)
                {
                    return Event.OpArgumentError; // actually this validation should have run in Start()
                }
                log.InfoFormat("Run(): rv#={0} flowMtr#={1} TARGET: flowLo={2} flowHi={3}",
                    regValve.Idx1, flowMeterNr, currentReqFlowLo, currentReqFlowHi);

                // request "start flow control"
                double reqFreqLo = (2000.0 * this.currentReqFlowLo) / this.nominalFlow;
                double reqFreqHi = (2000.0 * this.currentReqFlowHi) / this.nominalFlow;
                uniCB.SetFlow(false, regValve.Idx1, reqFreqLo, reqFreqHi);

                opState = OpState.SettingFlow;
                return Event.None;
            }

            if (opState == OpState.SettingFlow)
            {
                if (currentReqFlowLo <= measuredFlow && measuredFlow <= currentReqFlowHi)
                {
                    // The counter is compared before it is incremented. With FlowStableSec 3 it is
                    // compared as 0, 1, 2 and 3, so the flow must be in band on four consecutive
                    // calls.
                    if (flowWithinBoundsTime++ >= regValve.FlowStableSec)
                    {

                        // store optimal position for this flow setting
						if (regValve.StoredPositionReuse)
						{
							double flow;
                            // The value read into flow is the previously stored position, and the
                            // new position is averaged with it. A stored 40 and an actual 44 store
                            // 42.
                            if (regValve.Dict.TryGetValue(reqFlowAve, out flow))
							{
								StoreTargetPosition(reqFlowAve, (double)(actPosition + flow) / 2.0);
                                log.InfoFormat("Run(): rv#={0} reqFlow={1} pos={2}% stored={3} <--- Updating a stored position",
                                    regValve.Idx1, reqFlowAve, actPosition.ToString("F1"), flow);
                            }
							else
							{
								StoreTargetPosition(reqFlowAve, actPosition);
                                log.InfoFormat("Run(): rv#={0} reqFlow={1} pos={2}% <--- Storing a new position",
                                    regValve.Idx1, reqFlowAve, actPosition.ToString("F1"));
                            }
						}
						
                        opState = OpState.FlowReached;
                        return Event.FlowReached;
                    }
                    return Event.None;
                }

                // Flow out of band after the deadline ends the operation. Otherwise the stability
                // count restarts from zero.
                if (StateMachine.Time > expireTime)
                {
                    return Event.RegulValveTimeOut;
                }

                // restart counter as flow was out of bounds
                flowWithinBoundsTime = 0;

                return Event.None;
            }

            // Reached from FlowReached and from Idle, so calls after success, or after Stop, keep
            // returning FlowReached.
            return Event.FlowReached;
        }

        public void Stop() 
        {
            opState = OpState.Idle;
            if (!leaveFlowControlRunning)
            {
                uniCB.StopFlowControl(false, regValve.Idx1);
            }
        }
    }
}
