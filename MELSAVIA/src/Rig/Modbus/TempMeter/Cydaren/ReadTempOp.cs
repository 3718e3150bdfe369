namespace MELSAVIA.Rig.Modbus.TempMeter.Cydaren;
using System;

using Boxes;
using log4net;

/// <summary>
/// This operation reads the Cydaren meter's corrected or simulated temperature into a box; a null box
/// is allowed and skipped.
/// </summary>
public class ReadTempOp : IOperation
{
    private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));

    private readonly TempMeter tempMeter;
    private readonly Event eventDone;
    private readonly DoubleBox temp;

    public override string ToString()
    {
        return $"ReadTempOp(.,{eventDone},.)";
    }

    public ReadTempOp(TempMeter tempMeter, ref DoubleBox temp, Event eventDone)
    {
        if (tempMeter == null) throw new ArgumentNullException("tempMeter");

        this.tempMeter = tempMeter;
        this.temp = temp;
        this.eventDone = eventDone;

        log.Debug(ToString());
    }

    /// <summary>
    /// The default completion event is TempDone.
    /// </summary>
    public ReadTempOp(TempMeter pressureMeter, ref DoubleBox temp) :
		this(pressureMeter, ref temp, Event.TempDone)
	{
	}

	/// <summary>
	/// Reads temperature stored in TempMeter instrument
	/// </summary>
	public void Start()
    {
        // A null box lets callers use this operation only for its completion event.
        if (temp != null)
        {
            temp.Val = tempMeter.ReadTemperature();
        }
    }

    /// <summary>
    /// Returns eventDone after reading and storing temperature
    /// </summary>
    /// <returns>eventDone</returns>
    public Event Run()
    {
        // The event is returned whether or not a box was given.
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
