/*
 * Computes the target flow rate for a test step from its flow id, one or two nominal flows and
 * their class strings. GetTargetQ maps each flow id to a result. That result is a fixed -1, a
 * nominal flow itself, a fixed fraction or ratio of it, or one of the three class-based helpers.
 * GetQ1Qmin and GetQ2Qt divide by k for an "R<k>" class and otherwise use per-letter multipliers
 * that switch at Qn 15. GetQ4Qmax looks only at the class's first character. Nothing is stored
 * between calls, so each result depends only on the arguments.
 */
using Common;
using Config.Entities;

namespace MELSAVIA.UI.Procedures
{
	 public static class Formulas
	 {
		  #region Q_для_испытаний_пневмотормозами
		  /// <summary>
		  /// The qN, qpQiRatio and metroClass group serves most ids, and the Aux group serves the
		  /// 406_1_383 and 383 ids. ptest.CoefQto is passed as the fallback Qdflt, so it is what
		  /// comes back when a class is empty or not recognised.
		  /// </summary>
		  public static double GetTargetQ(PTest ptest, Medium medium, double qN, double qpQiRatio, string metroClass, double qNaux, double qpQiRatioAux, string metroClassAux)
		  {
				switch (ptest.FlowId)
				{
					 case FlowId.BCPMKprotectiveValve:
					 case FlowId.HeatingSystemProtectiveValve:
					 case FlowId.Loader207brakeValve:
						  // These ids yield -1 rather than a flow, so a caller using the result as
						  // a flow gets a negative number.
						  return -1;
					 case FlowId.CalibrationValve418_418MatTankFastGauge:
					 case FlowId.CalibrationValve418_418PressSwitch:
					 case FlowId.CalibrationValve418_418SlowGauge:
					 case FlowId.CalibrationValve418_418FastGauge:
						  return GetQ4Qmax(qN, metroClass, medium, ptest.CoefQto);
					 case FlowId.CalibrationValve_406_1_383MatTankFastGauge:
					 case FlowId.CalibrationValve_406_1_383SlowGauge:
						  return GetQ4Qmax(qNaux, metroClassAux, medium, ptest.CoefQto);
					 case FlowId.MatTank418_418fastGauge:
					 case FlowId.MatTank418_418pressSwitch:
					 case FlowId.MatTank418_418slowGauge:
					 case FlowId.MatTank418_418tightnessMatTank:
						  return qN;
					 case FlowId.MatTank406_1_383gauge:
					 case FlowId.MatTank406_1_383tightnessMatTank406_1_383:
						  return qNaux;
					 case FlowId.ParamsTP_070_418gauge:
					 case FlowId.ParamsTP_070_418pressSwitches:
					 case FlowId.ParamsTP_070_418sealTP:
					 case FlowId.ParamsTP_070_418autoBrk:
						  return GetQ2Qt(qN, metroClass, medium, ptest.CoefQto);
					 case FlowId.MatTank406_1_383sealedTP:
					 case FlowId.MatTank406_1_383TPgauge:
						  return GetQ2Qt(qNaux, metroClassAux, medium, ptest.CoefQto);
					 case FlowId.ParamsTP_070_418slowGauge:
					 case FlowId.ParamsTP_070_418zavAir:
					 case FlowId.ParamsTP_070_418relayPzh:
					 case FlowId.ParamsTP_070_418chargingAir:
						  return GetQ1Qmin(qN, metroClass, medium, ptest.CoefQto);
					 case FlowId.MatTank406_1_383TMgauge:
					 case FlowId.MatTank406_1_383ZMgauge:
						  return GetQ1Qmin(qNaux, metroClassAux, medium, ptest.CoefQto);
					 case FlowId.VZ1212_418gauge:
					 case FlowId.PZVU_418gauge:
						  return 0.1 * qN; // Q0.1
					 case FlowId.VZ1212_383gauge:
						  return 0.1 * qNaux; // Q0.1
					 case FlowId.RaspredvaliteliTroynye418strength:
					 case FlowId.RaspredvaliteliTroynye418gauge:
						  // This is plain double division, so a ratio of zero gives infinity
						  // instead of throwing.
						  return qN / qpQiRatio; // Qp/Qi
					 case FlowId.RaspredvaliteliTroynye383gauge:
						  return qNaux / qpQiRatioAux; // Qp/Qi
					 default:
						  // Any id not listed above falls back to the main nominal flow.
						  return qN;
				}
		  }
		  /// <remarks/> Q1/Qmin
		  public static double GetQ1Qmin(double Qn, string metroClass, Medium medium = Medium.air, double Qdflt = 0.0)
		  {
				if (string.IsNullOrEmpty(metroClass))
					 return Qdflt;
				// "R160" with Qn 40 gives k = 160 and a result of 0.25. "R0" or "Rx" fails this
				// test and falls through to the letter switches, which return Qdflt.
				if (metroClass[0] == 'R' && int.TryParse(metroClass.Substring(1), out int k) && k > 0)
					 return Qn / k;
				// For oil, the B and C factors at Qn 15 and above differ from air, and class D is
				// added. D at Qn 15 or more returns Qdflt.
				if (medium == Medium.oil)
					 switch (metroClass)
					 {
						  case "A":
								// The threshold is strict: class A gives 0.4 for Qn 10, but 1.2
								// for Qn 15.
								if (Qn < 15) return 0.04 * Qn;
								return 0.08 * Qn;
						  case "B":
								if (Qn < 15) return 0.02 * Qn;
								return 0.04 * Qn;
						  case "C":
								if (Qn < 15) return 0.01 * Qn;
								return 0.02 * Qn;
						  case "D":
								if (Qn < 15) return 0.01 * Qn;
								return Qdflt;
						  default:
								return Qdflt;
					 }
				switch (metroClass)
				{
					 case "A":
						  if (Qn < 15) return 0.04 * Qn;
						  return 0.08 * Qn;
					 case "B":
						  if (Qn < 15) return 0.02 * Qn;
						  return 0.03 * Qn;
					 case "C":
						  if (Qn < 15) return 0.01 * Qn;
						  return 0.006 * Qn;
					 default:
						  return Qdflt;
				}
		  }

