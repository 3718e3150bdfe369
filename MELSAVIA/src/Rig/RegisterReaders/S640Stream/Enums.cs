/*
 * FrameFlags byte values run from OK 0 to SyncError 5; Read precedes Flush.
 */
namespace MELSAVIA.Rig.RegisterReaders.S640Stream
{
    public enum DatastreamState { Read, Flush }

    public enum FrameFlags : byte { OK, OK_TestStart, OK_FullRound, OK_TestEnd, InvalidFrame, SyncError }
}
