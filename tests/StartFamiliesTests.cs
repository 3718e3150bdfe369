using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

namespace Tests
{
    /// <summary>
    /// A fixed start and a standing start test run as MainSeq runs a single test, on a bench whose
    /// Uni control board is in its replay mode (DebugMode.FromFile): each tick it reads one line
    /// of C:\MELSAVIA\Simulate\unicbsim.txt (a literal file name in the working folder under
    /// mono), here general-data frames built as GeneralData.UpdateData parses them. The board
    /// idles, then counts 10000 reference pulses of the Uni flow meter (0.0005 l each, 1000 Hz)
    /// over 10 s and holds them; the idle lines outlast the ticks before the sequence's "Starting
    /// the test" state, where the standing start takes its pulse baseline. The output path also
    /// names the Dummy balance, which GetPaths asks of every test with transitions. The meter's
    /// readings are set on its standing start/stop register reader, as the operator enters them
    /// (no data entry form here). The sequence computes the reference volume, the flow and the
    /// meter's error.
    /// </summary>
    [Collection("Database")]
    public class StartFamiliesTests
    {
        [Fact]
        public void FixedStartTestRunsOnTheReplayedBoardIntoTheBatch()
        {
            MeterTestRslt meterRslt = Run("TestMethods.FixedStart.Single", "FixedStart", 8, 100.0, 104.98);
            Assert.Equal(-0.4, meterRslt.Error, 6);
            Assert.True(meterRslt.Passed);
        }

        [Fact]
        public void StandingStartTestRunsOnTheReplayedBoardIntoTheBatch()
        {
            MeterTestRslt meterRslt = Run("TestMethods.StandingStart.Single", "StandingStart", 14, 20.0, 25.15);
            Assert.Equal(3.0, meterRslt.Error, 6);
            Assert.False(meterRslt.Passed);
        }

        /// <summary>
        /// One general-data frame of the Uni board: header 10 01 2A 20, the state (flow meter 1
        /// selected, frequency measured, test in progress or completed), the inputs (bit 16: the
        /// emergency stop is not pressed), the reference pulses, the test time in 0.2 ms steps,
        /// the reference period counts (5000 * ref / sum = frequency) and the 16-bit sum of bytes
        /// 1..300.
        /// </summary>
        internal static string Frame(int refPulses, double testTimeSec, ulong testState, int freqRefCount)
        {
            var b = new byte[GeneralData.MessageLen];
            b[0] = 0x10; b[1] = 0x01; b[2] = (byte)((GeneralData.MessageLen - 5) & 0xff); b[3] = GeneralData.MessageCode;
            BitConverter.GetBytes(1UL | 0x80000UL | testState).Take(5).ToArray().CopyTo(b, 5);
            b[22] = 0x01;
            BitConverter.GetBytes(refPulses).Take(3).ToArray().CopyTo(b, 73);
            BitConverter.GetBytes((uint)Math.Round(testTimeSec / Const.TimeResolution)).CopyTo(b, 251);
            BitConverter.GetBytes((ushort)5000).CopyTo(b, 258);
            BitConverter.GetBytes((ushort)freqRefCount).CopyTo(b, 260);
            int sum = b.Skip(1).Take(GeneralData.MessageLen - 3).Sum(x => x);
            b[GeneralData.MessageLen - 2] = (byte)(sum & 0xff);
            b[GeneralData.MessageLen - 1] = (byte)((sum >> 8) & 0xff);
            return string.Join(" ", b.Select(x => x.ToString("X2")));
        }

        /// <summary>
        /// Runs in a folder of its own: the replay file and the folders the sequence makes
        /// (C:\Melsavia\Graphs\ ...) are literal names in the working folder under mono.
        /// </summary>
        static MeterTestRslt Run(string methodClass, string method, int idleTicks, double meterBegin, double meterEnd)
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-start-families")).FullName;
            try { return RunHere(methodClass, method, idleTicks, meterBegin, meterEnd); }
            finally { Environment.CurrentDirectory = folder; }
        }

