namespace Common
{
    /// <summary>
    /// Phase of a running test, in the order a test passes them. The progress bar of a test
    /// (UiBridge.TestProgressEventArgs) gives each phase below Finished its own share, so every
    /// phase a test method reports must be below Finished (8). The test methods name the phases
    /// in their own words; those names stand for the same phases.
    /// </summary>
    public enum Progress
    {
        /// <summary>Before the test: waiting for the bench (transitions, empty tank).</summary>
        WaitingForEmptyBenchBeforeFilling = 0,
        WaitingForTransition = WaitingForEmptyBenchBeforeFilling,
        Zero = WaitingForEmptyBenchBeforeFilling,

        /// <summary>The test is prepared: process data measured, the test selected.</summary>
        Preparing = 1,
        Prepare = Preparing,
        Preparations = Preparing,
        TestPreparing = Preparing,
        Initializing = Preparing,
        Initialization = Preparing,
        PreTest = Preparing,
        NewTest = Preparing,
        TestStartingActions = Preparing,
        TestStarting = Preparing,
        StartingTest = Preparing,
        Starting = Preparing,
        Started = Preparing,
        condition = Preparing,
        up = Preparing,

        /// <summary>The pump starts and the flow comes up.</summary>
        PumpStarting = 2,
        pump_start = PumpStarting,
        FlowStarting = PumpStarting,
        FixedStartBegin = PumpStarting,

        /// <summary>The flow is set and stabilised.</summary>
        FlowSetting = 3,
        SETTING_FLOW = FlowSetting,
        InitialAdjustment = FlowSetting,
        adjusting = FlowSetting,
        FlowStabilisation = FlowSetting,
        FlowAdjusted = FlowSetting,
        AfterFlowReached = FlowSetting,
        Flow2Temp = FlowSetting,

        /// <summary>The measurement itself.</summary>
        TestInProgress = 4,
        TestInProgress2 = TestInProgress,
        TestInProgress3 = TestInProgress,
        Running = TestInProgress,
        TestRunning = TestInProgress,
        TEST_RUNNING = TestInProgress,
        Testing = TestInProgress,
        Test = TestInProgress,
        Test_2 = TestInProgress,
        Test_5 = TestInProgress,
        DuringTest = TestInProgress,
        Measuring = TestInProgress,
        isMeasuring = TestInProgress,
        Measurement = TestInProgress,
        MeasurementInProgress = TestInProgress,
        OperationInProgress1 = TestInProgress,
        Activity1 = TestInProgress,
        Activity3 = TestInProgress,
        Busy = TestInProgress,
        RegisterReadersBusy = TestInProgress,
        CameraBusy = TestInProgress,
        GrabImage = TestInProgress,
        vGrabbingImage = TestInProgress,
        LeakTest_1 = TestInProgress,
        LeakTest_2 = TestInProgress,
        LeakTest_3 = TestInProgress,
        Half = TestInProgress,
        FiveSixths = TestInProgress,
        forward = TestInProgress,

        /// <summary>The flow is stopped.</summary>
        FlowStopping = 5,
        flow_Q_stop = FlowStopping,
        Stopping = FlowStopping,

        /// <summary>The meters are read and the results evaluated.</summary>
        TestResults = 6,
        TestResult = TestResults,
        Water2TestResult = TestResults,
        FetchingData = TestResults,
        Data = TestResults,
        Evaluation = TestResults,
        VerifyingResults = TestResults,
        LogTestResults = TestResults,
        vGrabbingImageDone = TestResults,

        /// <summary>The test is over (passed, failed or simulated).</summary>
        TestCompleted = 7,
        Completed = TestCompleted,
        completed = TestCompleted,
        Complete = TestCompleted,
        Done = TestCompleted,
        TestDone = TestCompleted,
        TestFinished = TestCompleted,
        TestFailed = TestCompleted,
        finishedWithResult = TestCompleted,
        Ended = TestCompleted,
        TEST_DONE_FIRST_PASS = TestCompleted,
        TestSimulated = TestCompleted,
        Simulated = TestCompleted,
        FixedStartEnd = TestCompleted,
        MaxValue = TestCompleted,

        /// <summary>The number of phases; not a phase of its own.</summary>
        Finished = 8
    }
}
