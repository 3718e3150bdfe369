using System.Collections.Generic;
using Config.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Single
{
	public partial class Component : ComponentBase, ITestMethod
	{
		#region ITestMethod Members

		/// <summary>
		/// Indicates which test object the test method can handle.
		/// </summary>
		public bool CanTest(MetersKind meters)
		{
			// Only single meters are accepted; compound and heat meters have their own variants.
			return meters == MetersKind.Single;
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
			// The sequence takes one parameter slot per meter kind. Single fills the first slot
			// and leaves the compound and heat slots null, so moving the argument changes which
			// branch the sequence runs.
			return new FlyingStartFirstRepetWithMassCollSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams, null, null, DebugLevel);
		}

		#endregion
	}
}
