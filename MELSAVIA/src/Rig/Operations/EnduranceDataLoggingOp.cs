/*
 * Writes one set of endurance data through the sequence to the given writer at Start and again on
 * each Run. It never ends by itself, since Run always returns Event.None. Stop only flushes, and
 * the writer stays open for its owner.
 */
using System.IO;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Operations {
	public class EnduranceDataLoggingOp : IOperation {
		StreamWriter writer;
		SequenceBase sequenceBase;
		bool heatMeters;

		public EnduranceDataLoggingOp(StreamWriter writer, SequenceBase sequenceBase) {
			this.writer = writer;
			this.sequenceBase = sequenceBase;
		}
		public void Start() {
			sequenceBase.LogEnduranceData(writer);
		}
		public Event Run() {
			sequenceBase.LogEnduranceData(writer);
			return Event.None;
		}
		public void Stop() {
			writer.Flush();
		}
	}
}
