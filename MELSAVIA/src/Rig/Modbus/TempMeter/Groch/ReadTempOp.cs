/*
 * Wraps a temperature reading from a Groch TempMeter as an operation: Start and Run each copy the
 * meter's current ReadTemperature value into the DoubleBox, and Run then reports the event given
 * at construction, which is Event.TempDone by default. A null box skips the copy, but Run still
 * returns the event.
 */
namespace MELSAVIA.Rig.Modbus.TempMeter.Groch;

using System;
using Boxes;
using log4net;

public class ReadTempOp : IOperation
{
    private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));

    private readonly TempMeter tempMeter;
    private readonly DoubleBox temp;
    private readonly Event eventDone;

    public override string ToString()
    {
        return $"ReadTempOp({tempMeter.Name},.,{eventDone})";
    }

    public ReadTempOp(TempMeter tempMeter, ref DoubleBox temp, Event eventDone)
    {
        // The check must come before the logging below, because ToString reads tempMeter.Name.
        if (tempMeter == null) throw new ArgumentNullException("tempMeter");

        this.tempMeter = tempMeter;
        this.temp = temp;
        this.eventDone = eventDone;

        log.Debug(ToString());
    }

    public ReadTempOp(TempMeter tempMeter, ref DoubleBox temp) : this(tempMeter, ref temp, Event.TempDone)
    {
    }

    /// <summary>
    /// Reads temp stored in TempMeter instrument
    /// </summary>
    public void Start()
    {
        if (temp != null)
        {
            temp.Val = tempMeter.ReadTemperature();
        }
    }

    /// <summary>
    /// Returns eventDone after reading and storing temp
    /// </summary>
    /// <returns>eventDone</returns>
    public Event Run()
    {
        // Reading again in Run keeps the box at the latest value even when Start already filled
        // it.
        if (temp != null)
        {
            temp.Val = tempMeter.ReadTemperature();
        }
        return eventDone;
    }

    /// <summary>
    /// Does nothing
    /// </summary>
    public void Stop() { }
}
