namespace MELSAVIA.Rig.Modbus.PressureMeter.Cydaren
{
    using log4net;
    using System;
    using System.Reflection;
    using MELSAVIA.Rig.Generic;

    /// <summary>Waits until a pressure in a pressure meter is greater than or less than a specific value.
    /// </summary>
    public class WaitUntilPressureIsOp : IOperation
    {
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        readonly PressureMeter meter;
        readonly double pressureLimit;
        readonly Pr condition;

        /// <summary>
        /// The limit is shown with one decimal, so 2.26 appears as 2.3 in the log.
        /// </summary>
        public override string ToString() { return string.Format("WaitUntilPressureIsOp({0}, {1}, {2:F1}bar)", meter.Name, condition, pressureLimit); }

        /// <summary>Operation to wait until the pressure fulfils the condition.</summary>
        /// <param name="meter">Object representing the pressure meter.</param>
        /// <param name="condition">Comparison to perform.</param>
        /// <param name="pressureLimit">Pressure limit in bar to compare with.</param>
        public WaitUntilPressureIsOp(PressureMeter meter, Pr condition , double pressureLimit)
        {
            // A null meter is rejected here because ToString and Run use it without a check.
            if (meter == null) throw (new ArgumentNullException("meter"));
            this.meter = meter;
            this.pressureLimit = pressureLimit;
            this.condition = condition;
            log.Debug(ToString());
        }

        #region IOperation Members
        /// <summary>Start the Wait until operation.
        /// </summary>
        public void Start() { }
        /// <summary>Runs the operation. Can be called repeatedly until the condition is met.
        /// </summary>
        /// <returns><see cref="Event.ConditionMet"/> if the comparison between the pressure measured
        /// by the <see cref="PressureMeter"/> and the limit led to a TRUE result,
        /// <see cref="Event.ConditionNotMet"/> otherwise.
        /// </returns>
        public Event Run()
        {
            // Strict comparisons: a pressure exactly equal to the limit never meets either
            // condition.
            if (condition == Pr.IsGT && meter.ReadPressure() > pressureLimit) return Event.ConditionMet;
            // Each comparison reads the pressure again, so the two checks may see different
            // values.
            if (condition == Pr.IsLT && meter.ReadPressure() < pressureLimit) return Event.ConditionMet;
            return Event.ConditionNotMet;
        }
        /// <summary>Stop the wait until operation.
        /// </summary>
        public void Stop() { }
        #endregion
    }

}
