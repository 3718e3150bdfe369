/*
 * Gives start and end states per meter and shows test start, advanced start, end and collect
 * forms. The end and collect forms take a reference volume and low and high error limits. isCondOp
 * defaults to false, so callers may omit it.
 */
using System.Collections.Generic;
using Common;
using Results.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IHasWMStatesForm
    {
        double WMStartState(int wmNr0);
        double WMEndState(int wmNr0);
        IOperation ShowTestStartFormOp(IRegReader[] regReaders);
        IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp = false);
        IOperation ShowTestEndFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi);
        IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi);
    }
}
