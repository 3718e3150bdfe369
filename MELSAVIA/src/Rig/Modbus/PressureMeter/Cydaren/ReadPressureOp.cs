namespace MELSAVIA.Rig.Modbus.PressureMeter.Cydaren
{
    using MELSAVIA.Boxes;
    using log4net;
    using System;
    using System.Reflection;
    using MELSAVIA.Rig.Generic;

    /// <summary>Operation to read a pressure from a meter.</summary>
    public class ReadPressureOp : IOperation
    {
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        readonly PressureMeter pressureMeter;
        readonly DoubleBox pressure;
        readonly Event eventDone;

        /// <summary>Debug information as text.</summary>
        public override string ToString() { return string.Format("ReadPressureOp(.,{0},.)", eventDone); }
        /// <summary>Operation with event.</summary>
        /// <param name="pressureMeter">Pressure meter object</param>
        /// <param name="pressure">Reference where to store the pressure being read at run time</param>
        /// <param name="eventDone">Event to trigger when reading the pressure is done</param>
        public ReadPressureOp(PressureMeter pressureMeter, ref DoubleBox pressure, Event eventDone)
        {
            // A null meter is rejected here because Start and Run call it without a check.
            if (pressureMeter == null) throw (new ArgumentNullException("pressureMeter"));
            this.pressureMeter = pressureMeter;
            this.pressure = pressure;
            this.eventDone = eventDone;
            log.Debug(ToString());
        }

        /// <summary>
        /// Without an explicit event the operation reports Event.PressureDone.
        /// </summary>
        public ReadPressureOp(PressureMeter pressureMeter, ref DoubleBox pressure) : this(pressureMeter, ref pressure, Event.PressureDone) { }

        #region IOperation Members
        /// <summary>
        /// With no box the read is skipped, though Run still reports the event.
        /// </summary>
        public void Start() { if (pressure != null) pressure.Val = pressureMeter.ReadPressure(); }
        public Event Run() { if (pressure != null) pressure.Val = pressureMeter.ReadPressure(); return eventDone; }
        public void Stop() { }
        #endregion
    }

}
