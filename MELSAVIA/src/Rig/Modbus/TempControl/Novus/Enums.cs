/*
 * Controller models end with Count (3); TempArgument is the zero setpoint source.
 */
using System;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    public enum Type { N1200HC, N1200, N1040, Count }
    public enum SetpSource { TempArgument, ProcParamA, ProcParamB, ProcParamC, ProcParamD, ProcParamE }
}
