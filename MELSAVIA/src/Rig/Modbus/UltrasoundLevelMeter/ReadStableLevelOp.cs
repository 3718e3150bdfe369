/*
 * Wraps the level meter's last stored level as an operation: Start and Run each copy ReadLevel
 * into the box, and Run reports Event.LevelDone straight away.
 */
namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;
using System;

using Boxes;
using log4net;

public class ReadStableLevelOp : IOperation
{
	private static readonly ILog log = LogManager.GetLogger(typeof(ReadLevelOp));

	private readonly LevelMeter levelMeter;
	private readonly DoubleBox level;
	private readonly double sdev;

	public override string ToString()
	{
		return $"ReadLevelOp(.,.)";
	}

	public ReadStableLevelOp(LevelMeter levelMeter, ref DoubleBox level, double sdev)
	{
		if (levelMeter == null) throw new ArgumentNullException("levelMeter");

		this.levelMeter = levelMeter;
		this.level = level;
		this.sdev = sdev;

		log.Debug(ToString());
	}

	/// <summary>
	/// Reads the level value stored in LevelMeter instrument
	/// </summary>
	public void Start()
	{
		// The box must not be null, since only the meter argument is checked before this write.
		level.Val = levelMeter.ReadLevel();
	}

	/// <summary>
	/// Returns Event.LevelDone
	/// </summary>
	/// <returns>Event.LevelDone</returns>
	public Event Run()
	{
        level.Val = levelMeter.ReadLevel();
        return Event.LevelDone;
	}

	/// <summary>
	/// Does nothing
	/// </summary>
	public void Stop() { }
}
