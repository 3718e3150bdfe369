using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// This interface is used when the test can be run simultaneously
    /// with the test before or behind
    /// </summary>
    public interface ISimultTestMethod : ITestMethod
    {
        /// <summary>
        /// True when this test may overlap the previous test or the next one.
        /// </summary>
        bool SimultWithPrevious { get; }
        bool SimultWithNext { get; }
    }
}
