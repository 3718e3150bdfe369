/*
 * Flow meter contract: litres per pulse, both plain and corrected for flow and temperature;
 * nominal flow and frequency; direct reads; and a read operation that can also take an Event. The
 * Msrd properties match the pressure and temperature meter interfaces member for member.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IFlowMeter : IComponent
    {
        int Idx1 { get; }
        double LtrPerPulse { get; }
        double LtrPerPulseCorrected(double flow, float temperature);
        double NominalFlow { get; }
        double NominalFreq { get; }
        double ReadFlow();
        double ReadFrequency();
        IOperation ReadFlowOp(ref DoubleBox flow);
        IOperation ReadFlowOp(ref DoubleBox flow, Event flowDone);
        bool MsrmntAvailable { get; }
        double MeasuredVal { get; }
        double MsrdValLimLo { get; }
        double MsrdValLimHi { get; }
        string MsrdFormat { get; }
        Unit MsrdUnit { get; }
        string AltString { get; }
    }

    /// <summary>
    /// GetRange returns an int from a temperature span, and CorrectedFlow takes such an int range
    /// together with a flow.
    /// </summary>
    public interface IFlowMeterSingle : IFlowMeter
    {
        int GetRange(float tempRngLo, float tempRngHi);
        double CorrectedFlow(double flow, int rng);
    }
}
