namespace MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT
{
    /// <summary>
    /// Modbus function codes sent in the request frame; read and write codes are interleaved
    /// numerically, so match by name, never by order.
    /// </summary>
    public enum Function : byte {
        ReadCoilStatus= 0x01,
        ForceSingleCoil= 0x05,
        ForceMultipleCoils = 0x0f,
        ReadHoldingRegisters= 0x03,
        PresetSingleRegister= 0x06,
        /// <summary>
        /// Preset Multiple Registers (0x10) writes several consecutive holding registers in one
        /// frame.
        /// </summary>
        PresetMultipleRegisters = 0x10
    }


    /// <summary>
    /// Status Word
    /// </summary>
    public enum SW : ushort
    {
        /// <summary>
        /// Control Ready
        /// </summary>
        ControlReady = 0x0001,
        /// <summary>
        /// Drive Ready
        /// </summary>
        DriveReady   = 0x0002,
        /// <summary>
        /// Drive Not Stopped by Coasting Stop
        /// </summary>
        CoastingStop = 0x0004,
        /// <summary>
        /// Trip
        /// </summary>
        Trip         = 0x0008,
        /// <summary>
        /// Trip Lock
        /// </summary>
        TripLock     = 0x0040,
        /// <summary>
        /// Warning
        /// </summary>
        Warning      = 0x0080,
        /// <summary>
        /// Speed = Reference
        /// </summary>
        SpeedEqRef   = 0x0100,
        /// <summary>
        /// Remote Control
        /// </summary>
        RemoteCtrl   = 0x0200,
        /// <summary>
        /// Output Frequency limit OK
        /// </summary>
        FreqLimitOK  = 0x0400,
        /// <summary>
        /// Motor Running
        /// </summary>
        MotorRunning = 0x0800,
        /// <summary>
        /// Voltage Warning not within limits
        /// </summary>
        VoltageWarn  = 0x2000,
        /// <summary>
        /// Current Limit
        /// </summary>
        CurrentLimit = 0x4000,
        /// <summary>
        /// Thermal Warning active
        /// </summary>
        ThermalWarn  = 0x8000
    }
}
