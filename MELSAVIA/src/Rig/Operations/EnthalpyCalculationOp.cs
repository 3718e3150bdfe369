/*
 * Tracks reference pulses for a heat-meter path between calls. Start zeroes the caller's enthalpy
 * array in place and records the current pulse count. Each Run and the final Stop take the pulses
 * counted since the previous call and move the baseline forward.
 */
using System;
using log4net;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Operations {
	public class EnthalpyCalculationOp : IOperation {
		private static readonly ILog log = LogManager.GetLogger(typeof(EnthalpyCalculationOp));

		HeatMetersPath path;
		double[] enthalpy = null;
		int lastRefPulses;

		public override string ToString() { return string.Format("EnthalpyCalculationOp(.,{0})", path.Name); }

		/// <summary>
		/// Returns null instead of throwing when the constructor rejects a null argument, and logs
		/// the message.
		/// </summary>
		public static EnthalpyCalculationOp GetOp(double[] enthalpy, HeatMetersPath path) {
			try {
				return new EnthalpyCalculationOp(enthalpy, path);
			} catch(Exception ex) {
				log.ErrorFormat("Failed to create 'EnthalpyCalculationOp' operation: {0}", ex.Message);
				return null;
			}
		}

		public EnthalpyCalculationOp(double[] enthalpy, HeatMetersPath path) {
			if(enthalpy == null) throw new Exception("enthalpy[] array missing");
			this.enthalpy = enthalpy;

			if(path == null) throw new Exception("path argument in EnthalpyCalculationOp constructor");
			this.path = path;

		}
		public void Start() {
			lastRefPulses = ProcessData.RefPulses;

			for(int i = 0; i < enthalpy.Length; i++) enthalpy[i] = 0;
		}
		public Event Run() {
			AccumulateEnthalpy();
			return Event.None;
		}
		public void Stop() {
			AccumulateEnthalpy();
		}

		/// <summary>
		/// Example: a baseline of 100 with ProcessData.RefPulses now at 130 gives 30 pulses and a
		/// new baseline of 130. Litres per pulse falls back to 0 when no devices or no flow meter
		/// are present.
		/// </summary>
		void AccumulateEnthalpy() {
			int RefPulses = ProcessData.RefPulses;
			int pulses = RefPulses - lastRefPulses;
			lastRefPulses = RefPulses;

			double m3 = ProcessData.Devices?.FlowMeter?.LtrPerPulse ?? 0;
		}

	}
}
