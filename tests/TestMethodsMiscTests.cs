using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Common;
using MELSAVIA;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The adjustment and compound detection test methods run on the replayed bench of
    /// StartFamiliesTests; the forms the sequence opens through Program.MainWnd are on this (the
    /// UI) thread, where the operator presses OK once the test result is in.
    /// </summary>
    [Collection("Database")]
    public class TestMethodsMiscTests
    {
        [Fact]
        public void AdjustmentMeasuresTheMetersErrorFromItsPulses()
        {
            MeterTestRslt meterRslt = Run("TestMethods.Adjustment.Single", true).Single();
            Assert.Equal(6.0, meterRslt.VolumeMeter, 6);
            Assert.Equal(20.0, meterRslt.Error, 6);
            Assert.Equal(10.0, meterRslt.TestTime, 6);
            Assert.False(meterRslt.Passed);
        }

        // A compound meter's switching-flow detection in its simulation without a meter, in a
        // compound procedure (one position, two readers); the main meter takes the 0.7 % error.
        [Fact]
        public void CombinedWithDetectionTestsACompoundMeter()
        {
            IList<MeterTestRslt> meterRslts = Run("TestMethods.CombinedWithDetection.Compound", false, MetersKind.Compound);
            MeterTestRslt main = meterRslts.Single(m => m.CompoundMeterId == (byte)CompoundMeterId.CMMain);
            Assert.Equal(0.7, main.Error, 3);
            Assert.True(main.Passed);
        }

        /// <summary>
        /// A bench of 21 meters in 5 lines (lines of 5, the last holding one) and one of 41 in 5
        /// (lines of 9, the last holding 5): the forms the adjustment and the pulse tests open show
        /// one numbered row per meter.
        /// </summary>
        [Fact]
        public void MeterFormsOpenForABenchWhoseLastLineIsShort()
        {
            foreach (int metersCount in new[] { 21, 41 })
            {
                Data.SetData(metersCount, 0, 5);
                IList<IWaterMeter> meters = Enumerable.Range(0, metersCount).Select(i => (IWaterMeter)new MELSAVIA.Rig.WaterMeters.WaterMeter.WaterMeter()).ToList();
                Func<Form>[] opens = metersCount > 24
                    ? new Func<Form>[] { () => new MELSAVIA.Rig.TestMethods.Adjustment.WMErrorsForm48(meters) }
                    : new Func<Form>[] { () => new MELSAVIA.Rig.TestMethods.Adjustment.WMErrorsForm24(meters),
                        () => new MELSAVIA.Rig.TestMethods.PulsesTest.WMPulsesForm24(meters),
                        () => new MELSAVIA.Rig.TestMethods.PulsesTestManual.ManualPulsesForm24(meters) };
                foreach (Func<Form> open in opens)
                {
                    using (Form form = open())
                    {
                        form.Show();
                        IEnumerable<int> rows = ProcessRunTests.Descendants(form).OfType<Label>().Where(l => l.Visible)
                            .Select(l => int.Parse(System.Text.RegularExpressions.Regex.Match(l.Text, @"\d+").Value));
                        Assert.Equal(Enumerable.Range(1, metersCount), rows.OrderBy(n => n));
                    }
                }
            }
        }

        /// <summary>
        /// The main window the sequences and components open their forms on: a bare form of its type.
        /// </summary>
        internal static void BareMainWnd()
        {
            Program.MainWnd = (MELSAVIA.UI.MainWnd)FormatterServices.GetUninitializedObject(typeof(MELSAVIA.UI.MainWnd));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(Program.MainWnd, null);
            Assert.NotEqual(IntPtr.Zero, Program.MainWnd.Handle);
        }

        /// <summary>
        /// The bench of StartFamiliesTests with the meter's pulses on input 1 (6 over the test),
        /// read by its RegisterReaders.PulsesFromUniCB (1 pulse/l), and its WaterMeter component;
        /// a compound meter's two meters read the same input.
        /// </summary>
        static IList<MeterTestRslt> Run(string methodClass, bool pressOk, MetersKind kind = MetersKind.Single)
        {
            BareMainWnd();
            try
            {
                return StartFamiliesTests.Run(methodClass, StartFamiliesTests.Replay(8, 6, 30),
                    new[] { "RegisterReaders.PulsesFromUniCB", "Dummy.Balance", "Dummy.Diverter", "WaterMeter" }, bench =>
                    {
                        bench.Cfgs[5].DebugLevel = kind == MetersKind.Compound ? DebugMode.TestWithoutWaterMeter : DebugMode.Off;
                        bench.Meters.SetSensor(1, kind == MetersKind.Compound ? bench.Cfgs[6].Name : null);
                        bench.Out.Diverter = bench.Cfgs[8].Name;
                    }, kind, waiting: () =>
                    {
                        // The operator ticks the meters the form shows and presses OK once the result is in.
                        Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is IHasCompleted);
                        if (form != null && pressOk && StartFamiliesTests.TestResult.TestDone)
                        {
                            foreach (CheckBox box in ProcessRunTests.Descendants(form).OfType<CheckBox>()) box.Checked = true;
                            form.GetType().GetMethod("okButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                        }
                    });
            }
            finally { Program.MainWnd = null; }
        }
    }
}
