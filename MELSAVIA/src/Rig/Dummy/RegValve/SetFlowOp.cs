/*
 * Simulates regulating to a flow range without moving any valve. Run writes the midpoint of the
 * requested range into the measured-flow box and returns FlowReached on its first call. The
 * constructor accepts only the dummy RegValve and takes the nominal flow from the flow meter.
 * Start computes an expiry time from the state machine clock.
 */
using MELSAVIA.Boxes;
using log4net;
using System;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Dummy.RegValve
{
	public class SetFlowOp : IOperation
	{
		#region Private variables

		private const int CoaxValveNr = 7;

		private readonly RegValve regulValve;

		private readonly double reqFlowLo;
		private readonly double reqFlowHi;
		private readonly double reqFlowAve;

		private readonly int timeout;

		private readonly int delay;

		private readonly bool leaveMeasurementRunning;

		private readonly double nominalFlow;
		private readonly double maximalFlow;

		private int expireTime;

		private DoubleBox measuredFlow;

		private static readonly ILog log = LogManager.GetLogger(typeof(SetFlowOp));

		#endregion // Private variables

		#region Public methods

		public override string ToString() {
			return string.Format(
				"SetFlowOp({0}, Qfrom={1}, Qto={2})", regulValve.Name, reqFlowLo, reqFlowHi
			);
		}

		/// <summary>
		/// A valve that is not the dummy RegValve becomes null through the as cast and raises
		/// ArgumentNullException; flowMeter must be non-null because its NominalFlow is read.
		/// </summary>
		public SetFlowOp(
			IRegValve regulValve, IFlowMeter flowMeter, 
			double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow, 
			int timeout, int delay, bool leaveMeasurementRunning)
		{
			this.regulValve = regulValve as RegValve;
			if (this.regulValve == null) {
				throw new ArgumentNullException("regValve is null or not Dummy.RegulValve");
			}

			nominalFlow = flowMeter.NominalFlow;
			maximalFlow = nominalFlow * 1.25;

			reqFlowLo = requiredFlowLo;
			reqFlowHi = requiredFlowHi;
			// The value Run reports: for 1.0 and 1.2 it is 1.1.
			reqFlowAve = (reqFlowLo + reqFlowHi) / 2;

			this.measuredFlow = measuredFlow;

			this.timeout = timeout;

			this.delay = delay;

			this.leaveMeasurementRunning = leaveMeasurementRunning;

			log.Debug(ToString());
		}

		public SetFlowOp(
			IRegValve regValve, IFlowMeter flowMeter,
			double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow,
			int timeout, int delay) : this(
				regValve, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow,
				timeout, delay, false
			)
		{
		}

		public void Start()
		{
			// Calculate expire time
			expireTime = StateMachine.Time + timeout;

			// A large timeout can wrap the int sum negative, for example Int32.MaxValue plus any
			// positive time; the expiry then becomes Int32.MaxValue.
			if (expireTime < 0) {
				expireTime = Int32.MaxValue;
			}
		}

		public Event Run()
		{
			// measuredFlow must not be null.
			measuredFlow.Val = reqFlowAve;

			return Event.FlowReached;
		}

		public void Stop()
		{
		}

		#endregion // Public methods
	}
}
