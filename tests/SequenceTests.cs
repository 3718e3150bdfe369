using System.Linq;
using Common;
using MELSAVIA.Rig;
using Results.Entities;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class SequenceTests
    {
        /// <summary>
        /// One flying-start test of a stored procedure, run as MainSeq runs a single test: the
        /// bench of StartFamiliesTests with the Dummy flow meter, the method's debug level
        /// Simulation taking FlyingStartSeq's simulated measurement (its error from the test's
        /// name, Q3), the test method executed to its end, its result landing in the batch.
        /// </summary>
        [Fact]
        public void FlyingStartTestRunsOnTheDummyBenchIntoTheBatch()
        {
            MeterTestRslt meterRslt = StartFamiliesTests.Run("TestMethods.FlyingStart.Single", StartFamiliesTests.Replay(8),
                new[] { "RegisterReaders.PulsesFromUniCB", "Dummy.Balance" }, bench =>
                {
                    bench.Cfgs[1] = MelsaviaComponents.CmpntFactoryFromClassName("Dummy.FlowMeter").DefaultConfig();
                    bench.Out.FlowMeter = bench.Cfgs[1].Name;
                    bench.Cfgs[5].DebugLevel = DebugMode.Simulation;
                    bench.Test.Name = "Q3";
                    bench.Test.Volume = 100;
                }).Single();

            Assert.Equal(100.0, StartFamiliesTests.TestResult.VolumeCTV, 6);
            Assert.Equal(-0.5, meterRslt.Error, 6);
            Assert.Equal(99.5, meterRslt.VolumeMeter, 6);
            Assert.True(meterRslt.Passed);
        }
    }
}
