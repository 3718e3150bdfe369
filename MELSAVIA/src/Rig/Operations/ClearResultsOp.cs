/*
 * Operation with no work of its own: Run logs and returns Event.Done on every call, so it finishes
 * at the first poll.
 */
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.Operations {
	class ClearResultsOp : IOperation {
		private static readonly log4net.ILog log = LogManager.GetLogger(typeof(ClearResultsOp));

		public override string ToString () {
			return "ClearResultsOp";
		}

		public void Start () {
		}

		public Event Run () {
			log.Info("Event.Done");
			return Event.Done;
		}

		public void Stop () {
		}
	}
}
