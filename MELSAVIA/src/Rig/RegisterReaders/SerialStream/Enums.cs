/*
 * This FrameFlags lacks OK_FullRound, so InvalidFrame is 3, not 4 as in S640Stream; each Undefined
 * aliases Count.
 */
using System;

namespace MELSAVIA.Rig.RegisterReaders.SerialStream
{
    public enum DatastreamState { Read, Flush }
    public enum FieldFormat { None, HexadecimalWindow, Hexadecimal, Decimal, Count, Undefined = Count }
    public enum StreamType { None, Iperl, Flexible, Count, Undefined = Count }

    public enum FrameFlags : byte { OK, OK_TestStart, OK_TestEnd, InvalidFrame, SyncError }
}
