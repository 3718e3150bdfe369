/*
 * A sequence condition with a drain valve, emptiness and threshold checks, and evaporation.
 * ITankDrainingCfg names its drain valve and evaporation component by string, and gives capacity,
 * an Empty value and a drain time in seconds.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ITankDraining : ISequenceCondition
    {
        IValve DrainValve { get; }
        bool IsEmpty();
        bool ContainsMoreThen(float thld);
        double EvaporationRate(double temperature);
    }

    public interface ITankDrainingCfg
    {
        double Capacity { get; }
        double Empty { get; }
        int DrainTimeSec { get; }
        string DrainValve { get; }
        string Evaporation { get; }
    }
}
