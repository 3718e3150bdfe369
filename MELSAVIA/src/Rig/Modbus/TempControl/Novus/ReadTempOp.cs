/*
 * Reads the current temperature from a Novus controller into a DoubleBox as a sequence operation.
 * The constructor stores the controller, the box and the event to report. Start and each Run call
 * both query the controller and overwrite the box's Val. Run then returns the stored event, which
 * is TempDone unless another is given.
 */
using System;
using log4net;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    public class ReadTempOp : IOperation
    {
        public override string ToString()
        { return String.Format("ReadTempOp({0},.,{1})", novus.Name, eventDone); }

        #region Variables
        private TControl novus;
        private Event eventDone;
        private DoubleBox temp;
        #endregion

        // ............................................................
        // Constructor
        public ReadTempOp(TControl easytherm, ref DoubleBox temp, Event eventDone)
        {
            if (easytherm == null) throw new ArgumentNullException("easytherm");
            novus = easytherm;
            // The ref parameter is only read: the box it holds is stored, and every later read
            // writes into that stored box's Val.
            this.temp = temp;
            this.eventDone = eventDone;
            log.Debug(this.ToString());
        }
        public ReadTempOp(TControl tempMeter, ref DoubleBox temp) : this(tempMeter, ref temp, Event.TempDone) { }

        // ............................................................
        #region IOperation Members
        public void Start()
        {
            temp.Val = novus.ReadTemperature();
        }

        public Event Run()
        {
            temp.Val = novus.ReadTemperature();
            return eventDone;
        }

        public void Stop()
        {
            // Nothing to be done here.
        }
        #endregion

        private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));
    }
}
