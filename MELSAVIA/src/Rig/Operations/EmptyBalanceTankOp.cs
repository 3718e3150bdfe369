/*
 * Operation that does nothing: Run returns Event.None on every call, so it never completes by
 * itself.
 */
using log4net;

namespace MELSAVIA.Rig.Operations {
	class EmptyBalanceTankOp : IOperation {
		private static readonly log4net.ILog log = LogManager.GetLogger(typeof(EmptyBalanceTankOp));

		public override string ToString () {
			return "EmptyBalanceTankOp";
		}

		public EmptyBalanceTankOp () {
		}

		public void Start () {
		}

		public Event Run () {
			return Event.None;
		}

		public void Stop () {
		}
	}
}
