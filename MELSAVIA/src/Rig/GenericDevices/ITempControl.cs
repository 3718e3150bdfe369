/*
 * A temperature meter that can also take a setpoint, either directly with a bool result or as an
 * operation.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ITempControl : ITempMeter
    {
        bool SetTemperatureSetpoint(double temperatureC);
        IOperation SetTemperatureSetpointOp(double temperatureC);
    }
}