        static MeterTestRslt RunHere(string methodClass, string method, int idleTicks, double meterBegin, double meterEnd)
        {
            var replay = Enumerable.Repeat(Frame(0, 0, 0, 0), idleTicks)
                .Concat(Enumerable.Range(1, 10).Select(s => Frame(1000 * s, s, 0x08, 1000)))
                .Concat(new[] { Frame(10000, 10, 0x10, 1000) });
            File.Delete(@"C:\MELSAVIA\Simulate\unicbsim.txt");
            File.WriteAllLines(@"C:\MELSAVIA\Simulate\unicbsim.txt", replay);

            MELSAVIA.Data.SetData(2, 0, 1);
            Program.LocalSettings = new LocalSettings();
            string connectionString = TestDatabase.Create("melsavia_test_starts");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            IComponentCfg[] cfgs = new[] { "ControlBoard.Uni", "RegisterReaders.StandingStartStop", "FlowMeter", "Dummy.RegValve",
                "Dummy.Balance", "DataContainer.BenchInfo", "DataContainer.Density", methodClass }
                .Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
            cfgs[0].DebugLevel = DebugMode.FromFile;
            ((MELSAVIA.Rig.Uni.FlowMeter.FlowMeterCfg)cfgs[2]).NominalFlow = 3.6;
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                for (int i = 0; i < cfgs.Length; i++) { cfgs[i].ItemNr = i; session.Save(cfgs[i].CreateDbEntity()); }
                session.Save(new Config.Entities.FeedingPath("In", 0));
                session.Save(new Config.Entities.BenchPath("Bench", 0));
                session.Save(new Config.Entities.OutputPath("Out", 0) { FlowMeter = cfgs[2].Name, RegValve = cfgs[3].Name, Scale = cfgs[4].Name });
                var meters = new Config.Entities.MetersPath("Meters", 0);
                meters.SetSensor(0, cfgs[1].Name);
                session.Save(meters);
                var procedure = new Procedure("Verification", 1) { MetersKind = MetersKind.Single, ProcedureState = ProcedureState.Pending };
                procedure.Tests.Add(new Test("Q2", 0, procedure) { Method = method, FeedingPath = "In", BenchPath = "Bench",
                    OutputPath = "Out", MetersPath = "Meters", Qfrom = 1.7, Qto = 1.9, Volume = 5, TestTime = 10, TimePump2StartV = 0, TimeBeforeFlow = 0 });
                session.Save(procedure);
                tx.Commit();
            }

            ISession components = factory.OpenSession();
            StateMachine.InitializeBoardEtc(components.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List());
            StateMachine.InitializeDevices();
            using (ISession session = factory.OpenSession())
            {
                StateMachine.LoadPathsAndTransitions(session);
                Assert.True(StateMachine.LoadProcedure(session, "Verification", false));
                StateMachine.LoadProcedureParams(StateMachine.Procedure);
            }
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
            var reader = (MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader)ProcessData.sensPath.RegisterReaders[0];
            reader.BeginWMState = meterBegin;
            reader.EndWMState = meterEnd;
            ProcessData.BatchRslts = BatchResults.NewFromProcedure(1, 1, "testbench", "", "", "", "", "", "", 0, "1.0",
                StateMachine.Procedure, new[] { new WaterMeterData { DN = 15, Q3_Qn = 2.5 }, null }, new[] { 0, 0 },
                "", "", "", "", Formulas.RealDensity(), Formulas.AtTemperature(), 1.0);
            // StateMachine.Worker stamps the cycle's start before MainSeq runs; the ticks go on from
            // the ones a run before this one counted.
            typeof(StateMachine).GetField("startDateTime", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, DateTime.Now.AddSeconds(-StateMachine.Time));

            IList<Event> events = testMethod.Execute(ti.Test, ti.Repetition, true);

            Assert.Equal(new[] { Event.Done }, events);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(ti.Name, 0);
            Assert.True(testRslt.TestDone);
            Assert.Equal(methodClass, testRslt.MethodClass);
            Assert.Equal(10000.0, testRslt.PulsesMaster, 6);
            Assert.Equal(1.8, testRslt.Flow, 6);
            Assert.Equal(5.0, testRslt.VolumeCTV, 6);
            MeterTestRslt meterRslt = ProcessData.BatchRslts.Batch.WaterMeters[0].MeterTestRslts.Single();
            Assert.True(meterRslt.TestDone);
            Assert.Equal(5.0, meterRslt.VolumeRef, 6);
            Assert.Equal(meterEnd - meterBegin, meterRslt.VolumeMeter, 6);
            return meterRslt;
        }
    }
}
