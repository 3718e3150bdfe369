/*
 * Extends the water-meter states form with energy start and end states per meter. It adds a
 * test-end form overload that also takes a reference energy and its low and high error limits.
 */
using Common;
using Results.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Stuff need for test of heat meter
    /// </summary>
    public interface IHasHeatMtrStatesForm : IHasWMStatesForm
    {
        double EnergyStartState(int wmNr);
        double EnergyEndState(int wmNr);
        IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi, 
            double refEnergy, double energyErrLimLo, double energyErrLimHi);
    }
}
