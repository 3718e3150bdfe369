using System;

namespace MELSAVIA.Rig
{
    /// <summary>
    /// Event definitions
    /// </summary>
    public enum Event
    {
        /// <summary>
        /// The numeric values come from declaration order, so inserting a member shifts every later
        /// value and the index comments beside them.
        /// </summary>
        None,                       // 0        
        Starting,                   // 1        
        Busy,                       // 2        
        Done,                       // 3        
        MakeSecondPass,             // 4        
        EndSession,                 // 5
        ModelessFormIsOpen,         // 6
        ModelessFormClosed,         // 7
        ValvesBusy,                 // 8
        ValvesSet,                  // 9
        AmbientDone,                // 10        
        ScaleDone,                  // 11        
        ScaleOverload,              // 12        
        ScaleTimeout,               // 13       
        PressureDone,               // 14 
        PressureInDone,             // 15 
        PressureOutDone,            // 16 
        TempDone,                   // 17
        TempInDone,                 // 18
        TempOutDone,                // 19
        TempDivDone,                // 20
        LevelDone,                  // 21
        ConductivityDone,           // 22
        VolumeDone,                 // 23
        FlowMeasurementDone,        // 24
        FlowReached,                // 25
        PositionReached,            // 26               
        RegulValveTimeOut,          // 27
        ReadRegisterDone,           // 28
        ReadReferenceDone,          // 29
        AllPositionsReached,        // 30   // Stopped RV moving all possibile directions
        TurnPumpOnOffDone,          // 31

        /// <summary>
        /// The UiCmd members are commands sent by the UI, as opposed to the completion events
        /// around them.
        /// </summary>
        UiCmdReloadBatch,           // 32
        UiCmdReloadAndFixBatch,     // 33
        UiCmdStartTest,             // 34
        UiCmdStartQ1,               // 35
        UiCmdStartQ2,               // 36
        UiCmdStartQ3,               // 37
        UiCmdStartCycle,            // 38
        UiCmdStop,                  // 39
        UiCmdPurgeBegin,            // 40
        UiCmdPurgeEnd,              // 41
        UiCmdDrainTank1,            // 42
        UiCmdDrainTank2,            // 43
        UiCmdDrainTank3,            // 44
        UiCmdStopDrainingTank1,     // 45
        UiCmdStopDrainingTank2,     // 46
        UiCmdStopDrainingTank3,     // 47
        UiCmdBreak,                 // 48
        UiCmdRestoreSession,        // 49
        UiCmdResetResults,          // 50
        UiCmdAcceptResults,         // 51
        UiCmdShutdown,              // 52
        UiCmdCameraTest,            // 53
        UiCmdSensitivityTest,       // 54
        UiCmdCustom,                // 55
        UiCmdB1,                    // 56
        UiCmdB2,                    // 57
        UiCmdB3,                    // 58
        FlowRegulationStopped,      // 59

        PreviousStopped,            // 60
        Wait,                       // 61
        ProcedureLoaded,            // 62
        StartingTest,               // 63
        TestInProgress,             // 64
        TestPart1InProgress,        // 65
        TestPart2InProgress,        // 66
        TestCompleted,              // 67
        ReadingDivTransition,       // 68
        ReadAllRegistersDone,       // 69
        CommandCompleted,           // 70
        InfoRead,                   // 71  // Ask driver to read info from database
        InfoNotRead,                // 72  // Driver unable to read info from database
        ResultsPrinted,             // 73
        ResultsWritten,             // 74
        ResultsProcessed,           // 75
        ErrorProcessingResults,     // 76
        StatisticsProcessed,        // 77
        TimerExpired,               // 78
        ToSink,                     // 79
        ToTank,                     // 80

        CameraBusy,                 // 81
        GrabPassed,                 // 82
        GrabFailed,                 // 83
        RoiDetectionPassed,         // 84
        RoiDetectionFailed,         // 85
        RoiDetectionPreviousFailed, // 86

        Error,                      // 87
        OpArgumentError,            // 88
        ConfigurationError,         // 89
        RecoverableError,           // 90
        ErrorFlagsStop,             // 91

        Yes,                        // 92
        No,                         // 93

        Next,                       // 94
        OK,                         // 95
        Retry,                      // 96
        Continue,                   // 97
        Abort,                      // 98

        TimerBusy,                  // 99
        SetOutputsDone,             // 100

        ConditionNotMet,            // 101
        ConditionMet,               // 102

        OuterLoopStart,             // 103
        OuterLoopEnd,               // 104

        CheckDone,                  // 105
        CheckNotDone,               // 106
        ErrorConditionsDone,        // 107

        Timeout,                    // 108
        Inconsistency,              // 109
    }

    /// <summary>
    /// For IValveControl
    /// </summary>
    public enum ValveExOperation { Or, And }

    /// <summary>
    /// Validity of values measured
    /// </summary>
    public enum MsrmntState
    {
        /// <summary>
        /// Only Overload and Failed are invalid; Busy through Busy3 still count as valid readings.
        /// </summary>
        Valid, 
        Overload,
        Failed, 
        // Belows are all valid, they just tell us how many measurement given components are still busy with
        Busy,
        Busy1,
        Busy2,
        Busy3
    }

    /// <summary>
    /// Rig UI category
    /// </summary>
    public enum UIFlowControl
    {
        Continue,
        Stop
    }

    /// <summary>
    /// Valve category
    /// </summary>
    public enum ValveCategory
    {
        Feeding,
        Bench,
        Output,
        None,
        /// <summary>
        /// Categories that the bench script import of the components manager gives a valve from
        /// the letters of its name (L, I, Z, else outlet).
        /// </summary>
        PLANNER,
        IN_FLOW,
        INLET,
        OUTLET
    }

    /// <summary>
    /// Rig machines state
    /// </summary>
    public enum MachineState
    {
        Undefined,
        Disabled,           // Halt all devices (machine not set or not active)
        StartingUp,
        FailedToStart,
        Running,
        ShuttingDown,
        Off,                // All devices were stopped
        SimulationMode,     // Offline bench: no devices, no bench loop
        BrandNew = Undefined // Not yet started: the state the program begins in
    }

    /// <summary>
    /// Function directive for ICtrl::StopAll and UIMeasurementConfig::Mode
    /// </summary>
    public enum CfgChangeCmd
    {
        None,                           // No configuration change
        CfgChange,                      // Controls to be refreshed based on configuration change
        ValveOpen,
        ValveClose,
        RVOpenStep,
        RVCloseStep,
        DivToTank,
        DivToSink,
        ReadDivTransition,              // Get record from diverter transition buffer
        GetAdc,
        GetAdc1,
        GetAdc2
    }

    /// <summary>Type of used couple valves</summary>
    public enum CompoundTestType
    {
        /// <summary>Routine test with active measurement flow path</summary>
        Regular,
        /// <summary>Searching for first flow step [Q, (Q+Delta Q)]</summary>
        DetectionRise,
        /// <summary>Searching for last flow step [(Q -Delta Q), Q]</summary>
        DetectionFall
    }

    /// <summary>
    /// Pump Flow Converter protocol
    /// </summary>
    public enum PumpProtocol
    {
        Modbus,
        FC
    }
}
