using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using Config;
using Config.Entities;
using MELSAVIA;
using MELSAVIA.Rig;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using NHibernate;
using Results;
using Results.Entities;
using Xunit;
using Action = System.Action;

namespace Tests
{
    /// <summary>
    /// A test method runs as MainSeq runs a single test, on a bench whose Uni control board is in
    /// its replay mode (DebugMode.FromFile): each tick it reads one line of
    /// C:\MELSAVIA\Simulate\unicbsim.txt (a literal file name in the working folder under mono),
    /// here general-data frames built as GeneralData.UpdateData parses them. The board idles, then
    /// counts 10000 reference pulses of the Uni flow meter (0.0005 l each, 1000 Hz) over 10 s and
    /// holds them; the idle lines outlast the ticks before the sequence's "Starting the test"
    /// state, where a standing start takes its pulse baseline. The output path names the Dummy
    /// balance (GetPaths asks a scale of every test with transitions; it always reads empty). Here
    /// a fixed start and a standing start: the meter's readings are set on its standing start/stop
    /// register reader, as the operator enters them (no data entry form here); the sequence
    /// computes the reference volume, the flow and the meter's error.
    /// </summary>
    [Collection("Database")]
    public class StartFamiliesTests
    {
        [Fact]
        public void FixedStartTestRunsOnTheReplayedBoardIntoTheBatch()
        {
            MeterTestRslt meterRslt = RunWithReadings("TestMethods.FixedStart.Single", 8, 100.0, 104.98);
            Assert.Equal(1.8, TestResult.Flow, 6);
            Assert.Equal(5.0, meterRslt.VolumeRef, 6);
            Assert.Equal(-0.4, meterRslt.Error, 6);
            Assert.True(meterRslt.Passed);
        }

        [Fact]
        public void StandingStartTestRunsOnTheReplayedBoardIntoTheBatch()
        {
            MeterTestRslt meterRslt = RunWithReadings("TestMethods.StandingStart.Single", 14, 20.0, 25.15);
            Assert.Equal(1.8, TestResult.Flow, 6);
            Assert.Equal(5.0, meterRslt.VolumeRef, 6);
            Assert.Equal(3.0, meterRslt.Error, 6);
            Assert.False(meterRslt.Passed);
        }

        /// <summary>
        /// The standing start mass collection without diverter takes its pulse baseline when it
        /// opens the start valve: the board's counter still holds the 2000 pulses of the flow
        /// regulation, and the test counts 10000 more. The reference master is those 10000.
        /// </summary>
        [Fact]
        public void StandingStartMassCollWODivCountsTheMastersPulsesFromTheTestsStart()
        {
            var replay = Enumerable.Repeat(Frame(2000, 0, 0), 14)
                .Concat(Enumerable.Range(1, 10).Select(s => Frame(2000 + 1000 * s, s, 0x08)))
                .Concat(new[] { Frame(12000, 10, 0x10) });
            Run("TestMethods.StandingStartMassCollWODiv", replay, new[] { "RegisterReaders.StandingStartStop", "Dummy.Balance" }, null);
            Assert.Equal(10000.0, TestResult.PulsesMaster, 6);
            Assert.Equal(5.0, TestResult.VolumeMaster, 6);
        }

        /// <summary>
        /// The bench with the meter's standing start/stop register reader, holding the readings
        /// the operator enters; the board's test counts 10000 pulses.
        /// </summary>
        internal static MeterTestRslt RunWithReadings(string methodClass, int idleTicks, double meterBegin, double meterEnd,
            string scale = "Dummy.Balance", string[] more = null, Action<Bench> join = null)
        {
            IList<MeterTestRslt> meterRslts = Run(methodClass, Replay(idleTicks), new[] { "RegisterReaders.StandingStartStop", scale }.Concat(more ?? new string[0]).ToArray(),
                join,
                ready: () =>
                {
                    var reader = (MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader)ProcessData.sensPath.RegisterReaders[0];
                    reader.BeginWMState = meterBegin;
                    reader.EndWMState = meterEnd;
                });
            Assert.Equal(10000.0, TestResult.PulsesMaster, 6);
            Assert.Equal(meterEnd - meterBegin, meterRslts.Single().VolumeMeter, 6);
            return meterRslts.Single();
        }

        /// <summary>
        /// The board idles for the given ticks, then counts 10000 reference pulses over 10 s (1000
        /// a second, the meter on input 1 a tenth of the given pulses each second) and holds them.
        /// </summary>
        internal static IEnumerable<string> Replay(int idleTicks, int meterPulses = 0, int heldTicks = 1)
        {
            return Enumerable.Repeat(Frame(0, 0, 0), idleTicks)
                .Concat(Enumerable.Range(1, 10).Select(s => Frame(1000 * s, s, 0x08, wmPulses: meterPulses * s / 10)))
                .Concat(Enumerable.Repeat(Frame(10000, 10, 0x10, wmPulses: meterPulses), heldTicks));
        }

