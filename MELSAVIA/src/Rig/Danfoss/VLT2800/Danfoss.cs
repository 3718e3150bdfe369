/*
 * Defines the byte and bit codes for talking to a Danfoss VLT 2800 drive: Function holds Modbus
 * function codes, SW holds masks for testing a status word, and CW holds masks for building a
 * control word. Each SW and CW member is a single bit, so masks are combined with | and tested
 * with &.
 */
using Common;
using MELSAVIA.Rig.Modbus;

namespace MELSAVIA.Rig.Danfoss.VLT2800
{
    /// <summary>
    /// This enum is declared in this namespace, so inside it the name Function refers to this enum
    /// and not to the imported MELSAVIA.Rig.Modbus.Function. The codes the two enums share have
    /// equal values.
    /// </summary>
    public enum Function : byte
    {
        ReadCoilStatus = 0x01,
        ForceSingleCoil = 0x05,
        ForceMultipleCoils = 0x0F, // 15
        ReadHoldingRegisters = 0x03,
        PresetSingleRegister = 0x06,
        PresetMultipleRegisters = 0x10, // 16
    }

    public enum SW : ushort
    {
        ControlReady = 0x0001, // 1
        DriveReady = 0x0002,   // 2
        CoastingStop = 0x0004,   // 4
        Trip = 0x0008,           // 8
        TripLock = 0x0040,  // 64
        Warning = 0x0080,        // 128
        SpeedEqRef = 0x0100,     // 256
        RemoteCtrl = 0x0200,     // 512
        FreqLimitOK = 0x0400,    // 1024
        MotorRunning = 0x0800,   // 2048
        VoltageWarn = 0x2000,    // 8192
        CurrentLimit = 0x4000,   // 16384
        ThermalWarn = 0x8000,    // 32768
    }

    public enum CW : ushort
    {
        /// <summary>
        /// The two lowest bits together give values 0 to 3. For example, only PresetRefMsb set
        /// gives 2, and both set give 3.
        /// </summary>
        PresetRefLsb = 0x0001, // 1
        PresetRefMsb = 0x0002, // 2
        Not_DcBraking = 0x0004, // 4
        Not_CoastingStop = 0x0008, // 8
        Not_QuickStop = 0x0010, // 16
        Not_FreezeFreq = 0x0020, // 32
        Start_NotRampStop = 0x0040, // 64
        Reset = 0x0080, // 128
        Jog = 0x0100, // 256
        Ramp2_NotRamp1 = 0x0200, // 512
        DataValid = 0x0400, // 1024
        Relay01Activ = 0x0800, // 2048
        DOut46Activ = 0x1000, // 4096
        SelectSetupLsb = 0x2000, // 8192
        SelectSetupMsb = 0x4000, // 16384
        Reversing = 0x8000, // 32768
    }
}
