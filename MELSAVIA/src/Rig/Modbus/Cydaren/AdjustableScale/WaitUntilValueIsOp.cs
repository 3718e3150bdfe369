/*
 * Polls a meter against a fixed limit each time Run is called. It reports ConditionMet once
 * ReadPressure is strictly above the limit for IsGT or strictly below it for IsLT. An equal
 * reading, or any other condition value, gives ConditionNotMet. Start and Stop keep no state.
 */
using System;
using log4net;

namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
{
    public class WaitUntilValueIsOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WaitUntilValueIsOp));
        private readonly AdjustableMeter meter;
        private readonly double valueLimit;
        private readonly Pr condition;

        public override string ToString()
        {
            return String.Format("WaitUntilPressureIsOp({0}, {1}, {2:F1}bar)", meter.Name, condition, valueLimit);
        }

        public WaitUntilValueIsOp(AdjustableMeter meter, Pr condition, double valueLimit)
        {
            if (meter == null) throw new ArgumentNullException("tempControl");
            this.meter = meter;
            this.valueLimit = valueLimit;	
            this.condition = condition;
            log.Debug(ToString());
        }

        public void Start()
        {
        }

        public Event Run()
        {
            // Strict comparison: with a limit of 2.20, a reading of exactly 2.20 meets neither
            // condition.
            if (condition == Pr.IsGT && meter.ReadPressure() > valueLimit)
            {
                return Event.ConditionMet;
            }
            if (condition == Pr.IsLT && meter.ReadPressure() < valueLimit)
            {
                return Event.ConditionMet;
            }
            return Event.ConditionNotMet;
        }

        public void Stop()
        {
        }
    }
}
