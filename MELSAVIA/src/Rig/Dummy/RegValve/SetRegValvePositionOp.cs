/*
 * Simulates moving the regulating valve to a position range in a fixed number of steps with no
 * actual motion. Start sets the state to MoveToPosition. Run then returns None twice and returns
 * PositionReached on the third call and on every call after it. The requested percentages appear
 * only in the log messages.
 */
using MELSAVIA.Boxes;
using log4net;
using System;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Dummy.RegValve
{
	public class SetRegValvePositionOp : IOperation
	{
		#region Private variables

		private enum OpState {
			Idle,
			MoveToPosition,
			CheckState,
			MovingToPosition
		};

		private OpState opState = OpState.Idle;

		private readonly RegValve regulValve;

		private readonly double posLoPct;
		private readonly double posHiPct;

		private readonly int timeout;

		private int expireTime;

		private bool positionReached;

		private static readonly ILog log = LogManager.GetLogger(typeof(SetRegValvePositionOp));

		#endregion // Private variables

		#region Public methods

		public override string ToString()
		{
			return string.Format("SetRegValvePositionOp({0},{1},{2})", regulValve.Name, posLoPct, posHiPct);
		}

		public SetRegValvePositionOp(RegValve regulValve, double posLoPct, double posHiPct, int timeout)
		{
			this.regulValve = regulValve;
			// A null valve throws ArgumentNullException.
			if (regulValve == null) {
				throw new ArgumentNullException("regValve is null or not Alvovia");
			}

			this.posLoPct = posLoPct;
			this.posHiPct = posHiPct;

			this.timeout = timeout;

			log.Debug(ToString());
		}

		public SetRegValvePositionOp(RegValve regValve, double posLoPct, double posHiPct)
			: this(regValve, posLoPct, posHiPct, Int32.MaxValue)
		{
		}

		/// <summary>
		/// Resetting positionReached lets a reused operation go through the same steps again.
		/// </summary>
		public void Start()
		{
			positionReached = false;

			// Calculate expire time
			expireTime = StateMachine.Time + timeout;

			log.InfoFormat(
				"Start(): RV#={0}, reqPosLo={1}%, reqPosHi={2}%",
				regulValve.Name,
				posLoPct.ToString("F1"),
				posHiPct.ToString("F1")
			);

			opState = OpState.MoveToPosition;
		}

		/// <summary>
		/// Trace: Run 1 moves MoveToPosition to CheckState and returns None, Run 2 moves to
		/// MovingToPosition and returns None, and Run 3 sets positionReached and returns
		/// PositionReached. Later calls return PositionReached through the flag. Before Start the
		/// state is Idle, so Run returns None on every call.
		/// </summary>
		public Event Run()
		{
			if (opState == OpState.MoveToPosition) {
				opState = OpState.CheckState;
				return Event.None;
			}

			if (positionReached) {
				return Event.PositionReached;
			}

			if (opState == OpState.CheckState) {
				opState = OpState.MovingToPosition;
				return Event.None;
			}

			if (opState == OpState.MovingToPosition) {
				positionReached = true;
				return Event.PositionReached;
			}

			return Event.None;
		}

		public void Stop()
		{
		}

		#endregion // Public methods
	}
}
