/*
 * A numbered diverter with a state, a start threshold, low and high thresholds, boxed start and
 * end switch times, and a time correction computed from a flow.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IDiverter : IComponent
    {
        int DiverterNr { get; }
        bool State { get; }
        int StartThreshold { get; }
        int ThresholdLo { get; }
        int ThresholdHi { get; }
        FloatBox SwitchTimeStart { get; }
        FloatBox SwitchTimeEnd { get; }
        double TestTimeCorrection(double flow);
    }
}
