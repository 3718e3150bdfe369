/*
 * A component giving an evaporation rate for a given temperature.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IEvaporation : IComponent
    {
        double EvaporationRate(double temperature);
    }
}
