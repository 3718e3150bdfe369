/*
 * Reads the Easytherm temperature into a DoubleBox supplied by the caller, once when started and
 * again on every Run. It reports a fixed event, which is TempDone unless another one is given.
 */
using System;

using log4net;
using MELSAVIA.Boxes;
using Common;

namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    public class ReadTempOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));
        private TControl easytherm;
        private Event eventDone;
        private DoubleBox temp;

        public override string ToString()
        {
            return string.Format("ReadTempOp({0},.,{1})", easytherm.Name, eventDone);
        }

        /// <summary>
        /// A null controller is rejected here, so Start and Run can read from it without checking.
        /// </summary>
        public ReadTempOp(TControl easytherm, ref DoubleBox temp, Event eventDone)
        {
            if (easytherm == null)
            {
                throw new ArgumentNullException("easytherm");
            }
            this.easytherm = easytherm;
            this.temp = temp;
            this.eventDone = eventDone;
            log.Debug(ToString());
        }

        public ReadTempOp(TControl tempMeter, ref DoubleBox temp) :
            this(tempMeter, ref temp, Event.TempDone)
        {
        }

        #region IOperation Members

        public void Start()
        {
            temp.Val = easytherm.ReadTemperature();
        }

        /// <summary>
        /// Run reads again before it returns, so the box holds the newest value when the event is
        /// raised.
        /// </summary>
        public Event Run()
        {
            temp.Val = easytherm.ReadTemperature();
            return eventDone;
        }

        public void Stop()
        {}
			
        #endregion
    }
}
