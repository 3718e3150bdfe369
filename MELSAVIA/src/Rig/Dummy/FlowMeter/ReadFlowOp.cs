/*
 * Wraps one flow reading as an operation: Start and each Run copy FlowMeter.ReadFlow into the
 * shared box, and Run returns the completion event at once, FlowMeasurementDone unless another is
 * given. A null box is allowed; the reading is then skipped, but the event is still returned.
 */
using MELSAVIA.Boxes;
using Config.Entities;
using log4net;
using System;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Dummy.FlowMeter
{
	public class ReadFlowOp : IOperation
	{
		#region Public methods

		public override string ToString()
		{
			return string.Format("ReadFlowOp(.,{0},{1},.)", flowBox, eventDone);
		}

		/// <summary>
		/// The box reference is stored, not reassigned, so readings land in the caller's box
		/// object; a null flowMeter throws ArgumentNullException.
		/// </summary>
		public ReadFlowOp(FlowMeter flowMeter, ref DoubleBox flowBox, Event eventDone)
		{
			if (flowMeter == null)
			{
				throw new ArgumentNullException("flowMeter");
			}
			this.flowMeter = flowMeter;
			this.eventDone = eventDone;

			this.flowBox = flowBox;

			log.Debug(ToString());
		}

		public ReadFlowOp(FlowMeter flowMeter, ref DoubleBox flow) : 
			this(flowMeter, ref flow, Event.FlowMeasurementDone)
		{
		}

		public void Start() {
			if (flowBox != null) {
				flowBox.Val = flowMeter.ReadFlow();
			}
		}

		public Event Run()
		{
			if (flowBox != null) {
				flowBox.Val = flowMeter.ReadFlow();
			}
			return eventDone;
		}

		public void Stop()
		{
		}

		#endregion // Public methods

		#region Private varaiables

		readonly private FlowMeter flowMeter;
		readonly private DoubleBox flowBox;
		readonly private Event eventDone;

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ReadFlowOp));

		#endregion // Private varaiables
	}
}
