/*
 * Keeps the rig's runtime state in static fields and drives the bench through its life cycle.
 * InitializeBoardEtc builds the components from configuration entities and sorts them into shared
 * registries in ProcessData, SequenceBase and the valve lists. InitializeDevices then initializes
 * every component and picks up devices, tanks and inherited debug levels. LoadPathsAndTransitions,
 * LoadProcedure and GetPaths read the paths, transitions and procedure through NHibernate sessions
 * and match them by name. Start launches Worker, which runs MainSeq; sequences call
 * WaitRunDevsRunOps once per tick to run the device after and before phases around a wait of about
 * one second.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common;
using Config.Entities;
using Dirichlet.Numerics;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using MELSAVIA.Rig.BuiltIn.ValveEx;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.CombinedWithDetection;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;

namespace MELSAVIA.Rig
{
    /// <summary>
    /// All members are static, so the process holds one machine. InitializeBoardEtc and
    /// InitializeDevices must run before Start, because Worker and the tick methods walk the
    /// devices and components they fill.
    /// </summary>
    public static class StateMachine
    {
        #region Private fields
        private static readonly ILog log = LogManager.GetLogger(typeof(StateMachine));
        /// <summary>
        /// Worker writes through wlog; both loggers are obtained for the StateMachine type, so they
        /// share one logger name.
        /// </summary>
        private static readonly ILog wlog = LogManager.GetLogger(typeof(StateMachine));
        /// <summary>
        /// Stays null until InitializeBoardEtc runs; every later method that iterates it depends on
        /// that call.
        /// </summary>
        private static IList<IComponent> components;
        /// <summary>
        /// Holds the components that implement IDevice, in component order, appended by
        /// InitializeDevices. The stop and after-phase loops walk it in reverse.
        /// </summary>
        private static IList<IDevice> devices;
        /// <summary>
        /// These path lists are filled by LoadPathsAndTransitions, sorted by ItemNr. GetPaths
        /// matches their entries by name, and the first element of the feeding, bench and output
        /// lists supplies the default valve sets.
        /// </summary>
        private static IList<Config.Entities.FeedingPath> feedingPaths;
        private static IList<Config.Entities.BenchPath> benchPaths;
        private static IList<Config.Entities.OutputPath> outputPaths;
        private static IList<Config.Entities.MetersPath> metersPaths;
        /// <summary>
        /// GetPaths searches these sequences by name for a test's before, between and after
        /// transitions.
        /// </summary>
        public static IList<TransitionSequence> TransitionSequences;
        public static IList<TransitionStep> TransitionSteps;
        public static IControlBoard ControlBoardMain;
        /// <summary>
        /// Holds the first TestMethod component with IsRise true; QfallDetection holds the first
        /// one with IsRise false. A later component of the same kind does not replace them.
        /// </summary>
        public static TestMethod QriseDetection;
        public static TestMethod QfallDetection;
        public static IAmbient Ambient;
        public static IOperation BenchWaitingOp;
        public static IOperation BenchErrorOp;
        /// <summary>
        /// Filled by InitializeDevices from the first three IScaleOrTank components in component
        /// order; any further scale is not assigned.
        /// </summary>
        public static IScaleOrTank Tank1;
        public static IScaleOrTank Tank2;
        public static IScaleOrTank Tank3;
        /// <summary>
        /// Each drain valve is taken from its tank's DrainValve and may be null.
        /// </summary>
        public static IValve DrainValve1;
        public static IValve DrainValve2;
        public static IValve DrainValve3;
        /// <summary>
        /// These three lists are replaced by InitializeBoardEtc with lists derived from the loaded
        /// components.
        /// </summary>
        public static IList<IValve> MasterValves = new List<IValve>();
        public static IList<IValve> CoupledValves = new List<IValve>();
        public static IList<Valve> LogicalFnValves = new List<Valve>();
        /// <summary>
        /// Holds the names of test-method components whose class is OuterLoop Start, with
        /// LoopEndNames for OuterLoop End. Both are passed to UpdateTestInstances when a procedure
        /// is loaded.
        /// </summary>
        public static IList<string> LoopStartNames;
        public static IList<string> LoopEndNames;
        /// <summary>
        /// Maps a test-method component's name to its ClassName. Dictionary.Add throws if two test
        /// methods share a name.
        /// </summary>
        public static Dictionary<string, string> TestMethod2Class;
        public const int Period = 1;
        private static DateTime startDateTime;
        /// <summary>
        /// Counts whole seconds from startDateTime to the most recent tick. WaitNextTick advances
        /// it, and the Time setter can overwrite it.
        /// </summary>
        private static int currentTimeSec = 0;
        /// <summary>
        /// Start accepts only StartingUp. Worker sets Running on entry and Off when MainSeq
        /// returns.
        /// </summary>
        public static MachineState MachineState;
        private static Thread workerThread;
        /// <summary>
        /// Holds the states registered through AddState, which keeps out nulls and duplicates.
        /// </summary>
        private static IList<State> states;
        #endregion
        #region Public fields, properties
        /// <summary>
        /// Worker sets this to the same instant as startDateTime.
        /// </summary>
        public static DateTime CycleStartTimeStamp;
        public static Procedure Procedure;
        public static TestInstance[] TestInstances;
        /// <summary>
        /// LoadProcedure sets this only when it finds exactly one matching procedure.
        /// </summary>
        public static bool IsRemoteProcedure;
        /// <summary>
        /// Holds the name of the component whose Initialize is running. If Initialize throws, it
        /// keeps the failing name; after a full pass it reads "---".
        /// </summary>
        public static string CurrentlyInitializedComponentName;

        /// <summary>
        /// Recomputed on every read. It merges the open valves of the first feeding, bench and
        /// output paths, the lowest ItemNr of each; a null or empty list passes null to
        /// Utils.ValvesOpen.
        /// </summary>
        public static IList<IValve> DefaultValvesOpen
        {
            get
            {
                return BuiltIn.ValveBase.Merge(
                    Utils.ValvesOpen(feedingPaths != null && feedingPaths.Count > 0 ? feedingPaths[0] : null),
                    Utils.ValvesOpen(benchPaths != null && benchPaths.Count > 0 ? benchPaths[0] : null),
                    Utils.ValvesOpen(outputPaths != null && outputPaths.Count > 0 ? outputPaths[0] : null));
            }
        }
        /// <summary>
        /// Mirrors DefaultValvesOpen, using the close sets of the same first paths.
        /// </summary>
        public static IList<IValve> DefaultValvesClose
        {
            get
            {
                return BuiltIn.ValveBase.Merge(
                    Utils.ValvesClose(feedingPaths != null && feedingPaths.Count > 0 ? feedingPaths[0] : null),
                    Utils.ValvesClose(benchPaths != null && benchPaths.Count > 0 ? benchPaths[0] : null),
                    Utils.ValvesClose(outputPaths != null && outputPaths.Count > 0 ? outputPaths[0] : null));
            }
        }
        public static IList<IComponent> Components { get { return components; } }
        public static IList<IDevice> Devices { get { return devices; } }
        public static DateTime StartDateTime { get { return startDateTime; } }
        /// <summary>
        /// A value written here is raised again by WaitNextTick whenever the wall clock has moved
        /// further, because that method takes the larger of the two.
        /// </summary>
        public static int Time
        {
            get { return currentTimeSec; }
            set { currentTimeSec = value; }
        }
        #endregion

        #region Static c-tor
        /// <summary>
        /// Runs before the first access to any member and creates the empty registries that
        /// InitializeBoardEtc and InitializeDevices append to. Only ProcessData's drawing lists are
        /// cleared later, so these lists last for the life of the process.
        /// </summary>
        static StateMachine()
        {
            devices = new List<IDevice>();
            states = new List<State>();
            TestMethod2Class = new Dictionary<string, string>();
            ProcessData.IperlHeads = new List<IperlHead>();

            //Data init
            SequenceBase.FlowMeters = new List<IFlowMeter>();
            SequenceBase.RegVPositions = new List<RegValvePosition>();
            SequenceBase.PumpsWithFM = new List<IPumpFM>();
            SequenceBase.WaterMeters = new List<IWaterMeter>();
            SequenceBase.Cameras = new List<ICamera>();
            LoopStartNames = new List<string>(); LoopEndNames = new List<string>();
            ProcessData.IperlHeads = new List<IperlHead>();
        }
        #endregion

        public static void AddState(State state)
        {
            // Contains compares with Equals, so a state already present is not added a second
            // time.
            if (state != null && !states.Contains(state)) { states.Add(state); }
        }
        public static void RemoveState(State state)
        {
            // The current state cannot be removed, so the running state is never dropped from the
            // list.
            if (state != null && state != State.CurrentState && states.Contains(state)) { states.Remove(state); }
        }
        /// <summary>
        /// Scans the states in order and returns the first one whose Label equals the argument
        /// under an ordinal, case-sensitive comparison. It returns null for a null label or when
        /// nothing matches.
        /// </summary>
        private static State GetStateFromLabel(string label)
        {
            if (label == null) { return null; }
            foreach (State state in states)
            {
                if (state.Label != null && state.Label.Equals(label)) { return state; }
            }
            return null;
        }

        /// <summary>
        /// Geneartes component instances from comonent entities with specified classname and tasks.
        /// Creates list of devices.
        /// Starts change handlers (for control devices)
        /// </summary>
        /// <param name="cmpntEntities"></param>
        public static void InitializeBoardEtc(IList<Config.Entities.Component> cmpntEntities)
        {
            // The component instances created here feed every registry filled in the loop below.
            components = MelsaviaComponents.LoadComponentsFromDB(cmpntEntities);
            MasterValves = BuiltIn.ValveBase.GetMasterValves(components);
            CoupledValves = BuiltIn.ValveBase.CoupledValves(components);
            LogicalFnValves = BuiltIn.ValveBase.LogicalFnValves(components);
            // These lists are cleared so that a repeated initialization does not list a component
            // twice.
            ProcessData.ComponentsWithMeasuredVal.Clear();
            ProcessData.ComponentsWithSetpoint.Clear();
            ProcessData.ComponentsWithCustomBmp.Clear();

            // Collects the Mask bits of every inverted valve. For example, inverted valves with
            // masks 0x1 and 0x4 give 0x5.
            UInt128 invertedValvesMask = 0;

            foreach (IComponent component in components)
            {
                // For the control board, bench info, error flags, statistics and ambient, a later
                // matching component overwrites an earlier one. The Oracle and tracing databases
                // keep the first one found.
                if (component is IControlBoard) { ControlBoardMain = component as IControlBoard; }
                if (component is IBenchInfo) { ProcessData.BenchInfo = component as IBenchInfo; }
                if (component is IErrorFlags) { ProcessData.ErrorFlagsComp = component as IErrorFlags; }
                if (component is IStatisticsMonitoring) { ProcessData.StatisticsMonitoringComp = component as IStatisticsMonitoring; }
                if (component is TestMethod)
                {
                    if ((component as TestMethod).IsRise) { if (QriseDetection == null) { QriseDetection = component as TestMethod; } }
                    else { if (QfallDetection == null) { QfallDetection = component as TestMethod; } }
                }
                if (component is SchematicDrawing.IDrawingItCmpntWithMeasuredVal) { ProcessData.ComponentsWithMeasuredVal.Add(component as SchematicDrawing.IDrawingItCmpntWithMeasuredVal); }
                if (component is SchematicDrawing.IDrawingItCmpntWithSetpoint) { ProcessData.ComponentsWithSetpoint.Add(component as SchematicDrawing.IDrawingItCmpntWithSetpoint); }
                if (component is SchematicDrawing.IDrawingItCmpntWithCustomBmp) { ProcessData.ComponentsWithCustomBmp.Add(component as SchematicDrawing.IDrawingItCmpntWithCustomBmp); }
                if (component is Output.DB.AlrenoOracle.Database && ProcessData.OracleDB == null) { ProcessData.OracleDB = component as Output.DB.AlrenoOracle.Database; }
                if (component is Output.DB.ProductionTracing.Tracing && ProcessData.TracingDB == null) { ProcessData.TracingDB = component as Output.DB.ProductionTracing.Tracing; }
                // A duplicate component name among test methods makes Add throw and stops the
                // loop.
                if (component is ITestMethod) { TestMethod2Class.Add(component.Name, component.ClassName); }
                if (component is IperlHead) { ProcessData.IperlHeads.Add(component as IperlHead); }
                if (component is IFlowMeter) { SequenceBase.FlowMeters.Add(component as IFlowMeter); }
                // Tandem regulating valves and tandem pumps are left out of the SequenceBase
                // lists.
                if (component is IRegValve && !(component is MELSAVIA.Rig.Uni.RegValveTandem.RegValveTandem)) { SequenceBase.RegVPositions.Add(new RegValvePosition(component as IRegValve)); }
                if (component is IPumpFM && !(component is MELSAVIA.Rig.BuiltIn.PumpTandem.Pump)) { SequenceBase.PumpsWithFM.Add(component as IPumpFM); }
                if (component is IWaterMeter) { SequenceBase.WaterMeters.Add(component as IWaterMeter); }
                if (component is ICamera) { SequenceBase.Cameras.Add(component as ICamera); }
                if (component is IAmbient) { Ambient = component as IAmbient; }
                // Lowercasing the name makes the "tower" match case-insensitive.
                if (component is IParallelOutput && component.Name.ToLower().Contains("tower"))
                {
                    BenchWaitingOp = (component as IParallelOutput).ShowBenchWaitingOp();
                    BenchErrorOp = (component as IParallelOutput).ShowBenchErrorOp();
                }
                if (component is ITestMethod && component.ClassName == "TestMethods.OuterLoop.Start") { LoopStartNames.Add(component.Name); }
                if (component is ITestMethod && component.ClassName == "TestMethods.OuterLoop.End") { LoopEndNames.Add(component.Name); }
                // The as cast yields null for anything that is not a built-in valve, so only real
                // valves reach the mask.
                BuiltIn.Valve.Valve valve = component as BuiltIn.Valve.Valve;
                if (valve != null && valve.Inverted) { invertedValvesMask |= valve.Mask; }
                // Each handler is started inside the loop, before later components have been
                // classified.
                component.StartChangeHandler();
            }
            // This check runs after the loop, so the change handlers have already started when the
            // exception is thrown.
            if (ControlBoardMain == null) { throw new Exception("Control board component is missing"); }
            // The accumulated mask goes to the board once, after every valve has been seen.
            ControlBoardMain.SpecifyInvertedValves(invertedValvesMask);
        }
        /// <summary>
        /// InitializeBoardEtc() and InitializeDevices() must both be called! InitializeDevices() is then main thread
        /// </summary>
        public static string InitializeDevices()
        {
            //find out , which devices want maximum debug messages
            bool needsAdditionalTrace = false;
            // Builds a comma-separated list of the components set to D4WorkerThreads. Components A
            // and B give "A, B"; when no component has that level, the method returns null.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (IComponent cmpnt in components)
            {
                if (cmpnt.DebugLevel == DebugMode.D4WorkerThreads)
                {
                    sb.AppendFormat("{0}{1}", needsAdditionalTrace ? ", " : "", cmpnt.Name);
                    needsAdditionalTrace = true;
                }
                // Devices are appended in component order, which fixes the forward and reverse
                // order used by the tick and stop methods.
                if (cmpnt is IDevice) { devices.Add(cmpnt as IDevice); UiBridge.Bridge.OnActivity(null, cmpnt.Name); }
                // The name is set before Initialize, so a failure during initialization can be
                // reported with the component that was running.
                CurrentlyInitializedComponentName = cmpnt.Name;
                cmpnt.Initialize();
            }
            CurrentlyInitializedComponentName = "---";
            // This second pass runs only after every component has initialized.
            foreach (IComponent cmpnt in components)
            {
                if (cmpnt.Cfg is IChildComponentCfg && !string.IsNullOrEmpty(cmpnt.Cfg.ParentName))
                {
                    // A child component set to Lvl1Low or Default takes its parent's debug level,
                    // using the first component whose name equals ParentName. If no parent
                    // matches, the level stays unchanged.
                    if (cmpnt.Cfg.DebugLevel == DebugMode.Lvl1Low || cmpnt.Cfg.DebugLevel == DebugMode.Default)
                    {
                        foreach (IComponent parent in components)
                        {
                            if (parent.Cfg.Name.Equals(cmpnt.Cfg.ParentName))
                            {
                                cmpnt.Cfg.DebugLevel = parent.Cfg.DebugLevel;
                                break;
                            }
                        }
                    }
                }
                // Scales go to Tank1, then Tank2, then Tank3, in component order, and a tank slot
                // that is already filled is not reassigned.
                if (cmpnt is IScaleOrTank)
                {
                    IScaleOrTank scl = cmpnt as IScaleOrTank;
                    if (Tank1 == null) { Tank1 = scl; DrainValve1 = scl.DrainValve; log.WarnFormat("InitializeBoardEtc() ... Scale1={0} Draining valve1={1}", scl.Name, (DrainValve1 != null) ? DrainValve1.Name : "---"); }
                    else if (Tank2 == null) { Tank2 = scl; DrainValve2 = scl.DrainValve; log.WarnFormat("InitializeBoardEtc() ... Scale2={0} Draining valve2={1}", scl.Name, (DrainValve2 != null) ? DrainValve2.Name : "---"); }
                    else if (Tank3 == null) { Tank3 = scl; DrainValve3 = scl.DrainValve; log.WarnFormat("InitializeBoardEtc() ... Scale3={0} Draining valve3={1}", scl.Name, (DrainValve3 != null) ? DrainValve3.Name : "---"); }
                }
            }
            return needsAdditionalTrace ? sb.ToString() : null;
        }
        /// <summary>
        /// Stops all devices
        /// </summary>
        public static void StopDevices()
        {
            // Devices stop in reverse registration order, so the last one initialized stops first.
            for (int i = devices.Count - 1; i >= 0; i--)
            {
                IDevice dev = devices[i];
                UiBridge.Bridge.OnActivity(null, String.Format("1. {0}", dev.Name));
                dev.StopDevice();
            }
        }
        /// <summary>
        /// A second stop pass in the same reverse order; the "2." prefix tells it apart from the
        /// first pass in the activity display.
        /// </summary>
        public static void StopDevices2()
        {
            for (int i = devices.Count - 1; i >= 0; i--)
            {
                IDevice dev = devices[i];
                UiBridge.Bridge.OnActivity(null, String.Format("2. {0}", dev.Name));
                dev.StopDevice2();
            }
        }
        /// <summary>
        /// Only opening and querying the shared database sit inside the try, so a failure there
        /// becomes a message, while a failure in the local queries propagates. The categories are
        /// checked in a fixed order, and the first one that fails returns its prefixed reason.
        /// </summary>
        public static bool IsRemoteDBCompatible(out string message)
        {
            IList<Config.Entities.FeedingPath> remoteFeedingPaths = null;
            IList<Config.Entities.BenchPath> remoteBenchPaths = null;
            IList<Config.Entities.OutputPath> remoteOutputPaths = null;
            IList<Config.Entities.MetersPath> remoteMetersPaths = null;
            IList<TransitionSequence> remoteTransitionSequences = null;
            try
            {
                ISession remote = DB.CreateSession(DBKind.Shared); //shared
                remoteFeedingPaths = remote.QueryOver<Config.Entities.FeedingPath>().List();
                remoteBenchPaths = remote.QueryOver<Config.Entities.BenchPath>().List();
                remoteOutputPaths = remote.QueryOver<Config.Entities.OutputPath>().List();
                remoteMetersPaths = remote.QueryOver<Config.Entities.MetersPath>().List();
                remoteTransitionSequences = remote.QueryOver<TransitionSequence>().List();
            }
            catch (Exception) { message = "Cannot open shared database"; return false; }
            ISession local = DB.CreateSession(); //default
            IList<Config.Entities.FeedingPath> localFeedingPaths = local.QueryOver<Config.Entities.FeedingPath>().List();
            IList<Config.Entities.BenchPath> localBenchPaths = local.QueryOver<Config.Entities.BenchPath>().List();
            IList<Config.Entities.OutputPath> localOutputPaths = local.QueryOver<Config.Entities.OutputPath>().List();
            IList<Config.Entities.MetersPath> localMetersPaths = local.QueryOver<Config.Entities.MetersPath>().List();
            IList<TransitionSequence> localTransitionSequences = local.QueryOver<TransitionSequence>().List();
            string reason;
            if (!IsCompatible(localFeedingPaths, remoteFeedingPaths, out reason)) { message = "Feeding: " + reason; return false; }
            if (!IsCompatible(localBenchPaths, remoteBenchPaths, out reason)) { message = "Bench: " + reason; return false; }
            if (!IsCompatible(localOutputPaths, remoteOutputPaths, out reason)) { message = "Output: " + reason; return false; }
            if (!IsCompatible(localMetersPaths, remoteMetersPaths, out reason)) { message = "Sensors: " + reason; return false; }
            if (!IsCompatible(localTransitionSequences, remoteTransitionSequences, out reason)) { message = "Transitions: " + reason; return false; }
            message = String.Empty;
            return true;
        }
        /// <summary>
        /// Requires every remote name to exist locally; extra local items are allowed. With local
        /// A, B, C and remote A, C the result is true, while remote A, D gives "Remote item D does
        /// not exist on a local list". An empty list on either side fails, and only the first
        /// element is checked for IHasName.
        /// </summary>
        private static bool IsCompatible<T>(IList<T> localList, IList<T> remoteList, out string message)
        {
            message = "Local list is empty";
            if (localList == null || localList.Count == 0 || !(localList[0] is IHasName)) { return false; }
            message = "Remote list is empty";
            if (remoteList == null || remoteList.Count == 0 || !(remoteList[0] is IHasName)) { return false; }
            foreach (T rItem in remoteList)
            {
                bool found = false;
                foreach (T lItem in localList)
                {
                    if ((rItem as IHasName).Name == (lItem as IHasName).Name) { found = true; break; }
                }
                if (!found) { message = String.Format("Remote item {0} does not exist on a local list", (rItem as IHasName).Name); return false; }
            }
            message = String.Empty; return true;
        }
        #region Public static methods
        /// <summary>
        /// Starts state machine ... actually a worker thread
        /// (affected properties: MachineState, workerThread)
        /// </summary>
        public static void Start()
        {
            // From any state other than StartingUp, the machine is marked FailedToStart and no
            // thread is created.
            if (MachineState != Rig.MachineState.StartingUp)
            {
                MachineState = Rig.MachineState.FailedToStart;
                return;
            }

            workerThread = new Thread(Worker);
            // The caller's culture is copied so the worker thread formats and parses text the same
            // way as the caller.
            workerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            workerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            workerThread.Start();
        }
        public static void LoadPathsAndTransitions(ISession session)
        {
            // Sorting by ItemNr makes index 0 the lowest-numbered path, and the default valve
            // properties use that path.
            feedingPaths = session.QueryOver<Config.Entities.FeedingPath>().OrderBy(x => x.ItemNr).Asc.List();
            benchPaths = session.QueryOver<Config.Entities.BenchPath>().OrderBy(x => x.ItemNr).Asc.List();
            outputPaths = session.QueryOver<Config.Entities.OutputPath>().OrderBy(x => x.ItemNr).Asc.List();
            metersPaths = session.QueryOver<Config.Entities.MetersPath>().OrderBy(x => x.ItemNr).Asc.List();
            TransitionSequences = session.QueryOver<TransitionSequence>().OrderBy(x => x.ItemNr).Asc.List();
            TransitionSteps = session.QueryOver<TransitionStep>().OrderBy(x => x.ItemNr).Asc.List();
        }
        /// <summary>
        /// These parameters must later be accessed via component.Cfg.CfgXXX properties
        /// </summary>
        /// <param name="session"></param>
        public static bool LoadProcedure(ISession session, string procedureName, bool isRemote, IList<string> autoTests = null)
        {
            // Procedure is cleared first, so when this method returns false, Procedure is null.
            Procedure = null;
            // Exactly one pending procedure with this name must exist; zero matches or several
            // matches both return false.
            IList<Procedure> procedures = session.QueryOver<Procedure>().Where(x => x.ProcedureState == ProcedureState.Pending).And(x => x.Name == procedureName).List();
            if (procedures.Count == 1)
            {
                IsRemoteProcedure = isRemote;
                Procedure = procedures[0];
                // The loop names come from InitializeBoardEtc, so that method must run before a
                // procedure is loaded.
                TestInstances = procedures[0].UpdateTestInstances(LoopStartNames, LoopEndNames, autoTests);
                return true;
            }
            return false;
        }
        public static void LoadProcedureParams(Procedure procedure)
        {
            // Each component's Cfg reads its own procedure-level parameters; LoadTestParams does
            // the same at test level.
            foreach (IComponent cmpnt in components) { cmpnt.Cfg.LoadProcedureParamsFromDB(procedure); }
        }
        public static void LoadTestParams(Test test)
        {
            foreach (IComponent cmpnt in components) { cmpnt.Cfg.LoadTestParamsFromDB(test); }
        }
        public static bool GetPaths(Test test, bool heatMetersPathRequired, out FeedingPath pfeed, out BenchPath pben, out OutputPath pout, out MetersPath pmtrs, out HeatMetersPath phmtrs, out TransitionSequence transitionBefore, out TransitionSequence transitionBetween, out TransitionSequence transitionAfter, out string errorMsg)
        {
            var method = MelsaviaComponents.FindComponent(test.Method) as ITestMethod;
            // An unknown method counts as not hydraulic, so only the meters path is then required.
            bool isHydroTest = method != null ? method.DoTransitions() : false;
            pfeed = null; pben = null; pout = null; phmtrs = null;
            transitionBefore = null; transitionBetween = null; transitionAfter = null;
            // Each loop takes the first path whose name matches the test's name and builds a
            // runtime path over the loaded components.
            foreach (Config.Entities.FeedingPath path in feedingPaths) { if (test.FeedingPath == path.Name) { pfeed = new FeedingPath(path, components); break; } }
            foreach (Config.Entities.BenchPath path in benchPaths) { if (test.BenchPath == path.Name) { pben = new BenchPath(path, components); break; } }
            foreach (Config.Entities.OutputPath path in outputPaths) { if (test.OutputPath == path.Name) { pout = new OutputPath(path, components); break; } }
            pmtrs = GetMetersPath(test);
            // The error message names the first missing part in this order: feeding, bench,
            // output, sensors.
            if (isHydroTest && pfeed == null) { errorMsg = String.Format(MELSAVIA.Resources.Strings.Test_0_config_error_1_is_missing, test.Name, MELSAVIA.Resources.Strings.Feeding_chdr); }
            else if (isHydroTest && pben == null) { errorMsg = String.Format(MELSAVIA.Resources.Strings.Test_0_config_error_1_is_missing, test.Name, MELSAVIA.Resources.Strings.Bench_chdr); }
            else if (isHydroTest && pout == null) { errorMsg = String.Format(MELSAVIA.Resources.Strings.Test_0_config_error_1_is_missing, test.Name, MELSAVIA.Resources.Strings.Output_chdr); }
            else if (pmtrs == null) { errorMsg = String.Format(MELSAVIA.Resources.Strings.Test_0_config_error_1_is_missing, test.Name, MELSAVIA.Resources.Strings.Sensors_chdr); }
            else { errorMsg = String.Empty; }
            if ((isHydroTest && (pfeed == null || pben == null || pout == null)) || pmtrs == null) { log.ErrorFormat("GetPaths({0},...) returns false, wrong configuration", test.Name); return false; }
            if (heatMetersPathRequired && phmtrs == null) { log.ErrorFormat("GetPaths({0},...) returns false, missing heat meters sensors", test.Name); errorMsg = "Cannot load heat meters sensors"; return false; }

            // For each of the three transitions, the last sequence with a matching name wins. A
            // name that matches nothing leaves that transition null without an error.
            foreach (TransitionSequence trans in TransitionSequences)
            {
                if (trans.Name == test.TransBefore) transitionBefore = trans;
                if (trans.Name == test.TransBetween) transitionBetween = trans;
                if (trans.Name == test.TransAfter) transitionAfter = trans;
            }
            // A hydraulic test needs a scale on its output path; pout is known to be non-null here
            // because of the earlier check.
            if (isHydroTest && pout.Scale == null) { log.ErrorFormat("GetPaths({0},...) returns false, missing scales in output path {1}", test.Name, test.OutputPath); errorMsg = String.Format("No balance specified in path {0}", test.OutputPath); return false; }
            // The density must lie between 500.0 and 2000.0 inclusive, or the test is rejected.
            if (Formulas.RealDensity() < 500.0 || Formulas.RealDensity() > 2000.0) { log.ErrorFormat("GetPaths({0},...) returns false, density was not specified", test.Name); errorMsg = String.Format("Density was not specified"); return false; }
            log.WarnFormat("GetPaths({0},...) returns true, paths loaded OK, isHydroTest={1}", test.Name, isHydroTest);
            errorMsg = String.Empty;
            return true;
        }
        /// <summary>
        /// Returns null when no meters path matches the test's name.
        /// </summary>
        public static MetersPath GetMetersPath(Test test)
        {
            MetersPath pmtrs = null;
            foreach (Config.Entities.MetersPath path in metersPaths) { if (test.MetersPath == path.Name) { pmtrs = new MetersPath(path, components); break; } }
            if (pmtrs == null) { return pmtrs; }
            // Only the first min(Data.WMsCount, RegisterReaders.Length) slots are checked. With
            // WMsCount 4 and a length of 6, slots 3 down to 0 lose readers whose level is Unused,
            // and slots 4 and 5 keep theirs.
            for (int i = Math.Min(Data.WMsCount, pmtrs.RegisterReaders.Length) - 1; i >= 0; i--)
            {
                if (pmtrs.RegisterReaders[i] != null && pmtrs.RegisterReaders[i].Cfg.DebugLevel == DebugMode.Unused) { pmtrs.RegisterReaders[i] = null; }
            }
            return pmtrs;
        }
        #endregion
        #region Private static methods
        /// <summary>
        /// Main worker thread
        /// </summary>
        static void Worker()
        {
            // Runs on the worker thread; startDateTime becomes the zero point for every tick in
            // WaitNextTick.
            MachineState = Rig.MachineState.Running;
            startDateTime = DateTime.Now;
            CycleStartTimeStamp = startDateTime;
            wlog.InfoFormat("   currentTime = {0}s   startDateTime = {1}", currentTimeSec.ToString(), startDateTime.ToString());

            foreach (IDevice device in devices)
            {
                // One before-phase pass in forward order sets up valves and pumps before the
                // sequence starts.
                device.RunDeviceBefore(); //sets valves and pumps
            }
            SequenceBase.ReferenceFlowmetersCount = SequenceBase.FlowMeters.Count;
            // The array has one slot per flow meter, indexed by Idx1 - 1, so an Idx1 of 0 or above
            // the count is skipped and its slot stays 0. For example, NominalFlow 3600 with Idx1 2
            // stores 0.5 in slot 1.
            SequenceBase.CalibratedLtrPerRefPulse = new double[SequenceBase.ReferenceFlowmetersCount];
            foreach (IFlowMeter fm in SequenceBase.FlowMeters)
            {
                int ffmidx = fm.Idx1;
                if (0 < ffmidx && ffmidx <= SequenceBase.ReferenceFlowmetersCount)
                {
                    SequenceBase.CalibratedLtrPerRefPulse[ffmidx - 1] = fm.NominalFlow / 7200;
                }
            }
            // MainSeq runs on this thread until it returns; only then is the state set to Off and
            // the shutdown signal sent to the UI.
            new MainSeq().Execute();
            MachineState = Rig.MachineState.Off;
            UiBridge.Bridge.Bench2UI(UiBridge.ButtonsEtc.Shutdown); //notify form
        }
        /// <summary>
        /// Runs one tick: the after phase in reverse device order, a wait for the next tick, then
        /// the before phase in forward order and the operations of the current states, whose events
        /// are returned. With lastTime, operations are stopped after the wait and null is returned
        /// without a before phase.
        /// </summary>
        public static IList<Event> WaitRunDevsRunOps(bool lastTime = false)
        {
            for (int i = devices.Count - 1; i >= 0; i--)
            {
                devices[i].RunDeviceAfter();
            }
            WaitNextTick();
            if (lastTime) { State.StopOperations(); return null; }
            foreach (IDevice device in devices)
            {
                device.RunDeviceBefore();
            }
            return State.RunOperations();
        }
        public static void WaitNextTick()
        {
            // Rounds the elapsed time less 0.2 s to whole seconds, then moves one second past the
            // later of that value and the counter. With the counter at 3 and 5.1 s elapsed, 4.9
            // rounds to 5 and the target becomes 6 s; with 5.75 s elapsed, 5.55 rounds to 6 and
            // the target becomes 7 s.
            int diff1 = Convert.ToInt32(Math.Round((DateTime.Now - startDateTime).TotalSeconds - 0.2));
            currentTimeSec = Math.Max(currentTimeSec, diff1) + 1;
            // Polling every 100 ms means the wait can end up to about 100 ms after the target
            // instant.
            DateTime dt = startDateTime.Add(TimeSpan.FromSeconds(currentTimeSec));
            while (DateTime.Now < dt) { Thread.Sleep(100); };
        }
        #endregion
    }
}
