using System;
using log4net;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.Operations
{
	/// <summary>
	///  class to handle time
	/// </summary>
	public class TimerOp : IOperation
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(TimerOp));

		private bool timeExpired;
		private int expireTime;
		private int timerTime;
		private Event eventExpired;
		private IntBox remainingTimeSec;


		public override string ToString()
		{
			return string.Format("TimerOp({0}s, Event.{1})", timerTime, eventExpired);
		}

		/// <summary>
		/// Constructor for class
		/// </summary>
		/// <param name="timerTimeSec">Timer</param>
		/// <param name="eventExpired">Event</param>
		/// <param name="remainingTimeSec">Remaining time box</param>
		public TimerOp(int timerTimeSec, Event eventExpired, IntBox remainingTimeSec)
		{
			this.timerTime = timerTimeSec;
			this.eventExpired = eventExpired;
			this.remainingTimeSec = remainingTimeSec;
		}

		/// <summary>
		/// Constructor for class
		/// </summary>
		/// <param name="timerTimeSec">Timer</param>
		/// <param name="eventExpired">Event</param>
		public TimerOp(int timerTimeSec, Event eventExpired) : this(timerTimeSec, eventExpired, null) { }

		/// <summary>
		/// Constructor for class
		/// </summary>
		/// <param name="timerTime">Timer</param>
		/// <param name="remainingTimeSec">Remaining time box</param>
		public TimerOp(int timerTime, IntBox remainingTimeSec) : this(timerTime, Event.TimerExpired, remainingTimeSec) { }

		/// <summary>
		/// Constructor for class
		/// </summary>
		/// <param name="timerTime">Timer</param>
		public TimerOp(int timerTime) : this(timerTime, Event.TimerExpired) { }

		/// <summary>
		/// Update remaning time.
		/// </summary>
		private void UpdateRemainingTime()
		{
			if (remainingTimeSec.IsNotNull())
			{
				// Remaining time is clamped at 0 so the box never shows a negative value after
				// expiry.
				remainingTimeSec.Val = Math.Max(expireTime - StateMachine.Time, 0);
			}
		}

		#region Implementation of IOperation

		public void Start()
		{
			timeExpired = false;
			// The deadline is fixed at start. Example: Time 100 and a timer of 30 expire at 130;
			// at Time 118 the box shows 12.
			expireTime = StateMachine.Time + timerTime;
			UpdateRemainingTime();
		}

		public Event Run()
		{
			UpdateRemainingTime();
			// Once expired, every later Run repeats the expiry event until Start or Stop resets
			// the flag.
			if (timeExpired)
			{
				return eventExpired;
			}
			else if (StateMachine.Time >= expireTime)
			{
				timeExpired = true;
				return eventExpired;
			}
			else
			{
				// TimerBusy, not None, is returned while waiting.
				return Event.TimerBusy;
			}
		}

		public void Stop()
		{
			// Only the flag is cleared; the deadline stays until the next Start.
			timeExpired = false;
		}
		#endregion
	}
}
