/*
 * Skeleton operation: the constructor accepts only values 0 to 5 and throws
 * ArgumentOutOfRangeException otherwise, ToString shows the value, and Run always returns
 * Event.None.
 */
using System;


using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.Operations {
	class OpTemplate : IOperation {
		private static readonly log4net.ILog log = LogManager.GetLogger(typeof(OpTemplate));

		private int someValue;

		public override string ToString () {
			return string.Format("OpTemplate({0})", someValue);
		}

		public OpTemplate (int someValue) {
			if (someValue < 0 || someValue > 5) throw new ArgumentOutOfRangeException("someValue");
			this.someValue = someValue;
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
