/*
 * Returns the event fixed at construction from every Run, with no work in Start or Stop.
 */
using log4net;

namespace MELSAVIA.Rig.Operations {
	class ReturnGivenEventOp : IOperation {
		private readonly Event givenEvent;

		public ReturnGivenEventOp(Event givenEvent) {
			this.givenEvent = givenEvent;
		}

		public void Start() {}

		public Event Run() {
			return givenEvent;
		}

		public void Stop() {}
	}
}
