/*
 * Valve control contract, not derived from IComponent. SetValves takes the valves to open and
 * close as UInt128 values from Dirichlet.Numerics, plus a list of extended valves, and returns a
 * UInt128. The operation forms take single valves or lists. Start-valve open and close operations
 * can also take a timestamp box and a switch-time box.
 */
using System.Collections.Generic;
using Dirichlet.Numerics;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.BuiltIn.ValveEx;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IValveControl
    {
        UInt128 SetValves(UInt128 valvesToOpen, UInt128 valvesToClose, IList<Valve> extendedValves);
        IOperation SetValvesOp(IValve valveToOpen, IValve valveToClose);
        IOperation SetValvesOp(IList<IValve> valvesToOpen, IList<IValve> valvesToClose);
        IOperation OpenStartValveOp();
        IOperation OpenStartValveOp(DateTimeBox openTimeStamp, FloatBox switchTime);
        IOperation CloseStartValveOp();
        IOperation CloseStartValveOp(DateTimeBox closeTimeStamp, FloatBox switchTime);
    }
}
