/*
 * Writes a double temperature setpoint to an Easytherm controller in Start and finishes on the
 * first Run with its event, which is ConditionMet by default.
 */
using System;

using log4net;

namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    public class SetTemperatureSetpointOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetTemperatureSetpointOp));
        private readonly TControl easytherm;
        private readonly double temperature;
        private readonly Event eventDone;

        /// <summary>
        /// Only the event goes into the text; the temperature is left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SetTemperatureSetpointOp({0})", eventDone);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null controller before anything is logged.
        /// </summary>
        public SetTemperatureSetpointOp(TControl easytherm, double temperature, Event eventDone)
        {
            if (easytherm == null)
            {
                throw new ArgumentNullException("easytherm");
            }
            this.easytherm = easytherm;
            this.temperature = temperature;
            this.eventDone = eventDone;
            log.Debug(ToString());
        }

        public SetTemperatureSetpointOp(TControl easytherm, double temperature) :
            this(easytherm, temperature, Event.ConditionMet)
        {
        }

        #region IOperation Members

        public void Start()
        {
            easytherm.SetTemperatureSetpoint(temperature);
        }
				
        public Event Run()
        {
            return eventDone;
        }

        public void Stop()
        { }

        #endregion

    }
}