		  /// <remarks/> Q2/Qt
		  public static double GetQ2Qt(double Qn, string metroClass, Medium medium = Medium.air, double Qdflt = 0.0)
		  {
				if (string.IsNullOrEmpty(metroClass))
					 return Qdflt;
				// For "R<k>", the result is 1.6·Qn/k, so "R100" with Qn 25 gives 0.4.
				if (metroClass[0] == 'R' && int.TryParse(metroClass.Substring(1), out int k) && k > 0)
					 return 1.6 * Qn / k;
				if (medium == Medium.oil)
					 switch (metroClass)
					 {
						  case "A":
								if (Qn < 15) return 0.1 * Qn;
								return 0.2 * Qn;
						  case "B":
								if (Qn < 15) return 0.08 * Qn;
								return 0.15 * Qn;
						  case "C":
								if (Qn < 15) return 0.06 * Qn;
								return 0.1 * Qn;
						  case "D":
								if (Qn < 15) return 0.015 * Qn;
								return Qdflt;
						  default:
								return Qdflt;
					 }
				switch (metroClass)
				{
					 case "A":
						  if (Qn < 15) return 0.1 * Qn;
						  return 0.3 * Qn;
					 case "B":
						  if (Qn < 15) return 0.08 * Qn;
						  return 0.2 * Qn;
					 case "C":
						  if (Qn < 15) return 0.015 * Qn;
						  return 0.015 * Qn;
					 default:
						  return Qdflt;
				}
		  }

		  /// <remarks/> Q4/Qmax
		  public static double GetQ4Qmax(double Qn, string metroClass, Medium medium = Medium.air, double Qdflt = 0.0)
		  {
				if (string.IsNullOrEmpty(metroClass))
					 return Qdflt;
				// Only the first character counts, and medium is ignored. "R160" and "Rx" both
				// give 1.25·Qn, and "A1" is treated as A, so Qn 25 gives 50.
				switch (metroClass[0])
				{
					 case 'A':
					 case 'B':
					 case 'C':
					 case 'D':
						  return 2 * Qn;
					 case 'R':
						  return 1.25 * Qn;
					 default:
						  return Qdflt;
				}
		  }
		  #endregion Q_для_испытаний_пневмотормозами
	 }
}
