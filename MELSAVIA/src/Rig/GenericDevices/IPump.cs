/*
 * A pump exposes its state, delay and power. IPumpFM adds turning on at a given power and turning
 * off, both directly and as operations.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IPump : IComponent
    {
        /// <summary>
        /// On state
        /// </summary>
        bool State { get; }
        int Delay { get; }
        double Power { get; }
    }

    public interface IPumpFM : IPump
    {
        void TurnOn(double power);
        void TurnOff();
        IOperation TurnOnOp(double power);
        IOperation TurnOffOp();
    }
}
