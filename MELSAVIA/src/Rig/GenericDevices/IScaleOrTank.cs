/*
 * Shared contract for a scale or tank: capacity, two drain valves, emptiness and threshold checks,
 * an evaporation rate for a temperature, a format string and an empty time in seconds.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IScaleOrTank : IComponent
    {
        double Capacity { get; }
        IValve DrainValve { get; }
        IValve DrainValve2 { get; }
        bool IsEmpty();
        bool ContainsMoreThen(float thld);
        double EvaporationRate(double temperature);
        string Format { get; }
        int EmptyTimeSec { get; }
    }
}
