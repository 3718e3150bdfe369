/*
 * Head protocol constants: MessageID runs 0 to 18 with Count 19; the byte enums FlowArrow,
 * MeterType, MeterState, VolumeUnits and FlowState close with Count; DataStreamState puts Flush at
 * zero, the reverse of SerialStream.DatastreamState, where Read is zero.
 */
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.RegisterReaders.SerialStream;
using MELSAVIA.Rig.TestMethods.iPerlCommunication;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    public enum MessageID { Calibration, Configuration, Status, Power, LCD, EventData, IntervalData, Diagnostics, MetrologyMemory, Error_LongAck, Command, Parameterizing, Error_ShortAck, ChanelAlive, RadioPassthrough, ASICRegisterReadTest, IMIDebugMessagesAccess, ProductionChecksumsRead, HardwareParametersTest, Count }
    public enum FlowArrow : byte { No, Right, Left, Count }
    public enum MeterType : byte { DN15, CoaxManifold, DN20, DN25, DN25_Q3_10, DN32, DN40, AutoDetect, Count }
    /// <summary>
    /// Not sequential: only 0x00, 0xA5 and 0x5A are named; other byte values stay unnamed.
    /// </summary>
    public enum MeterSealed : byte { InProduction=0x00, OutOfProduction=0xA5, Sealed=0x5A }
    public enum MeterState : byte { None=0x00, Idle, Active, Test, EndOfLife, Count }
    public enum VolumeUnits : byte { m3, UK_gallon, US_gallon, Count }
    public enum DataStreamState { Flush, ProcessAndSave }
    public enum FlowState : byte { No, Reverse, Forward, EmptyPipe, Count }
}
