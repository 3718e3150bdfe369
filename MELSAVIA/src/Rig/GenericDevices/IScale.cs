using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IScale : IScaleOrTank
    {
        /// <summary>
        /// may change with changing temperature. Do not use "get", just "read" !!!
        /// </summary>
        float BuoyancyTemp { get; }
        
        /// <summary>
        /// may change with changing pressure. Do not use "get", just "read" !!! 
        /// </summary>
        float BuoyancyPress { get; }
        
        /// <summary>
        /// may change with changing humidity. Do not use "get", just "read" !!! 
        /// </summary>
        float BuoyancyHumi { get; }


        /// <summary>
        /// Mass is the last value read. Use ReadStableMassOp to get a stable reading.
        /// </summary>
        double Mass { get; }
        /// <summary>
        /// Sets the scale to zero, usually with the tank empty.
        /// </summary>
        IOperation ZeroOp();
        /// <summary>
        /// Waits delayBefore, then takes readingsCount readings, and accepts them only if they
        /// spread by no more than maxSpread. method decides how they are combined.
        /// </summary>
        IOperation ReadStableMassOp(ref DoubleBox mass, int delayBefore, MassMethod method, int readingsCount, double maxSpread);
        IOperation GetSerNumOp(ref string serialNumber);
    }
}
