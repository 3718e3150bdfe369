/*
 * Pushes one fixed output word to a QuidoRS board as an operation: the constructor checks the
 * board and logs, Start writes the value, and the first Run already reports SetOutputsDone, so
 * Stop has nothing to undo.
 */
using System;
using log4net;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Writes one value to all outputs of the board (the watchdog bit keeps toggling) and is done
    /// at once.
    /// </summary>
    public class SetOutputsOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetOutputsOp));
        private readonly QuidoRS quidoRS;
        private readonly UInt32 outValue;

        public override string ToString()
        {
            // X4 pads to at least four hex digits, so 0x5 prints as 0x0005 and a larger value such
            // as 0x12345 keeps all its digits.
            return string.Format("SetOutputsOp({0},0x{1:X4})", quidoRS.Name, outValue);
        }

        public SetOutputsOp(QuidoRS quidoRS, UInt32 outValue)
        {
            if (quidoRS == null)
            {
                throw new ArgumentNullException("quidoRS");
            }
            this.quidoRS = quidoRS;
            this.outValue = outValue;
            log.Debug(ToString());
        }

        #region IOperation Members

        public void Start()
        {
            quidoRS.SetOutputs(outValue);
        }

        public Event Run()
        {
            return Event.SetOutputsDone;
        }

        public void Stop()
        {
        }

        #endregion
    }
}
