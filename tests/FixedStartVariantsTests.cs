using System;
using Common;
using Config;
using MELSAVIA.Rig;
using MELSAVIA.UiBridge;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Fixed start variants run on the replayed bench of StartFamiliesTests. Each variant waits
    /// for the board's TestInProgress, which only the board's standing start/stop test gives; that
    /// test also ends the measurement (TestCompleted).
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
            StartFamiliesTests.RunWithReadings("TestMethods.FixedStartAdvanced.Single", 14, 100.0, 104.98);
            Assert.Equal(10.0, StartFamiliesTests.TestResult.TestTime, 6);
            Assert.Equal(5.0, StartFamiliesTests.TestResult.VolumeMaster, 6);
        }

        /// <summary>
        /// The tank collection measures its reference on a tank whose level comes from an
        /// ultrasound level meter (simulated, on a simulated Modbus); its end reports the test's
        /// progress as completed.
        /// </summary>
        [Fact]
        public void FixedStartTankCollectionRunsOnTheLevelTankIntoTheBatch()
        {
            StartFamiliesTests.RunWithReadings("TestMethods.FixedStartTankCollection.Single", 7, 100.0, 104.98, "Various.TankWithLevelMsrmnt",
                new[] { "Modbus.Common", "Modbus.UltrasoundLevelMeter", "Dummy.Valve" }, bench =>
                {
                    var tank = (MELSAVIA.Rig.Various.TankWithLevelMsrmnt.TankCfg)bench.Cfgs[7];
                    bench.Cfgs[8].DebugLevel = bench.Cfgs[9].DebugLevel = DebugMode.DebugAllWOHW;
                    ((ComponentCfgBase)bench.Cfgs[9]).ParentName = bench.Cfgs[8].Name;
                    tank.LevelMeasurement = bench.Cfgs[9].Name;
                    tank.DrainValve = bench.Cfgs[10].Name;
                });
            Assert.Equal(5.0, StartFamiliesTests.TestResult.VolumeMaster, 6);
        }

        /// <summary>
        /// The procedure's data entry has a cycle begin form only (no test forms); the operator
        /// presses Stop as the tank collection waits for that form at its end: the test ends as a
        /// stop, its result not stored.
        /// </summary>
        [Fact]
        public void FixedStartTankCollectionEndsAsAStopWhenStoppedAtTheFinalForm()
        {
            Type bridge = typeof(MELSAVIA.Program).Assembly.GetType("MELSAVIA.UiBridge.Bridge");
            EventHandler<StateChangedEventArgs> pressStop = (sender, e) =>
            {
                if (e.StateChangedMsg == "MainSeq : Stopping modeless form")
                    bridge.GetMethod("Ui2Bench").Invoke(null, new object[] { UI2BenchCmd.Stop });
            };
            bridge.GetEvent("StateChangedHandler").AddEventHandler(null, pressStop);
            try
            {
                StartFamiliesTests.Run("TestMethods.FixedStartTankCollection.Single", StartFamiliesTests.Replay(7),
                    new[] { "RegisterReaders.StandingStartStop", "Various.TankWithLevelMsrmnt", "Modbus.Common", "Modbus.UltrasoundLevelMeter",
                        "Dummy.Valve", "DataEntry-Standard-6-NoStartEnd" }, bench =>
                    {
                        var tank = (MELSAVIA.Rig.Various.TankWithLevelMsrmnt.TankCfg)bench.Cfgs[7];
                        bench.Cfgs[8].DebugLevel = bench.Cfgs[9].DebugLevel = DebugMode.DebugAllWOHW;
                        ((ComponentCfgBase)bench.Cfgs[9]).ParentName = bench.Cfgs[8].Name;
                        tank.LevelMeasurement = bench.Cfgs[9].Name;
                        tank.DrainValve = bench.Cfgs[10].Name;
                        bench.Test.Procedure.DataEntry = bench.Cfgs[11].Name;
                        // A name of its own: the test method names of the runs before it stay known.
                        bench.Test.Method = bench.Cfgs[5].Name = "FixedStartTankCollectionStopped";
                    }, result: Event.UiCmdStop);
            }
            finally { bridge.GetEvent("StateChangedHandler").RemoveEventHandler(null, pressStop); }
            Assert.False(StartFamiliesTests.TestResult.TestDone);
        }
    }
}
