using System.Collections.Generic;
using Config.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.HeatMeters
{
	public partial class Component : ComponentBase, ITestMethod
	{
		#region ITestMethod Members

		/// <summary>
		/// Indicates which test object the test method can handle.
		/// </summary>
		public bool CanTest(MetersKind meters)
		{
			// Only heat meters are accepted; single and compound meters have their own variants.
			return meters == MetersKind.Heat;
		}

		/// <summary>
		/// Do the test, with transitions. 
		/// </summary>
		public bool DoTransitions()
		{
			return true;
		}

		/// <summary>
		/// Returns true if the devices have the required capabilities, or false if not. It also fills in a descriptive message in the provided reference.
		/// </summary>
		/// <param name="test"></param>
		/// <param name="devices"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			// The capability check is shared by all three variants, so it does not depend on the
			// meter kind.
			return FlyingStartFirstRepetWithMassCollSeq.CheckDeviceCaps(test, devices, out message);
		}

		#endregion

		#region Logic

		/// <summary>
		/// Nothing is prepared here; all per-run state lives in the new sequence object that
		/// Execute creates.
		/// </summary>
		public override void Initialize()
		{
		}

		public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
		{
			// Heat meter parameters go in the third slot, and the single and compound slots stay
			// null. The slot position tells the sequence which meter kind it is testing.
			return new FlyingStartFirstRepetWithMassCollSeq().Execute(test, repetNr, isLastRepetition, null, null, testMethodCfg.TestParams, DebugLevel);
		}

		#endregion
	}
}
