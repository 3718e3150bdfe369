/*
 * A component whose operations write a 32-bit output value or show bench waiting and error states.
 */
using System;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IParallelOutput : IComponent
    {
        IOperation SetOutputsOp(UInt32 outValue);
        IOperation ShowBenchWaitingOp();
        IOperation ShowBenchErrorOp();
    }
}
