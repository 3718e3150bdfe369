using System.Linq;
using Config.Entities;
using MELSAVIA.Rig;
using Results.Entities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The evacuation and the endurance test run on the replayed bench of StartFamiliesTests,
    /// with the meter's pulses on input 1 read by its RegisterReaders.PulsesFromUniCB.
    /// </summary>
    [Collection("Database")]
    public class OtherTestMethodsTests
    {
        [Fact]
        public void EvacuationRunsTheProcedureEndTransitionAndKeepsItsTime()
        {
            MeterTestRslt meterRslt = Run("TestMethods.Evacuation", bench =>
            {
                var emptying = new TransitionSequence("Emptying", 0);
                bench.Session.Save(emptying);
                bench.Session.Save(new TransitionStep(0, emptying) { Duration = 2, ValvesOpen = "", ValvesClose = "", RegulValvesPct = "", PumpWithFMPcts = "" });
                bench.Test.Procedure.TransitionEnd = emptying.Name;
            });
            // The one step of the transition holds its valves at least 2 s.
            Assert.InRange(StartFamiliesTests.TestResult.TestTime, 2.0, 10.0);
            Assert.True(meterRslt.Passed);
        }

        /// <summary>
        /// The meter's pulse output counts 5 pulses (1 l each, the reader's default) on the board
        /// while the reference counts its 5 litres.
        /// </summary>
        [Fact]
        public void EnduranceCountsTheVolumeAndTheMetersPulsesOnTheBoardsStartStopTest()
        {
            MeterTestRslt meterRslt = Run("TestMethods.Endurance", null);
            TestRslt testRslt = StartFamiliesTests.TestResult;
            Assert.Equal(10000.0, testRslt.PulsesMaster, 6);
            Assert.Equal(10.0, testRslt.TestTime, 6);
            Assert.Equal(5.0, testRslt.VolumeCTV, 6);
            Assert.Equal(1.8, testRslt.Flow, 6);
            Assert.Equal(5.0, meterRslt.VolumeMeter, 6);
            Assert.Equal(0.0, meterRslt.Error, 6);
        }

        /// <summary>
        /// An iPerl head whose millisecond clock stands past 3.04e9 (35 days running) sends a
        /// telegram every 0.5 s while its volume rises by 0.25 l: the flow rises, as a meter
        /// counting forward only wants.
        /// </summary>
        [Fact]
        public void IperlHeadSeesTheRisingFlowOfAHeadRunningForWeeks()
        {
            var detection = new MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.FlowDirectionDetection();
            for (long i = 0; i < 64; i++)
                detection.WriteToFifo(1000000 + 250 * i, 3500000000 + 500 * i);
            Assert.Equal(MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.OptoHeadState.OptoAvailable,
                detection.CheckFlowDirection(MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.Counting.IncreaseFlowOnly, "head"));
        }

        static MeterTestRslt Run(string methodClass, System.Action<StartFamiliesTests.Bench> join)
        {
            return StartFamiliesTests.Run(methodClass, StartFamiliesTests.Replay(8, 5), new[] { "RegisterReaders.PulsesFromUniCB", "Dummy.Balance" }, join).Single();
        }
    }
}
