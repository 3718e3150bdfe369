/*
 * Simulates a flow meter whose reading is ProcessData's flow derived from mass increase, so it
 * follows what the weighing side reports. The configuration supplies the nominal flow and the
 * display format, unit and limits. The displayed value counts only while this instance is the flow
 * meter registered in ProcessData.Devices; otherwise it is 0 and no measurement is available.
 * ReadFlowOp wraps ReadFlow as a state machine step.
 */
using MELSAVIA.Boxes;
using Common;
using Config.Entities;
using log4net;
using SchematicDrawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Dummy.FlowMeter
{
	public class FlowMeter : ComponentBase, IFlowMeter, IDrawingItCmpntWithMeasuredVal
	{

		#region Private variables from: FlowMeterCfg

		/// <summary>
		/// Null when the configuration passed is not a FlowMeterCfg or the parameterless
		/// constructor was used; members that read it then throw.
		/// </summary>
		private readonly FlowMeterCfg flowMeterCfg;

		#endregion // Private variables from: FlowMeterCfg

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		#region Get, Set, Can

		#region IFlowMeter

		public double NominalFlow => flowMeterCfg.NominalFlow;
		public double NominalFreq => 2000.0;
		/// <summary>
		/// Matches 2000 Hz at nominal flow given in m3/h: 1 m3/h is 1000/3600 l/s, and at 2000
		/// pulses per second that is 1/7200 l, about 0.000139 l per pulse.
		/// </summary>
		public double LtrPerPulse => flowMeterCfg.NominalFlow / 7200.0;

		#endregion // IFlowMeter

		#region IDrawingItCmpntWithMeasuredVal

		public IDrawingItem DrawingItem => flowMeterCfg;

		#endregion // IDrawingItCmpntWithMeasuredVal

		#endregion // Get, Set, Can

		#region Implement IFlowMeter and IDrawingItCmpntWithMeasuredVal interfaces

		public double LtrPerPulseCorrected(double flow, float temperature)
		{
			// No correction is simulated: the uncorrected litres per pulse is returned.
			return LtrPerPulse;
		}

		public int Idx1 => 1;

		/// <summary>
		/// False unless this is the registered flow meter and the read flow is above zero.
		/// </summary>
		public bool MsrmntAvailable { get { return ProcessData.Devices != null && ProcessData.Devices.FlowMeter == this && ReadFlow() > 0; } }

		public string AltString {
			get {
				return string.Empty;
			}
		}

		public double MeasuredVal { 
			get {
				return (ProcessData.Devices == null || ProcessData.Devices.FlowMeter != this) ?
					 0 : ReadFlow();
			}
			// Assignments are discarded; the value is always computed from the current flow.
			set { } 
		}

		public string MsrdFormat { get { return flowMeterCfg.MsrdFormat; } }

		public Unit MsrdUnit { get { return flowMeterCfg.MsrdUnit; } }

		public double MsrdValLimLo { get { return flowMeterCfg.MsrdValLimLo; } set { flowMeterCfg.MsrdValLimLo = value; } }

		public double MsrdValLimHi { get { return flowMeterCfg.MsrdValLimHi; } set { flowMeterCfg.MsrdValLimHi = value; } }

		#endregion // Implement IFlowMeter and IDrawingItCmpntWithMeasuredVal interfaces

		#region Constructors

		public FlowMeter() { }

		public FlowMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
		{
			flowMeterCfg = cfg as FlowMeterCfg;

			log.Warn(ToString());
		}

		#endregion // Constructors

		/// <summary>
		/// The display limits are not serialized, so they are set here, from 0 up to the nominal
		/// flow.
		/// </summary>
		public override void Initialize() {
			MsrdValLimLo = 0;
			MsrdValLimHi = NominalFlow;
		}

		public double ReadFlow() => ProcessData.FlowFromMassIncrease;

		/// <summary>
		/// Scales flow linearly to frequency: with nominal flow 1 and flow 0.5 this gives 1000 Hz.
		/// With a nominal flow of 0, the double division gives infinity or NaN rather than an
		/// exception.
		/// </summary>
		public double ReadFrequency() => ProcessData.FlowFromMassIncrease * NominalFreq / NominalFlow;

		public IOperation ReadFlowOp(ref DoubleBox flow) {
			return new ReadFlowOp(this, ref flow);
		}

		public IOperation ReadFlowOp(ref DoubleBox flow, Event flowDone) {
			return new ReadFlowOp(this, ref flow, flowDone);
		}

		#region Private variables

		private static readonly ILog log = LogManager.GetLogger(typeof(FlowMeter));

		#endregion // Private variables
	}
}
