namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    /// <summary>
    /// Control Word
    /// </summary>
    public enum CW : ushort
    {
        /// <summary>
        /// Preset Reference Value ACD LSB
        /// </summary>
        PresetRefLsb = 0x0001,
        /// <summary>
        /// Preset Reference Value ACC MSB
        /// </summary>
        PresetRefMsb = 0x0002,
        /// <summary>
        /// No DC Braking (Linked with Reset and Jog)
        /// </summary>
        Not_DcBraking = 0x0004,
        /// <summary>
        /// No Coasting Stop
        /// </summary>
        Not_CoastingStop = 0x0008,
        /// <summary>
        /// No Quick Stop
        /// </summary>
        Not_QuickStop = 0x0010,
        /// <summary>
        /// No Freeze Output Frequency (Disabled when Reset and Jog are active)
        /// </summary>
        Not_FreezeFreq = 0x0020,
        /// <summary>
        /// Start / No Ramp Stop
        /// </summary>
        Start_NotRampStop = 0x0040,
        /// <summary>
        /// Reset Bit 0
        /// </summary>
        Reset = 0x0080,
        /// <summary>
        /// Jog Start/Stop
        /// </summary>
        Jog = 0x0100,
        /// <summary>
        /// Ramp 2 / No Ramp 1
        /// </summary>
        Ramp2_NotRamp1 = 0x0200,
        /// <summary>
        /// Data Valid / No Data Not Valid
        /// </summary>
        DataValid = 0x0400,
        /// <summary>
        /// Relay 01 Activ
        /// </summary>
        Relay01Activ = 0x0800,
        /// <summary>
        /// DOut 46 Activ
        /// </summary>
        DOut46Activ = 0x1000,
        /// <summary>
        /// Select Setup (LSB)
        /// </summary>
        SelectSetupLsb = 0x2000,
        /// <summary>
        /// Select Setup (MSB)
        /// </summary>
        SelectSetupMsb = 0x4000,
        /// <summary>
        /// Reversing
        /// </summary>
        Reversing  = 0x8000,
    }
}
