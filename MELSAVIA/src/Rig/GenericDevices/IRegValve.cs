/*
 * A flow regulation valve with a category, index, coax flag, position and a double-to-double
 * dictionary. The flow operations take a flow meter, a required low and high flow, a box for the
 * measured flow and a timeout, plus either a delay or a filter. The position can be set to a
 * percent band or changed by a pulse time in seconds.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Regulation valve used to set the flow
    /// </summary>
    public interface IRegValve : IComponent
    {
        ValveCategory Category { get; }
        int Idx1 { get; }
        bool IsCoax { get; }
        double Position { get; }
        IDictionary<double, double> Dict { get; }
        IOperation SetFlowOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow, int timeout, int delay);
        IOperation SetFlowAndMeasureOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi, DoubleBox measuredFlow, int timeout, float filter);
        IOperation SetRegValvePositionOp(double posLoPct, double posHiPct, int timeout);
        IOperation ChangeRegValvePositionOp(double timePulseSec);
    }
}
