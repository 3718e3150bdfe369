/*
 * Simulates a diverter with fixed values: State is always false, the thresholds are constants and
 * TestTimeCorrection returns 0 for any flow. The switching-time boxes are created only by the
 * configuration constructor.
 */
using MELSAVIA.Boxes;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.Diverter
{
	public class Component : ComponentBase, IDiverter
	{
		#region Get, Set, Can

		#region IDiverter

		/// <summary>
		/// Both boxes are null for a component made with the parameterless constructor, which the
		/// factory's DummyComponent uses.
		/// </summary>
		public FloatBox SwitchTimeStart { get { return switchTimeStart; } }
		public FloatBox SwitchTimeEnd { get { return switchTimeEnd; } }
		public int DiverterNr => 0;
		public bool State => false;
		public int StartThreshold => 50;
		public int ThresholdLo => 10;
		public int ThresholdHi => 90;

		#endregion

		#endregion // Get, Set, Can

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public double TestTimeCorrection(double flow) => 0;

		#region Constructors

		public Component() { }

		public Component(IComponentCfg cfg) : base(cfg)
		{
			switchTimeStart = new FloatBox();
			switchTimeEnd = new FloatBox();

			log.Warn(ToString());
		}

		#endregion // Constructors

		public override void Initialize() { }

		#region Private varaiables

		private static readonly ILog log = LogManager.GetLogger(typeof(Component));

		private FloatBox switchTimeStart;
		private FloatBox switchTimeEnd;

		#endregion // Private varaiables
	}
}