        /// <summary>
        /// One general-data frame of the Uni board: header 10 01 2A 20, the state (flow meter 1
        /// selected, frequency measured, test in progress or completed, part 1 of a prolonged test),
        /// the inputs (bit 16: the emergency stop is not pressed), the reference pulses, those of
        /// the mass collection, the pulses of water meters 1 and 2, the test time in 0.2 ms steps,
        /// the reference period counts (5000 and, unless given, 1000 during a test; see UniCB's
        /// reference frequency) and the 16-bit sum of bytes 1..300.
        /// </summary>
        internal static string Frame(int refPulses, double testTimeSec, ulong testState, int massPulses = 0, int wmPulses = 0, int wm2Pulses = 0,
            ushort? periodCounts = null)
        {
            var b = new byte[GeneralData.MessageLen];
            b[0] = 0x10; b[1] = 0x01; b[2] = (byte)((GeneralData.MessageLen - 5) & 0xff); b[3] = GeneralData.MessageCode;
            BitConverter.GetBytes(1UL | 0x80000UL | testState).Take(5).ToArray().CopyTo(b, 5);
            b[22] = 0x01;
            BitConverter.GetBytes(refPulses).Take(3).ToArray().CopyTo(b, 73);
            BitConverter.GetBytes(massPulses).Take(3).ToArray().CopyTo(b, 76);
            BitConverter.GetBytes(wmPulses).Take(3).ToArray().CopyTo(b, 91);
            BitConverter.GetBytes(wm2Pulses).Take(3).ToArray().CopyTo(b, 97);
            BitConverter.GetBytes((uint)Math.Round(testTimeSec / Const.TimeResolution)).CopyTo(b, 251);
            BitConverter.GetBytes((ushort)5000).CopyTo(b, 258);
            BitConverter.GetBytes(periodCounts ?? (ushort)(testState == 0 ? 0 : 1000)).CopyTo(b, 260);
            int sum = b.Skip(1).Take(GeneralData.MessageLen - 3).Sum(x => x);
            b[GeneralData.MessageLen - 2] = (byte)(sum & 0xff);
            b[GeneralData.MessageLen - 1] = (byte)((sum >> 8) & 0xff);
            return string.Join(" ", b.Select(x => x.ToString("X2")));
        }

        /// <summary>The rows of a run's bench, for a run to join its own components.</summary>
        internal class Bench
        {
            public IComponentCfg[] Cfgs;
            public Config.Entities.OutputPath Out;
            public Config.Entities.MetersPath Meters;
            public Test Test;
            public ISession Session;
        }

        internal static TestRslt TestResult => ProcessData.BatchRslts.GetTestRslt(StateMachine.TestInstances[0].Name, 0);

        /// <summary>
        /// Runs the method on the replayed board with the Uni flow meter (1.8 m3/h at 1000 Hz), the
        /// Dummy regulating valve, bench info and density; Cfgs[6] on are the more components: the
        /// meter's register reader, the scale, then those that setUp joins. ready runs before the sequence, waiting on this (the UI) thread while
        /// the sequence runs on its worker thread, as StateMachine.Worker runs it. Runs in a folder
        /// of its own: the replay file and the folders the sequence makes (C:\Melsavia\Graphs\ ...)
        /// are literal names in the working folder under mono. A run that ends otherwise than Done
        /// (result) returns no meter results.
        /// </summary>
        internal static IList<MeterTestRslt> Run(string methodClass, IEnumerable<string> replay, string[] more, Action<Bench> setUp,
            MetersKind kind = MetersKind.Single, Action ready = null, Action waiting = null, Event result = Event.Done)
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-start-families")).FullName;
            try { return RunHere(methodClass, replay, more, setUp, kind, ready, waiting, result); }
            finally { Environment.CurrentDirectory = folder; }
        }

