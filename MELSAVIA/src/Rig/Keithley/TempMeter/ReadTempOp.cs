/*
 * Wraps one temperature reading of a TempMeter as a state-machine operation. Start opens the
 * meter's multimeter channel and clears the target box to 0. Each Run stores a fresh reading in
 * the box and finishes at once with the configured event. Stop closes the channel again.
 */
using System;
using Common;
using log4net;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Keithley.TempMeter
{
    public class ReadTempOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));
        readonly TempMeter tempMeter;
        readonly DoubleBox temperature;
        readonly Event eventDone;

        public override string ToString()
        {
            return string.Format("ReadTempOp({0},.,{1})", 
                tempMeter.Name, eventDone);
        }

        public ReadTempOp(
            TempMeter tempMeter,
            ref DoubleBox temperature,
            Event eventDone)
        {
            if (tempMeter == null) { throw new ArgumentNullException("tempMeter"); }

            this.tempMeter = tempMeter;
            this.temperature = temperature;
            this.eventDone = eventDone;

            log.Debug(ToString());
        }

        /// <summary>
        /// Defaults the completion event to Event.TempDone.
        /// </summary>
        public ReadTempOp(
            TempMeter tempMeter,
            ref DoubleBox temperature)
            :this(tempMeter, ref temperature, Event.TempDone)
        {
        }

        public void Start()
        {
            tempMeter.Multimeter.StartReadingMultimeter(tempMeter.Channel);
            temperature.Val = 0;
        }

        public Event Run()
        {
            // Completes on the first call; a resistance outside the accepted range leaves 0 in the
            // box.
            temperature.Val = tempMeter.ReadTemperature();
            return eventDone;
        }

        public void Stop()
        {
            tempMeter.Multimeter.StopReadingMultimeter(tempMeter.Channel);
        }
    }
}
