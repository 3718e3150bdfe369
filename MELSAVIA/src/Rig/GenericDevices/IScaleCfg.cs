/*
 * Scale configuration that adds buoyancy values for temperature, pressure and humidity, and a
 * weight standard density, to the calibration info.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IScaleCfg : ICalibInfoCfg
    {
        float BuoyancyTemp { get; set; }
        float BuoyancyPress { get; set; }
        float BuoyancyHumi { get; set; }
        float WeightStandardDensity { get; set; }
    }
}
