/*
 * Wraps the level meter's integrated temperature sensor as an operation: Start and Run each copy
 * the meter's last received temperature into the box, and Run reports the event passed in, which
 * is Event.TempDone by default.
 */
namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;
using System;

using Boxes;
using log4net;

public class ReadTempOp : IOperation
{
	private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));

	private readonly LevelMeter levelMeter;
	private readonly Event eventDone;
	private DoubleBox temperature;

	public override string ToString()
	{
		return $"ReadTempOp(.,{eventDone},.)";
	}
	public ReadTempOp(LevelMeter levelMeter, ref DoubleBox temperature, Event eventDone)
	{
		if (levelMeter == null) throw new ArgumentNullException("levelMeter");

		this.levelMeter = levelMeter;
		this.temperature = temperature;
		this.eventDone = eventDone;

		log.Debug(ToString());
	}

    /// <summary>
    /// This overload fixes the completion event to Event.TempDone.
    /// </summary>
    public ReadTempOp(LevelMeter levelMeter, ref DoubleBox temperature) :
		this(levelMeter, ref temperature, Event.TempDone)
	{
	}

	/// <summary>
	/// Reads temperature stored in LevelMeter
	/// </summary>
	public void Start()
	{
		// The box must be non-null, because only levelMeter is checked in the constructor.
		temperature.Val = levelMeter.ReadTemperature();
	}

	/// <summary>
	/// Returns the event eventDone
	/// </summary>
	/// <returns>eventDone</returns>
	public Event Run()
	{
		temperature.Val = levelMeter.ReadTemperature();
		return eventDone;
	}

	/// <summary>
	/// Does nothing
	/// </summary>
	public void Stop() { }
}
