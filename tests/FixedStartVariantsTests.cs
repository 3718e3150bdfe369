using Common;
using Config;
using MELSAVIA.Rig;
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
    }
}
