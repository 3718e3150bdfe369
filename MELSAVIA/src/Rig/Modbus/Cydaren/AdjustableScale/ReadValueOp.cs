/*
 * Reads the meter's ReadPressure value into a DoubleBox at Start and again on each Run. Every Run
 * returns the event given at construction, PressureDone by default, so the operation finishes on
 * its first Run. A null box is never written, but the event is still returned.
 */
using System;
using log4net;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
{
    public class ReadValueOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadValueOp));
        private readonly AdjustableMeter _adjustableMeter;
        private readonly DoubleBox value;
        private readonly Event eventDone;

        public override string ToString()
        {
            return String.Format("ReadPressureOp(.,{0},.)", eventDone);
        }

        public ReadValueOp(AdjustableMeter adjustableMeter, ref DoubleBox value, Event eventDone)
        {
            // Only the meter is checked, because Start and Run call it without a null test, while
            // a null value is allowed.
            if (adjustableMeter == null) throw new ArgumentNullException("adjustableMeter");
            this._adjustableMeter = adjustableMeter;
            this.value = value;
            this.eventDone = eventDone;
            log.Debug(ToString());
        }

        public ReadValueOp(AdjustableMeter adjustableMeter, ref DoubleBox value) : this(adjustableMeter, ref value, Event.PressureDone)
        {
        }

        public void Start()
        {
            if (value != null)
            {
                value.Val = _adjustableMeter.ReadPressure();
            }
        }

        public Event Run()
        {
            if (value != null)
            {
                value.Val = _adjustableMeter.ReadPressure();
            }
            // The event is returned whether or not a box was given, and no validity check is made
            // on the reading.
            return eventDone;
        }

        public void Stop()
        {
        }
    }
}
