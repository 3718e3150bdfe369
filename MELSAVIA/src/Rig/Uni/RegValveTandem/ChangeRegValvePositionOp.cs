/*
 * Operation object for a timed pulse on a Uni regulation valve. The constructor checks the board
 * and the valve type and keeps the pulse length, which appears only in ToString. Start and Stop do
 * nothing, and Run returns PositionReached on its first call without sending any command to the
 * board.
 */
using System;
using log4net;
using Common;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    public class ChangeRegValvePositionOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ChangeRegValvePositionOp));

        private readonly UniCB controlBoard;
        private readonly Uni.RegValve.RegValve regulValve;

        private readonly int regulValveNr;
        private readonly double timePulseSec;

        public override string ToString()
        {
            // Pulse length shown with two decimals, e.g. 0.5 becomes 0.50.
            return $"ChangeRegValvePositionOp({regulValve.Name},{timePulseSec.ToString("F2")}s)";            
        }

        public ChangeRegValvePositionOp(UniCB controlBoard, 
            IRegValve _regulValve, 
            float timePulseSec)
        {
            if (controlBoard == null)
                throw new ArgumentNullException("ctrlBoard");

            this.controlBoard = controlBoard;

            // Any IRegValve is accepted by type, but only a Uni RegValve passes this cast; any
            // other type throws here.
            this.regulValve = _regulValve as Uni.RegValve.RegValve;
            if (regulValve == null)
                throw new ArgumentNullException("regValve is null or not Alvovia");

            this.regulValveNr = this.regulValve.Idx1;
            this.timePulseSec = timePulseSec;

            log.Debug(ToString());
        }

        public void Start()
        {
        }

        public Event Run()
        {
            return Event.PositionReached;
        }

        public void Stop()
        {
        }
    }
}
