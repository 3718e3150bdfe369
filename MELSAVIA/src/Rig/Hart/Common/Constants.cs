/*
 * HART framing constants: a master value, frame start marks built from it, and two command
 * numbers.
 */
using Common;
using MELSAVIA.Rig.Hart.Common;

namespace MELSAVIA.Rig.Hart.Common
{
    public enum Master : byte
    {
        Secondary = 0,
        Primary = 128,
    };

    /// <summary>
    /// Primary adds 128, so the marks are 2 and 6 for short frames and 130 and 134 for long ones.
    /// </summary>
    public enum Mark : byte
    {
        ShortFrameMaster2Slave = (byte)Master.Secondary + 2,
        ShortFrameSlave2Master =  (byte)Master.Secondary + 6,
        LongFrameMaster2Slave = (byte)Master.Primary     + 2,
        LongFrameSlave2Master = (byte)Master.Primary     + 6,
    };

    public enum Cmd : byte
    {
        ReadUniqueID = 0,
        ReadPrimaryVar = 1,
    }
}