        static IList<MeterTestRslt> RunHere(string methodClass, IEnumerable<string> replay, string[] more, Action<Bench> setUp,
            MetersKind kind, Action ready, Action waiting, Event result)
        {
            File.Delete(@"C:\MELSAVIA\Simulate\unicbsim.txt");
            File.WriteAllLines(@"C:\MELSAVIA\Simulate\unicbsim.txt", replay);

            bool compound = kind == MetersKind.Compound;
            MELSAVIA.Data.SetData(2, compound ? 1 : 0, 1);
            Program.LocalSettings = new LocalSettings();
            string connectionString = TestDatabase.Create("melsavia_test_starts");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            IComponentCfg[] cfgs = new[] { "ControlBoard.Uni", "FlowMeter", "Dummy.RegValve", "DataContainer.BenchInfo", "DataContainer.Density", methodClass }
                .Concat(more).Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
            cfgs[0].DebugLevel = DebugMode.FromFile;
            ((MELSAVIA.Rig.Uni.FlowMeter.FlowMeterCfg)cfgs[1]).NominalFlow = 3.6;
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var procedure = new Procedure("Verification", 1) { MetersKind = kind, ProcedureState = ProcedureState.Pending };
                var bench = new Bench { Cfgs = cfgs, Out = new Config.Entities.OutputPath("Out", 0) { FlowMeter = cfgs[1].Name, RegValve = cfgs[2].Name },
                    Meters = new Config.Entities.MetersPath("Meters", 0), Session = session, Test = new Test("Q2", 0, procedure) { Method = cfgs[5].Name,
                    FeedingPath = "In", BenchPath = "Bench", OutputPath = "Out", MetersPath = "Meters", Qfrom = 1.7, Qto = 1.9, Volume = 5, TestTime = 10,
                    TimePump2StartV = 0, TimeBeforeFlow = 0 } };
                bench.Meters.SetSensor(0, cfgs[6].Name);
                bench.Out.Scale = cfgs[7].Name;
                setUp?.Invoke(bench);
                for (int i = 0; i < cfgs.Length; i++) { cfgs[i].ItemNr = i; session.Save(cfgs[i].CreateDbEntity()); }
                session.Save(new Config.Entities.FeedingPath("In", 0));
                session.Save(new Config.Entities.BenchPath("Bench", 0));
                session.Save(bench.Out);
                session.Save(bench.Meters);
                procedure.Tests.Add(bench.Test);
                session.Save(procedure);
                tx.Commit();
            }

            // As MainWnd does, the sessions stay open: component rows and the test's parameters
            // load lazily.
            ISession components = factory.OpenSession();
            StateMachine.InitializeBoardEtc(components.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List());
            StateMachine.InitializeDevices();
            ISession procedures = factory.OpenSession();
            StateMachine.LoadPathsAndTransitions(procedures);
            Assert.True(StateMachine.LoadProcedure(procedures, "Verification", false));
            StateMachine.LoadProcedureParams(StateMachine.Procedure);
            TestInstance ti = StateMachine.TestInstances[0];
            Assert.True(StateMachine.GetPaths(ti.Test, false, out ProcessData.inPath, out ProcessData.benchPath, out ProcessData.outPath,
                out ProcessData.sensPath, out ProcessData.heatMetersPath, out ProcessData.transitionBefore, out ProcessData.transitionBetween,
                out ProcessData.transitionAfter, out string message), message);
            var testMethod = (ITestMethod)MelsaviaComponents.FindComponent(ti.Test.Method);
            Assert.True(testMethod.CanTest(StateMachine.Procedure.MetersKind));
            StateMachine.LoadTestParams(ti.Test);
            Assert.True(testMethod.CheckDeviceCaps(ti.Test, ProcessData.outPath, out message), message);
            StateMachine.ControlBoardMain.Devices = ProcessData.outPath;
            ProcessData.RegisterReaders = ProcessData.sensPath.RegisterReaders;
            ProcessData.BatchRslts = BatchResults.NewFromProcedure(1, 1, "testbench", "", "", "", "", "", "", 0, "1.0",
                StateMachine.Procedure, new[] { new WaterMeterData { DN = 15, Q3_Qn = 2.5 }, null }.Take(compound ? 1 : 2).ToArray(), new[] { 0, 0 },
                "", "", "", "", Formulas.RealDensity(), Formulas.AtTemperature(), 1.0);
            ready?.Invoke();
            // StateMachine.Worker stamps the cycle's start before MainSeq runs; the ticks go on from
            // the ones a run before this one counted.
            typeof(StateMachine).GetField("startDateTime", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, DateTime.Now.AddSeconds(-StateMachine.Time));

            // A sequence that waits for an event nobody gives never returns: the run is bounded.
            IList<Event> events = null;
            Exception error = null;
            var worker = new Thread(() => { try { events = testMethod.Execute(ti.Test, ti.Repetition, true); } catch (Exception ex) { error = ex; } }) { IsBackground = true };
            worker.Start();
            for (DateTime end = DateTime.Now.AddSeconds(90); worker.IsAlive && DateTime.Now < end; Thread.Sleep(50))
            {
                Application.DoEvents();
                waiting?.Invoke();
            }
            Assert.False(worker.IsAlive, "The sequence still waits after 90 s");
            Assert.Null(error);
            Assert.Equal(new[] { result }, events);
            if (result != Event.Done)
                return null;
            Assert.True(TestResult.TestDone);
            Assert.Equal(methodClass, TestResult.MethodClass);
            IList<MeterTestRslt> meterRslts = ProcessData.BatchRslts.Batch.WaterMeters[0].MeterTestRslts;
            Assert.All(meterRslts, x => Assert.True(x.TestDone));
            return meterRslts;
        }
    }
}
