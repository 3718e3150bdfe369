/*
 * Simulates a balance so the rig can run without hardware. Its scale properties are constants, it
 * reports empty with zero mass, and every operation it hands out is the component itself, so the
 * caller's Start/Run/Stop cycle ends on the first Run with ScaleDone.
 */
using MELSAVIA.Boxes;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.Balance
{
	public class Component : ComponentBase, 
		MELSAVIA.Rig.GenericDevices.IScale, IOperation
	{
		public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

		#region  MELSAVIA.Rig.GenericDevices.IScale

		public int ScaleNr => 0;
		public double Capacity => 10000;
		public MELSAVIA.Rig.GenericDevices.IValve DrainValve => null;
		public MELSAVIA.Rig.GenericDevices.IValve DrainValve2 => null;

		/// <summary>
		/// True only for a threshold of exactly 0.0f; any other value, negative ones included,
		/// gives false.
		/// </summary>
		public bool ContainsMoreThen(float thld) {
			return thld == 0.0f;
		}

		public bool IsEmpty() {
			return true;
		}

		public double EvaporationRate(double t) {
 			return 0.0;
		}

		public string Format => "F3";

		public int EmptyTimeSec => 5;

		public float BuoyancyTemp => 20; //20 °C

		public float BuoyancyPress => 1.013f; //1.013 bar

		public float BuoyancyHumi => 50; //Relative humidity 50%

		public double Mass => 0.0; // grams

		#endregion

		#region Constructors

		public Component() { }

		/// <summary>
		/// Logs the configured component at warning level whenever the dummy is built from a
		/// configuration.
		/// </summary>
		public Component(IComponentCfg cfg) : base(cfg)
		{
			log.Warn(ToString());
		}

		#endregion // Constructors

		public override void Initialize() { }

		public IOperation ZeroOp() {
			return this;
		}

		/// <summary>
		/// Writes 0 into the box at once and ignores the delay, method, count and spread arguments;
		/// mass must not be null.
		/// </summary>
		public IOperation ReadStableMassOp(ref DoubleBox mass, int delayBefore, MassMethod method, int readingsCount, double maxSpread) {
			mass.Val = 0;
			return this;
		}

		public IOperation GetSerNumOp(ref string serialNumber) {
			return null;
		}

		#region IOperation

		public void Start() {
		}

		public Event Run() => Event.ScaleDone;

		public void Stop() {
		}

		#endregion //  IOperation

		#region Private variables

		private static readonly ILog log = LogManager.GetLogger(typeof(Component));

		#endregion // Private variables
 	}
}
