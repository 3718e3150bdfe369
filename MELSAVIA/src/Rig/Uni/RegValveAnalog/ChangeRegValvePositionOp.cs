/*
 * Moves a regulation valve by one timed incremental pulse and reports success straight away. The
 * constructor stores the control board, the valve and the pulse length. Start logs the current
 * position and sends one incremental move command. Run logs the position again and returns
 * PositionReached on its first call without comparing the position to any target. Stop does
 * nothing.
 */
using System;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.RegValveAnalog;
using MELSAVIA.Rig.ControlBoard.Uni;

namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
    public class ChangeRegValvePositionOp : IOperation
    {
        private readonly UniCB uniCB;
        private readonly RegValve regValve;
        /// <summary>
        /// Length of the move pulse in seconds. It is passed unchanged to RegVlvIncrMove and shown
        /// with two decimals in ToString.
        /// </summary>
        private readonly double timePulseSec;

        private static readonly ILog log = LogManager.GetLogger(typeof(ChangeRegValvePositionOp));

        public override string ToString()
        {
            return String.Format("ChangeRegValvePositionOp({0},{1}s)", regValve.Name, timePulseSec.ToString("F2"));
        }

        public ChangeRegValvePositionOp(UniCB uniCB, RegValve regValve, double timePulseSec)
        {
            if (uniCB == null)
            {
                throw new ArgumentNullException("ctrlBoard");
            }
            this.uniCB = uniCB;

            this.regValve = regValve;
            if (this.regValve == null)
            {
                throw new ArgumentNullException("regValve is null or not Alvovia");
            }

            this.timePulseSec = timePulseSec;

            log.Debug(this.ToString());
        }

        public void Start()
        {
            // The position is only logged here; it plays no part in the command that follows.
            double actPosition = regValve.Position;
            log.WarnFormat("RV#={0}, actPos={1}%", regValve.Idx1, actPosition.ToString("F1"));

            // issue command
            uniCB.RegVlvIncrMove(false, regValve.Idx1, timePulseSec);
        }

        public Event Run()
        {
            double actPosition = regValve.Position;
            log.WarnFormat("RV#={0}, actPos={1}%", regValve.Idx1, actPosition.ToString("F1"));

            return Event.PositionReached;
        }

        public void Stop()
        {
        }
    }
}
