/*
 * A component that reads temperature, pressure and humidity in one operation, given three boxes.
 */
using Common;
using MELSAVIA.Boxes;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IAmbient : IComponent
    {
        IOperation ReadAmbientOp(DoubleBox temperature, DoubleBox pressure, DoubleBox humidity);
    }
}
