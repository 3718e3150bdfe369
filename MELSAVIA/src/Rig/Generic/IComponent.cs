/*
 * Base contract that device interfaces such as IPump and ITempMeter extend. It covers identity and
 * parent name, debug and log levels, the configuration, settable correction and uncertainty lists,
 * initialization, and starting or stopping change handling.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Boxes;
using Config.Entities;

namespace MELSAVIA.Rig.Generic
{
    public interface IComponent
    {
        string Name { get; }
        string ClassName { get; }
        string ParentName { get; }
        DebugMode DebugLevel { get; }
        LogLevel LogLevel { get; }
        IComponentCfg Cfg { get; }
        IList<MeasurementCorrection> Corrections { get; set; }
        IList<Uncertainty> Uncertainties { get; set; }
        void Initialize();
        void StartChangeHandler();
        void StopChangeHandler();
    }
}
