namespace MELSAVIA.Rig.ControlBoard.Uni
{
    /// <summary>
    /// Regulation valve mode
    /// </summary>
    public enum RegValveMode : byte
    {
        None = 0,
        /// <summary>
        /// Modes take the upper nibble; NegPulseWidth is a separate bit that can be ORed with a
        /// mode.
        /// </summary>
        TargetFrequency = 0x10,         // Set output PWM frequency
        TargetPosition  = 0x20,         // Set current position to move to (steps)
        Stop            = 0x30,         // Place stepper motor existing tray and stop regulation
        PulseWidth      = 0x40,         // Set output PWM pulse width
        NegPulseWidth   = 0x80          // Input parameter: device eternal control board does XOR on output
    };

    /// <summary>
    /// Regulation valve state
    /// </summary>
    public enum RegValveState : byte
    {
        Idle = 0,
        PwOrFreqRegul = 0x02,   // PW, NPW
        DacValueRegul = 0x03    // FQ via DAC
    };

    /// <summary>
    /// Change flags
    /// </summary>
    public enum ValveChgFlag : byte
    {
        DoNotChange = 0,
        Change = 1,
        SendPressureMeterAddresses = 2
    };
    
    /// <summary>
    /// Status processing bits and bytes
    /// </summary>
    public enum StatusP : ulong
    {
        /// <summary>
        /// The low three bits hold the flowmeter number from 0 to 7; mask with FlowmtrNrMask before
        /// reading it.
        /// </summary>
        FlowmtrNrMask           = 0x07,         // ControlBoard::Cmnd::FlowmeterId
        TestInProgress          = 0x08,         // Asserted until test is completed (perhaps including reading registers)
        TestCompleted           = 0x10,         // Asserted until ControlBoard::Result::StatusP::TestInProgress has been deasserted and ControlBoard::Cmnd::FlowmeterId::Flowmtr1Active[FIS] is reset
        ReadingCounters         = 0x20,         // Asserted when driver is reading result for ControlBoard::Result
        WaitingForDiverter      = 0x40,         // Waiting for positive edge on digital input signal from diverter
        TestWithDiverter        = 0x80,         // eg. diverter used - solved in MeasurementEx26 and others
        TestWithRefFlowmtr      = 0x100,        // ControlBoard::Cmnd::FlowmeterId
        DirectionOfDiverter     = 0x200,        // Directing water to Tank/Bench
        SynchroMethod           = 0x800,        // eg. MeasureFlow has finished
        WaterMeterCalib         = 0x1000,
        EmgcyStopActive         = 0x2000,
        GateOn                  = 0x4000,       // Whatever this means probably waiting for signal and should be written in older documentation as mtrStat::Busy
        TimeMeasurementEn       = 0x8000,       // eg. needed in the mtrStat to write to the event clocks
        FrequencyMeasured       = 0x80000,      // Ready
        CoaxRegValveBusy        = 0x200000,     // Regulation valve #0' communication is being secured 
        ADCError                = 0x80000000,   // DAC pressure card communication fault
        /// <summary>
        /// Values above 32 bits need the ulong base type; a uint enum would not hold them.
        /// </summary>
        TimeoutOccured          = 0x100000000,  // Timeout occured
        CydarenAddresses          = 0x200000000,  // "CydarenAddresses" the output values of analog scopes are being collected
        ScopeBufferFull         = 0x400000000,  // OP_SCOPE_BUF_FULL
        // 280 available
        // 800 before fixed bits (25 bits)
        Flowmtr1Active          = 0x1000000000000,
        Flowmtr2Active          = 0x2000000000000,
        Flowmtr3Active          = 0x4000000000000
    };
}
