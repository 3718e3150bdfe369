using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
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
    /// Fixed start variants run as MainSeq runs a single test, on the bench of StartFamiliesTests:
    /// the Uni control board replays general-data frames (idle, then 10000 reference pulses of
    /// 0.0005 l over 10 s), the meter's readings are set on its standing start/stop register
    /// reader. Each variant waits for the board's TestInProgress, which only the board's standing
    /// start/stop test gives; that test also ends the measurement (TestCompleted). A sequence
    /// that waits for an event nobody gives never returns, so the run is bounded.
    /// </summary>
    [Collection("Database")]
    public class FixedStartVariantsTests
    {
        /// <summary>
        /// The advanced fixed start weighs its reference on the scale (the Dummy balance, always
        /// empty) and counts the pulses of the test volume on the board.
        /// </summary>
        [Fact]
        public void FixedStartAdvancedStartsTheBoardsTestAndRunsIntoTheBatch()
        {
            TestRslt testRslt = Run("TestMethods.FixedStartAdvanced.Single", 14, "Dummy.Balance", null);
            Assert.Equal(10.0, testRslt.TestTime, 6);
            Assert.Equal(5.0, testRslt.VolumeMaster, 6);
        }

        /// <summary>
        /// The tank collection measures its reference on a tank whose level comes from an
        /// ultrasound level meter (simulated, on a simulated Modbus); its end reports the test's
        /// progress as completed.
        /// </summary>
        [Fact]
        public void FixedStartTankCollectionRunsOnTheLevelTankIntoTheBatch()
        {
            TestRslt testRslt = Run("TestMethods.FixedStartTankCollection.Single", 7, "Various.TankWithLevelMsrmnt",
                new[] { "Modbus.Common", "Modbus.UltrasoundLevelMeter", "Dummy.Valve" });
            Assert.Equal(5.0, testRslt.VolumeMaster, 6);
        }

        static TestRslt Run(string methodClass, int idleTicks, string scale, string[] more)
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-fixed-variants")).FullName;
            try { return RunHere(methodClass, idleTicks, scale, more ?? new string[0]); }
            finally { Environment.CurrentDirectory = folder; }
        }

        static TestRslt RunHere(string methodClass, int idleTicks, string scale, string[] more)
        {
            var replay = Enumerable.Repeat(StartFamiliesTests.Frame(0, 0, 0, 0), idleTicks)
                .Concat(Enumerable.Range(1, 10).Select(s => StartFamiliesTests.Frame(1000 * s, s, 0x08, 1000)))
                .Concat(new[] { StartFamiliesTests.Frame(10000, 10, 0x10, 1000) });
            File.Delete(@"C:\MELSAVIA\Simulate\unicbsim.txt");
            File.WriteAllLines(@"C:\MELSAVIA\Simulate\unicbsim.txt", replay);

            MELSAVIA.Data.SetData(2, 0, 1);
            Program.LocalSettings = new LocalSettings();
            string connectionString = TestDatabase.Create("melsavia_test_fixed_variants");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            var names = new[] { "ControlBoard.Uni", "RegisterReaders.StandingStartStop", "FlowMeter", "Dummy.RegValve", scale,
                "DataContainer.BenchInfo", "DataContainer.Density", methodClass }.Concat(more).ToList();
            IComponentCfg[] cfgs = names.Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
            cfgs[0].DebugLevel = DebugMode.FromFile;
            ((MELSAVIA.Rig.Uni.FlowMeter.FlowMeterCfg)cfgs[2]).NominalFlow = 3.6;
            if (cfgs[4] is MELSAVIA.Rig.Various.TankWithLevelMsrmnt.TankCfg tank)
            {
                cfgs[8].DebugLevel = cfgs[9].DebugLevel = DebugMode.DebugAllWOHW;
                ((ComponentCfgBase)cfgs[9]).ParentName = cfgs[8].Name;
                tank.LevelMeasurement = cfgs[9].Name;
                tank.DrainValve = cfgs[10].Name;
            }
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
                procedure.Tests.Add(new Test("Q2", 0, procedure) { Method = cfgs[7].Name, FeedingPath = "In", BenchPath = "Bench",
                    OutputPath = "Out", MetersPath = "Meters", Qfrom = 1.7, Qto = 1.9, Volume = 5, TestTime = 10, TimePump2StartV = 0, TimeBeforeFlow = 0 });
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
            var reader = (MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader)ProcessData.sensPath.RegisterReaders[0];
            reader.BeginWMState = 100.0;
            reader.EndWMState = 104.98;
            ProcessData.BatchRslts = BatchResults.NewFromProcedure(1, 1, "testbench", "", "", "", "", "", "", 0, "1.0",
                StateMachine.Procedure, new[] { new WaterMeterData { DN = 15, Q3_Qn = 2.5 }, null }, new[] { 0, 0 },
                "", "", "", "", Formulas.RealDensity(), Formulas.AtTemperature(), 1.0);
            typeof(StateMachine).GetField("startDateTime", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, DateTime.Now.AddSeconds(-StateMachine.Time));

            Task<IList<Event>> run = Task.Run(() => testMethod.Execute(ti.Test, ti.Repetition, true));
            Assert.True(run.Wait(TimeSpan.FromSeconds(120)), "The sequence still waits after 120 s");

            Assert.Equal(new[] { Event.Done }, run.Result);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(ti.Name, 0);
            Assert.True(testRslt.TestDone);
            Assert.Equal(methodClass, testRslt.MethodClass);
            Assert.Equal(10000.0, testRslt.PulsesMaster, 6);
            MeterTestRslt meterRslt = ProcessData.BatchRslts.Batch.WaterMeters[0].MeterTestRslts.Single();
            Assert.True(meterRslt.TestDone);
            Assert.Equal(4.98, meterRslt.VolumeMeter, 6);
            return testRslt;
        }
    }
}
