/*
 * Moves a regulating valve until its reported position lies within a percentage window, as a
 * polled operation. Start fixes the deadline and arms the move; each Run then either sends a move
 * to the window's lower bound or checks the position. If the board's FullState flag is clear, the
 * move is sent again. Valves numbered below 6 resend on every check until the deadline, while
 * higher-numbered valves are sent the move once and then only watched. Once the window is reached,
 * every later Run until the next Start returns PositionReached without reading the valve.
 */
using System;
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Boxes;
using Config.Entities;

namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
    public class SetRegValvePositionOp : IOperation
    {
        private enum OpState
        {
            Idle = 0,
            MoveToPosition,
            CheckState,
            MovingToPosition
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(SetRegValvePositionOp));
        private OpState opState;
        private UniCB uniCB;
        private RegValve regV;
        /// <summary>
        /// Cached valve number, used only in log lines.
        /// </summary>
        private int regValveNr;
        private double posLoPct;
        private double posHiPct;
        private int timeout;
        private int expireTime;
        /// <summary>
        /// Set once the window is reached and cleared by Start; it short-circuits later Run calls.
        /// </summary>
        private bool positionReached;

        public override string ToString()
        {
            return string.Format("SetRegValvePositionOp({0},{1},{2})", regV.Name, posLoPct, posHiPct);
        }
        public SetRegValvePositionOp(UniCB uniCB, RegValve regV, double posLoPct, double posHiPct, int timeout)
        {
            this.uniCB = uniCB;
            if (this.uniCB == null) {
                throw new ArgumentNullException("ctrlBoard");
            }
            this.regV = regV;
            if (this.regV == null) {
                throw new ArgumentNullException("regValve is null or not Alvovia");
            }
            this.regValveNr = this.regV.Idx1;
            this.posLoPct = posLoPct;
            this.posHiPct = posHiPct;
            this.timeout = timeout;
            log.Debug(ToString());
        }
        public SetRegValvePositionOp(UniCB uniCB, RegValve regValve, double posLoPct, double posHiPct)
            : this(uniCB, regValve, posLoPct, posHiPct, int.MaxValue) { }

        public void Start()
        {
            positionReached = false;
            // The expiry is capped at int.MaxValue, so the default timeout of int.MaxValue
            // never expires.
            expireTime = (timeout > int.MaxValue - StateMachine.Time) ? int.MaxValue : StateMachine.Time + timeout;
            log.InfoFormat("Start(): RV#={0}, reqPosLo={1}%, reqPosHi={2}%", regV.Idx1, posLoPct.ToString("F1"), posHiPct.ToString("F1"));
            opState = OpState.MoveToPosition;
        }

        public Event Run()
        {
            if (opState == OpState.MoveToPosition) {
                // Rejects an inverted window and one lying entirely outside 0 to 100; a window
                // that only partly overlaps the scale, such as 90 to 120, passes.
                if ((posLoPct > posHiPct) || ((posLoPct > 100) || (posHiPct < 0))) {
                    return Event.OpArgumentError;
                }
                // The move targets the lower bound, so a valve that settles on its setpoint sits
                // on the window's lower edge.
                regV.MoveToPosition(false, posLoPct);
                opState = OpState.CheckState;
                log.WarnFormat("Run(): RV#={0}, state={1}, MoveToPosition(false, {2:F1}, {3:F1}) issued", regValveNr, opState, posLoPct, posHiPct);
                return Event.None;
            }
            if (positionReached)
            {
                return Event.PositionReached;
                
            }
            double actPosition = regV.Position;
            log.WarnFormat("Run(): RV#={0}, state={1}, pos={2}%", regValveNr, opState, actPosition.ToString("F1"));
 
            if (opState == OpState.CheckState) {
                if ((uniCB.State & ControllerStateFlag.FullState) == 0) {   // Device not accepted in 'Start' state: We have to re-send request again
                    opState = OpState.MoveToPosition;
                    return Event.None;
                } else if ((posLoPct <= actPosition) && (actPosition <= posHiPct)) {
                    positionReached= true;
                    return Event.PositionReached;
                } else if (regV.Idx1 < 6) {
                    if (StateMachine.Time > expireTime) {
                        return Event.RegulValveTimeOut;
                    }
                    opState = OpState.MoveToPosition;
                    return Event.None; 
                } else {
                    opState = OpState.MovingToPosition;
                    return Event.None;      
                }
            }
            // The timeout is not checked in MoveToPosition; valves below 6 check it in CheckState
            // before the move command is sent again.
            if (StateMachine.Time > expireTime) {
                return Event.RegulValveTimeOut;  
            }
            // A valve in MovingToPosition gets no further command, so only the deadline check
            // above ends the wait if it never enters the window.
            if (opState == OpState.MovingToPosition) {
                if ((posLoPct <= actPosition) && (actPosition <= posHiPct)) {
                    positionReached = true;
                    return Event.PositionReached;    
                }
                return Event.None;
            }
            return Event.None;
        }
        /// <summary>
        /// Stop sends nothing to the valve and leaves opState and positionReached as they are.
        /// </summary>
        public void Stop()
        {
        }
    }
}
