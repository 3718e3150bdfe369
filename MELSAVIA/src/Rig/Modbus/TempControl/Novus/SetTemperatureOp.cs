/*
 * Sends a fixed temperature setpoint to a Novus controller as a sequence operation. Start writes
 * the setpoint once. Run does not contact the controller and only returns the stored event,
 * SetOutputsDone unless another is given, so the device gets the setpoint only if Start runs
 * before Run.
 */
using System;
using log4net;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    public class SetTemperatureOp : IOperation
    {
        private readonly TControl easytherm;
        private readonly Event eventDone;
        private float temperatureSetpoint;

        public override string ToString()
        { return String.Format("SetTemperatureOp({0},{1})", temperatureSetpoint, eventDone); }

        // ............................................................
        // Constructor
        public SetTemperatureOp(TControl easytherm, float temperatureSetpoint, Event eventDone)
        {
            // Rejecting a null controller here means the readonly field used in Start is never
            // null.
            if (easytherm == null) throw new ArgumentNullException("easytherm");
            this.easytherm = easytherm;
            this.temperatureSetpoint = temperatureSetpoint;
            this.eventDone = eventDone;
            log.Debug(this.ToString());
        }
        public SetTemperatureOp(TControl easytherm, float temperatureSetpoint) : this(easytherm, temperatureSetpoint, Event.SetOutputsDone) { }

        // ............................................................
        #region IOperation Members
        public void Start()
        {
            easytherm.SetTemperatureSetpoint(temperatureSetpoint);
        }

        /// <summary>
        /// Returns at once on every call, because the write already happened in Start.
        /// </summary>
        public Event Run()
        {
            return eventDone;
        }

        public void Stop()
        {
            // Nothing to be done here.
        }
        #endregion

        private static readonly ILog log = LogManager.GetLogger(typeof(SetTemperatureOp));
    }
}
