using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common;
using Config;
using Config.Entities;
using MELSAVIA;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using NHibernate;
using Results;
using Results.Entities;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class SequenceTests
    {
        /// <summary>
        /// One flying-start test of a stored procedure, run as MainSeq runs a single test: the
        /// bench's components built by their factories from their rows (the Uni control board
        /// simulated, the Dummy flow meter, regulating valve and balance), paths and procedure
        /// loaded, the test method executed to its end, its result landing in the batch. The
        /// method's debug level Simulation takes FlyingStartSeq's simulated measurement, the only
        /// way a flying start ends on a control board that sends no pulses.
        /// </summary>
        [Fact]
        public void FlyingStartTestRunsOnTheDummyBenchIntoTheBatch()
        {
            MELSAVIA.Data.SetData(2, 0, 1);
            Program.LocalSettings = new LocalSettings();
            string connectionString = TestDatabase.Create("melsavia_test_seq");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            IComponentCfg[] cfgs = new[] { "ControlBoard.Uni", "RegisterReaders.PulsesFromUniCB", "Dummy.FlowMeter", "Dummy.RegValve",
                "Dummy.Balance", "DataContainer.Density", "TestMethods.FlyingStart.Single" }
                .Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
            cfgs[6].DebugLevel = DebugMode.Simulation;
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                for (int i = 0; i < cfgs.Length; i++) { cfgs[i].ItemNr = i; session.Save(cfgs[i].CreateDbEntity()); }
                session.Save(new Config.Entities.FeedingPath("In", 0));
                session.Save(new Config.Entities.BenchPath("Bench", 0));
                session.Save(new Config.Entities.OutputPath("Out", 0) { FlowMeter = "FlowMeter", RegValve = "VR", Scale = "Balance" });
                var meters = new Config.Entities.MetersPath("Meters", 0);
                meters.SetSensor(0, "RR1");
                session.Save(meters);
                var procedure = new Procedure("Verification", 1) { MetersKind = MetersKind.Single, ProcedureState = ProcedureState.Pending };
                procedure.Tests.Add(new Test("Q3", 0, procedure) { Method = "FlyingStart", FeedingPath = "In", BenchPath = "Bench",
                    OutputPath = "Out", MetersPath = "Meters", Qfrom = 2.0, Qto = 2.2, Volume = 100, TestTime = 180 });
                session.Save(procedure);
                tx.Commit();
            }

            // As MainWnd does, the session the components come from stays open: their rows load
            // their corrections lazily.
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
            StateMachine.LoadTestParams(ti.Test);
            Assert.True(testMethod.CheckDeviceCaps(ti.Test, ProcessData.outPath, out message), message);
            StateMachine.ControlBoardMain.Devices = ProcessData.outPath;
            ProcessData.RegisterReaders = ProcessData.sensPath.RegisterReaders;
            ProcessData.BatchRslts = BatchResults.NewFromProcedure(1, 1, "testbench", "", "", "", "", "", "", 0, "1.0",
                StateMachine.Procedure, new[] { new WaterMeterData { DN = 15, Q3_Qn = 2.5 }, null }, new[] { 0, 0 },
                "", "", "", "", Formulas.RealDensity(), Formulas.AtTemperature(), 1.0);
            // StateMachine.Worker stamps the cycle's start before MainSeq runs; the ticks count from it.
            typeof(StateMachine).GetField("startDateTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now);

            IList<Event> events = testMethod.Execute(ti.Test, ti.Repetition, true);

            Assert.Equal(new[] { Event.Done }, events);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(ti.Name, 0);
            Assert.True(testRslt.TestDone);
            Assert.Equal("TestMethods.FlyingStart.Single", testRslt.MethodClass);
            Assert.Equal(100.0, testRslt.VolumeCTV, 6);
            MeterTestRslt meterRslt = ProcessData.BatchRslts.Batch.WaterMeters[0].MeterTestRslts.Single();
            Assert.True(meterRslt.TestDone);
            Assert.Equal(-0.5, meterRslt.Error, 6);
            Assert.Equal(99.5, meterRslt.VolumeMeter, 6);
            Assert.True(meterRslt.Passed);
        }
    }
}
