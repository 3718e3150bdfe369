/*
 * Zeroes a Scale with its zero-when-stable command, driven by Start, repeated Run calls and Stop.
 * It claims the scale by setting Activity to RunningOperation, but only when the scale is idle and
 * not busy measuring. Then it waits for a valid or overload result, and resends the command after
 * a failure. Stop sets the scale back to Idle.
 */
using System;
using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.Scales.MettlerToledo {
	public class ZeroOp : IOperation {
		public override string ToString() {
			return String.Format("ZeroOp(.,.)");
		}


		private bool done;
		private Scale scale;


		public ZeroOp(Scale scale) {
			if (scale == null)
				throw new ArgumentNullException("balanceDev");

			this.scale = scale;

			log.Debug(ToString());
		}



		private bool activityStarted = false;
		/// <summary>
		/// If the scale is not free, Start only records that, and Run keeps trying to claim the
		/// scale.
		/// </summary>
		public void Start() {
			log.DebugFormat("{0} - ZeroOp - Start()", scale.Name);
			done = false;
			if (scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy) {
				scale.SendZeroWhenStableCmd();
				activityStarted = true;
				scale.Activity = Activity.RunningOperation;
			}
			else {
				activityStarted = false;
			}
		}


		public Event Run() {
			if (!activityStarted) {
				if (scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy) {
					scale.SendZeroWhenStableCmd();
					activityStarted = true;
					scale.Activity = Activity.RunningOperation;
					return Event.Busy;
				}
				// While another operation holds the scale, its readings are not this zeroing.
				if (scale.Activity == Activity.RunningOperation)
					return Event.Busy;
			}

			// Once done, every later Run returns ScaleDone, even when the result was an overload.
			if (done) return Event.ScaleDone;

			switch (scale.MsrmntState) {
				case MsrmntState.Busy:
					return Event.Busy;

				case MsrmntState.Overload:
					done = true;
					return Event.ScaleOverload;

				case MsrmntState.Valid:
					done = true;
					return Event.ScaleDone;

				case MsrmntState.Failed:
				// Failed, or any other state, resends the command and keeps waiting, so a scale
				// that keeps failing keeps the operation Busy.
				default:
					scale.SendZeroWhenStableCmd();
					return Event.Busy;
			}
		}


		/// <summary>
		/// A zeroing still in progress is marked Failed so the scale is not left Busy, and Activity
		/// is set to Idle in every case.
		/// </summary>
		public void Stop() {
			if (scale.MsrmntState == MsrmntState.Busy)
				scale.MsrmntState = MsrmntState.Failed;

			scale.Activity = Activity.Idle;
			log.DebugFormat("{0} - ZeroOp - Stop()", scale.Name);
		}



		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ZeroOp));
	}
}
