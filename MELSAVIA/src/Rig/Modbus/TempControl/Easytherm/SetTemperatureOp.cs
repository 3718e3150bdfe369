/*
 * Sends one float temperature setpoint to an Easytherm controller when the operation starts, then
 * completes on the first Run with its configured event, which is SetOutputsDone unless another one
 * is given.
 */
using System;

using log4net;

namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    public class SetTemperatureOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SetTemperatureOp));
        private readonly TControl easytherm;
        private readonly Event eventDone;
        private float temperatureSetpoint;

        public override string ToString()
        {
            return string.Format("SetTemperatureOp({0},{1})", temperatureSetpoint, eventDone);
        }

        /// <summary>
        /// A null controller is rejected at construction, so Start can call it without checking.
        /// </summary>
        public SetTemperatureOp(TControl easytherm, float temperatureSetpoint, Event eventDone)
        {
            if (easytherm == null)
            {
                throw new ArgumentNullException("easytherm");
            }
            this.easytherm = easytherm;
            this.temperatureSetpoint = temperatureSetpoint;
            this.eventDone = eventDone;
            log.Debug(ToString());
        }

        public SetTemperatureOp(TControl easytherm, float temperatureSetpoint) :
            this(easytherm, temperatureSetpoint, Event.SetOutputsDone)
        {
        }

        #region IOperation Members

        public void Start()
        {
            easytherm.SetTemperatureSetpoint(temperatureSetpoint);
        }
				
        /// <summary>
        /// Run does no further work; the setpoint is written only once, in Start.
        /// </summary>
        public Event Run()
        {
            return eventDone;
        }

        public void Stop()
        { }

        #endregion

    }

  
}
