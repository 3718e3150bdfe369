/*
 * Waits for a regulation valve to report a position inside a percent band, under a time limit.
 * Start resets the flags and fixes the deadline. The first Run validates the band and sends one
 * move command to the board. Later Run calls poll the valve position until it is in band, the
 * deadline passes, or the band is found invalid. Once reached, the result is latched so further
 * calls keep returning PositionReached. Stop sends StopAll to the board.
 */
using System;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Uni.RegValveAnalog;
using MELSAVIA.Rig.Uni.RegValve;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    public class SetRegValvePositionOp : IOperation
    {
        private readonly UniCB uniCB;
        private readonly MELSAVIA.Rig.Uni.RegValve.RegValve regValve;
        private readonly double posLoPct;
        private readonly double posHiPct;
        private readonly int timeout;

        private static readonly ILog log = LogManager.GetLogger(typeof(SetRegValvePositionOp));

        private bool firstRun = false;
        private int expireTime = -1;
        private bool positionReached = false;

        public override string ToString()
        {
            return string.Format("SetRegValvePositionOp({0},{1},{2})", regValve.Name, posLoPct, posHiPct);
        }

        public SetRegValvePositionOp(IControlBoard cb, IRegValve regV, double posLoPct, double posHiPct, int timeout)
        {
            uniCB = cb as UniCB;
            if (uniCB == null)
            {
                throw new ArgumentNullException("ctrlBoard");
            }
            regValve = regV as MELSAVIA.Rig.Uni.RegValve.RegValve;
            if (regValve == null)
            {
                throw new ArgumentNullException("regValve is null or not Uni");
            }
            this.posLoPct = posLoPct;
            this.posHiPct = posHiPct;
            this.timeout = timeout;

            log.Debug(this.ToString());
        }

        /// <summary>
        /// Int32.MaxValue as the timeout caps expireTime at Int32.MaxValue, so the operation
        /// waits for the position without a time limit.
        /// </summary>
        public SetRegValvePositionOp(IControlBoard controlBoard, RegValveTandem regValve, float posLoPct, float posHiPct)
            : this(controlBoard, regValve, posLoPct, posHiPct, Int32.MaxValue)
        {
        }

        public void Start()
        {
            this.firstRun = true;
            this.positionReached = false;
            // Adding in long keeps a large timeout from wrapping. At time 1000 with
            // Int32.MaxValue, the result is min(2147484647, 2147483647) = Int32.MaxValue.
            expireTime = (int)Math.Min((long)StateMachine.Time + this.timeout, Int32.MaxValue);
            log.InfoFormat("Start(): RV#={0}, reqPosLo={1}%, reqPosHi={2}%", regValve.Idx1, this.posLoPct.ToString("F1"), this.posHiPct.ToString("F1"));
        }

        public Event Run()
        {
            double actPosition;
            if (this.firstRun)
            {
                // The band must be non-empty and overlap 0..100 percent. A band of 30..35 passes,
                // while 35..30 or 100..110 returns OpArgumentError before any command is sent.
                if (this.posLoPct >= this.posHiPct || this.posLoPct >= 100 || this.posHiPct <= 0)
                {
                    return Event.OpArgumentError; // actually this validation should ran in Start()
                }

                this.firstRun = false;
                short actualPulse = 0;
                short actualPause = 0;
                // Pulse and pause are both sent as 0. The board receives only the valve index, not
                // the target band.
                uniCB.RegVlvMoveToPos(false, regValve.Idx1, actualPulse, actualPause);
                
                return Event.None;
            }

            // Once the band has been reached, the position is no longer re-read.
            if (this.positionReached)
            {
                return Event.PositionReached;
            }

            actPosition = regValve.Position;
            log.WarnFormat("Run(): RV#={0}, actPos={1}%", regValve.Idx1, actPosition.ToString("F1"));

            if (this.posLoPct >= this.posHiPct || this.posLoPct >= 100 || this.posHiPct <= 0)
            {
                return Event.OpArgumentError; // actually this validation should ran in Start()
            }

            if (this.posLoPct <= actPosition && actPosition <= this.posHiPct)
            {
                this.positionReached = true;
                return Event.PositionReached;
            }

            // The deadline is checked only after the band check, so a valve that arrives in band
            // on the last call still succeeds.
            if (StateMachine.Time > expireTime)
            {
                return Event.RegulValveTimeOut;
            }

            return Event.None;
        }

        public void Stop()
        {
            // Stops everything on the board, not just this valve.
            uniCB.StopAll(false);
        }
        
    }
}
