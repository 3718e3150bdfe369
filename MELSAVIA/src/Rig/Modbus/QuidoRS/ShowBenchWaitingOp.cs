using System;
using log4net;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Lights the "waiting for the operator" lamp of a signal tower on the board while its state
    /// runs. It never ends the state itself: the other operations of the state (the UI check, a
    /// message box) do.
    /// </summary>
    public class ShowBenchWaitingOp : IOperation
    {
        /// <summary>
        /// Output of the tower lamp that shows the bench waits for the operator.
        /// </summary>
        public const UInt32 WaitingLampBit = 0x0002;

        private static readonly ILog log = LogManager.GetLogger(typeof(ShowBenchWaitingOp));
        private readonly QuidoRS quidoRS;

        public override string ToString()
        {
            return string.Format("ShowBenchWaitingOp({0})", quidoRS.Name);
        }

        public ShowBenchWaitingOp(QuidoRS quidoRS)
        {
            if (quidoRS == null)
            {
                throw new ArgumentNullException("quidoRS");
            }
            this.quidoRS = quidoRS;
            log.Debug(ToString());
        }

        #region IOperation Members

        public void Start()
        {
            quidoRS.SetBit(WaitingLampBit);
        }

        public Event Run()
        {
            return Event.None;
        }

        public void Stop()
        {
            quidoRS.ResetBit(WaitingLampBit);
        }

        #endregion
    }
}
