namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;
using System;

using Boxes;
using log4net;

/// <summary>
/// This operation copies the meter's last cached level into a shared box; it never waits for the
/// bus.
/// </summary>
public class ReadLevelOp : IOperation
{
	private static readonly ILog log = LogManager.GetLogger(typeof(ReadLevelOp));

	private readonly LevelMeter levelMeter;
	private DoubleBox level;

	public override string ToString()
	{
		return $"ReadLevelOp(.,.)";
	}

	public ReadLevelOp(LevelMeter levelMeter, ref DoubleBox level)
	{
		if (levelMeter == null) throw new ArgumentNullException("levelMeter");

		this.levelMeter = levelMeter;
		// The box reference is stored, so the caller sees later writes to Val.
		this.level = level;

		log.Debug(ToString());
	}

	/// <summary>
	/// Reads the level value stored in LevelMeter instrument
	/// </summary>
	public void Start()
	{
		level.Val = levelMeter.ReadLevel();
	}

	/// <summary>
	/// Returns Event.LevelDone
	/// </summary>
	/// <returns>Event.LevelDone</returns>
	public Event Run()
	{
		// The level is read again on each Run, so the box tracks the latest poll, and Run
		// completes at once.
		level.Val = levelMeter.ReadLevel();
		return Event.LevelDone;
	}

	/// <summary>
	/// Does nothing
	/// </summary>
	public void Stop() { }
}
