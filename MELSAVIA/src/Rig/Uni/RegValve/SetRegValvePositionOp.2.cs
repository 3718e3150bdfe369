/*
 * Moves a Uni regulation valve into a percentage band and reports when it gets there, polled
 * through Run. Start sets the deadline and the first state. Run sends MoveToPosition, then checks
 * the valve's state and position: it re-sends the command while the valve is not in DacValueRegul,
 * and only watches the position while it is. Once the valve is inside the band the result is
 * latched, and PositionReached is returned from then on.
 */
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;

namespace MELSAVIA.Rig.Uni.RegValve
{
    public class SetRegValvePositionOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetRegValvePositionOp));

        private OpState opState;

        private readonly UniCB uniCB;
        private readonly RegValve regV;

        private readonly int regValveNr;
        private readonly double posLoPct;
        private readonly double posHiPct;
        private readonly int timeout;
        private int expireTime;

        private bool positionReached;

        public override string ToString()
        {
            return $"SetRegValvePositionOp({regV.Name},{posLoPct},{posHiPct})";
        }

        public SetRegValvePositionOp(UniCB uniCB, 
            RegValve regV, 
            double posLoPct, double posHiPct,
            int timeout)
        {
            this.uniCB = uniCB;
            if (this.uniCB == null)
                throw new System.ArgumentNullException("ctrlBoard");

            this.regV = regV;
            if (this.regV == null)
                throw new System.ArgumentNullException("regValve is null or not Uni");

            // Cached valve index, used only in log lines.
            this.regValveNr = this.regV.Idx1;
            this.posLoPct = posLoPct;
            this.posHiPct = posHiPct;
            this.timeout = timeout;

            log.Debug(ToString());
        }
        /// <summary>
        /// The float overload widens the bounds to double and sets an int.MaxValue timeout.
        /// </summary>
        public SetRegValvePositionOp(UniCB cBoard, 
            RegValve regValve, 
            float posLoPct, float posHiPct)
            : this(cBoard, regValve, posLoPct, posHiPct, int.MaxValue)
        {}


        public void Start()
        {
            positionReached = false;
            // Summed in long and clamped, so an int.MaxValue timeout cannot wrap to a negative
            // deadline.
            expireTime = (int)System.Math.Min((long)StateMachine.Time + timeout, int.MaxValue);
            log.InfoFormat("Start(): {0} reqPosLo={1}%, reqPosHi={2}%", regV.Name, posLoPct.ToString("F1"), posHiPct.ToString("F1"));
            opState = OpState.MoveToPosition;
        }

        public Event Run()
        {
            if (opState == OpState.MoveToPosition)
            {
                // Rejects an empty band or one lying wholly outside 0..100; this check runs each
                // time this state is entered, including after a restart.
                if ((posLoPct >= posHiPct) || (posLoPct > 100.0) || (posHiPct < 0))
                    return Event.OpArgumentError;
                regV.MoveToPosition(false, posLoPct, posHiPct);
                opState = OpState.CheckState;
                log.WarnFormat("Run(): RV#={0}, state={1}, MoveToPosition(false, {2:F1}, {3:F1}) issued", regValveNr, opState, posLoPct, posHiPct);
                return Event.None;
            }
            // Once reached, later calls return success without reading the valve, even past the
            // deadline.
            if (positionReached)
                return Event.PositionReached;

            double pos = regV.Position;
            log.WarnFormat("Run(): RV#={0}, state={1}, pos={2}%", regValveNr, opState, pos.ToString("F1"));

            if (opState == OpState.CheckState)
            {
                if ((posLoPct <= pos) && (pos <= posHiPct))
                {
                    positionReached = true;
                    return Event.PositionReached;
                }
                // If the valve is not regulating, the move command is sent again on the next call,
                // provided the deadline has not passed.
                if (regV.RegValveState != RegValveState.DacValueRegul)
                {
                    if (StateMachine.Time > expireTime)
                        return Event.RegulValveTimeOut;
                    opState = OpState.MoveToPosition;   // if the regulation was not started => it means that the CB was restarted -> restart 
                    return Event.None;
                }
                // While the valve is regulating, later calls skip the state read and only compare
                // the position and the deadline.
                opState = OpState.MovingToPosition;
                return Event.None;
            }
            // The timeout is checked only after the range check, so a valve already in range still
            // succeeds after expiry.
            if (StateMachine.Time > expireTime)
                return Event.RegulValveTimeOut;

            if (opState == OpState.MovingToPosition)
            {
                // it is the same as Cheking but without reading the regValve state which we know is RegValveRegul anyway
                if ((posLoPct <= pos) && (pos <= posHiPct))
                {
                    positionReached = true;
                    return Event.PositionReached;
                }
                return Event.None;
            }
            return Event.None;
        }

        /// <summary>
        /// Stop issues no command, so the valve's regulation is left as it is.
        /// </summary>
        public void Stop()
        {
        }


        private enum OpState { Idle, MoveToPosition, CheckState, MovingToPosition }
    }
}
