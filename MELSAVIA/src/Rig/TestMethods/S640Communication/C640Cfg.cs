/*
 * Read-only configuration contract for S640 communication: timeouts, an exchange path and a skip
 * flag; both SerialNumbers and AssignedNumbers use the SerialNumbers enum, whose Count is 4.
 */
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public enum SerialNumbers { None, DisplayReadonly, EnterManually, FromProductionTracing, Count }
    public interface I640Cfg : IComponentCfg
    {
        int         OptoDataTimeout         { get; }
        string      FileExchangePath        { get; }
        int         FileExchangeTimeout     { get; }
        SerialNumbers SerialNumbers         { get; }
        SerialNumbers AssignedNumbers       { get; }
        bool          SkipBadMeters         { get; }
    }

}
