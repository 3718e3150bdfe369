using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Config;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using Results.Entities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The flying start variants run as MainSeq runs a single test, on a bench whose Uni control
    /// board replays C:\MELSAVIA\Simulate\unicbsim.txt (see StartFamiliesTests): it idles, then
    /// counts 10000 reference pulses over 10 s, the first 5000 of them while the diverter leads
    /// the water to the balance (part 1 of a prolonged test), and 4 and 1 pulses of the meters at
    /// inputs 1 and 2 (a compound meter's two meters, or input 1 alone). The diverter is the Uni
    /// board's, the meters' readers the board's pulse inputs.
    /// </summary>
    [Collection("Database")]
    public class FlyingStartVariantsTests
    {
        /// <summary>
        /// The sequence reads the meter's pulses from its reader after the test; the reader hands
        /// on the board's counts of its input. The Dummy balance stays empty.
        /// </summary>
        [Fact]
        public void FlyingStartMassCollectionTakesTheMetersPulsesFromTheBoard()
        {
            MeterTestRslt meterRslt = Run("TestMethods.FlyingStartMassCollection.Single", MetersKind.Single, null).Single();
            Assert.Equal(4.0, meterRslt.PulsesMeter, 6);
            Assert.Equal(10000.0, meterRslt.PulsesMaster, 6);
            Assert.Equal(4.0, meterRslt.VolumeMeter, 6);
        }

        /// <summary>
        /// A prolonged test weighs the water of part 1 only (2.4955 kg, 5000 reference pulses);
        /// the compound meter's two meters count over the whole test, and so does their reference.
        /// </summary>
        [Fact]
        public void FlyingStartMassCollProlongedComparesACompoundMeterOverTheWholeTest()
        {
            IList<MeterTestRslt> meterRslts = Run("TestMethods.FlyingStartMassCollProlonged.Compound", MetersKind.Compound, 2.4955);
            MeterTestRslt sum = meterRslts.Single(x => x.CompoundMeterId == (byte)CompoundMeterId.Calculated);
            Assert.Equal(5.0, sum.VolumeMeter, 6);
            Assert.Equal(4.991814, sum.VolumeRef, 6);
            Assert.Equal(0.164, sum.Error, 3);
            Assert.True(sum.Passed);
        }

        /// <summary>
        /// The Dummy balance is always empty; the prolonged test's reference needs a weighed mass:
        /// this balance reads empty at the start mass, then the given mass.
        /// </summary>
        class WeighingBalance : ComponentBase, IScale, IOperation
        {
            readonly double endMass;
            MELSAVIA.Boxes.DoubleBox mass;
            int readings;
            public WeighingBalance(IComponentCfg cfg, double endMass) : base(cfg) { this.endMass = endMass; }
            public override void Initialize() { }
            public double Capacity => 10000;
            public IValve DrainValve => null;
            public IValve DrainValve2 => null;
            public bool IsEmpty() => readings == 0;
            public bool ContainsMoreThen(float thld) => false;
            public double EvaporationRate(double temperature) => 0.0;
            public string Format => "F3";
            public int EmptyTimeSec => 5;
            public float BuoyancyTemp => 20; public float BuoyancyPress => 1.013f; public float BuoyancyHumi => 50;
            public double Mass => mass == null ? 0.0 : mass.Val;
            public IOperation ZeroOp() => this;
            public IOperation ReadStableMassOp(ref MELSAVIA.Boxes.DoubleBox mass, int delayBefore, MassMethod method, int readingsCount, double maxSpread) { this.mass = mass; return this; }
            public IOperation GetSerNumOp(ref string serialNumber) => null;
            public void Start() { mass.Val = readings++ == 0 ? 0.0 : endMass; }
            public Event Run() => Event.ScaleDone;
            public void Stop() { }
        }

        static IList<MeterTestRslt> Run(string methodClass, MetersKind metersKind, double? endMass)
        {
            var replay = Enumerable.Repeat(StartFamiliesTests.Frame(0, 0, 0), 14)
                .Concat(Enumerable.Range(1, 10).Select(s => StartFamiliesTests.Frame(1000 * s, s, s <= 5 ? 0x208UL : 0x08UL, 1000 * Math.Min(s, 5), 1000 * s / 2500, 1000 * s / 10000)))
                .Concat(new[] { StartFamiliesTests.Frame(10000, 10, 0x10, 5000, 4, 1) });
            return StartFamiliesTests.Run(methodClass, replay,
                new[] { "RegisterReaders.PulsesFromUniCB", "Dummy.Balance", "Diverter", "RegisterReaders.PulsesFromUniCB" }, bench =>
                {
                    bench.Cfgs[9].Name = "RR2";
                    ((MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB.RRCfg)bench.Cfgs[9]).Position = 2;
                    bench.Meters.SetSensor(1, bench.Cfgs[9].Name);
                    bench.Out.Diverter = bench.Cfgs[8].Name;
                    bench.Test.Volume = 20;
                }, metersKind, () =>
                {
                    if (endMass.HasValue)
                        ProcessData.outPath.Scale = new WeighingBalance(ProcessData.outPath.Scale.Cfg, endMass.Value);
                });
        }
    }
}
