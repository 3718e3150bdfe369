using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Generic valve with two-state position (open, closed), that could accept
    /// msec delay/lag for triggering it's open/close state.
    /// </summary>
    public interface IValve : IComponent
    {
        bool State { get; }
        ValveCategory Category { get; }
        int Delay { get; }
        /// <summary>
        /// When set, this valve switches together with the valve given, in the opposite state if
        /// InvertCouple is true.
        /// </summary>
        IValve CoupledTo { get; }
        bool InvertCouple { get; }
        /// <summary>
        /// Lags are in milliseconds and are added before the opening or closing takes effect.
        /// </summary>
        int LagOpening { get; }
        int LagClosing { get; }
    }
}
