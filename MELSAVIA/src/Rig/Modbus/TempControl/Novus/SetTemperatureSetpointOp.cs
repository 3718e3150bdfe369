/*
 * Writes a temperature setpoint to a Novus controller. The value comes either from a constructor
 * argument or from one of the controller's ProcParamA to ProcParamE values. The source is read in
 * Start, not at construction, so a process parameter changed between the two is still picked up.
 * Run only returns the stored event, which is ConditionNotMet unless another is given.
 */
using Common;
using log4net;
using System;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    public class SetTemperatureSetpointOp : IOperation
    {
        #region Data
        private readonly TControl tempControl;
        private readonly SetpSource spSrc;
        private readonly double temperature;
        private readonly Event eventDone;
        #endregion

        public override string ToString()
        { return String.Format($"SetTemperatureSetpointOp({eventDone})"); }

        public SetTemperatureSetpointOp(TControl tempControl, SetpSource spSrc,
            double temperature, Event eventDone = Event.ConditionNotMet)
        {
            if (tempControl == null) throw new ArgumentNullException(nameof(tempControl));
            this.tempControl = tempControl;
            this.spSrc = spSrc;
            this.temperature = temperature;
            this.eventDone = eventDone;
            log.Debug(this.ToString());
        }

        #region IOperation Members

        public void Start()
        {
            double sp = 0;
            // Picks the setpoint by source; for example ProcParamC sends the value of
            // tempControl.ProcParamC as it is at this moment.
            switch (spSrc)
            {
                // TempArgument and any source value without its own case fall back to the
                // temperature argument.
                case SetpSource.TempArgument:
                default:
                    sp = temperature;
                    break;
                case SetpSource.ProcParamA:
                    sp = tempControl.ProcParamA;
                    break;
                case SetpSource.ProcParamB:
                    sp = tempControl.ProcParamB;
                    break;
                case SetpSource.ProcParamC:
                    sp = tempControl.ProcParamC;
                    break;
                case SetpSource.ProcParamD:
                    sp = tempControl.ProcParamD;
                    break;
                case SetpSource.ProcParamE:
                    sp = tempControl.ProcParamE;
                    break;
            }
            // The device is written exactly once per Start, whichever source was chosen.
            tempControl.SetTemperatureSetpoint(sp);
        }

        public Event Run()
        {
            return eventDone;
        }

        public void Stop()
        {
            // Nothing to be done here.
        }
        #endregion

        private static readonly ILog log = LogManager.GetLogger(typeof(SetTemperatureSetpointOp));
    }
}
