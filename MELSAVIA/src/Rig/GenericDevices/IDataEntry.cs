/*
 * Declares what a data-entry component exposes: operations that show the cycle and test forms,
 * plus per-meter accessors for the values entered in them. DataCollectOperation names the points
 * in a cycle where data is collected.
 */
using System.Collections.Generic;
using Results.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
	public enum DataCollectOperation
	{
		None,
		StandardAtCycleStart,
		StandardAtTestStart,
		StandardAtTestEnd,
		AdvancedAtTestStart,
		AdvancedAtTestEnd,
	}

	/// <summary>
	/// Has the same signature as IDataEntry.ShowTestCollectFormOp, so that method can be passed
	/// around as a delegate.
	/// </summary>
	public delegate IOperation ShowTestCollectFormOpDelegate(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi);

	public partial interface IDataEntry : IComponent
	{
		IOperation ShowCycleBeginFormOp();

		IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters);

		IOperation ShowTestStartFormOp(IRegReader[] regReaders);

		IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp);

		IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi);

		IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi);

		string WMCycleEndState(int wmNr);

		double WMStartState(int wmNr);

		double WMEndState(int wmNr);
	}
}
