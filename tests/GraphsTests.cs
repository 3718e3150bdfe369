using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Graphs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Graphs tab plots the bench's flow meter from the state machine's tick: a Uni board in its
    /// replay mode (DebugMode.FromFile) reads one general-data frame of C:\MELSAVIA\Simulate\unicbsim.txt
    /// (flow meter 1 selected, frequency measured, 1050 Hz), and its Uni flow meter of 4 m3/h at
    /// 2000 Hz reads 2.1 m3/h.
    /// </summary>
    [Collection("Database")]
    public class GraphsTests
    {
        [Fact]
        public void GraphsTabPlotsTheFlowOfTheUniFlowMeterOnEachTick()
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-graphs")).FullName;
            try
            {
                File.WriteAllText(@"C:\MELSAVIA\Simulate\unicbsim.txt", StartFamiliesTests.Frame(0, 0, 0, periodCounts: 1050) + "\n");

                IComponentCfg[] cfgs = new[] { "ControlBoard.Uni", "FlowMeter" }
                    .Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
                cfgs[0].DebugLevel = DebugMode.FromFile;
                ((MELSAVIA.Rig.Uni.FlowMeter.FlowMeterCfg)cfgs[1]).NominalFlow = 4;
                // The program builds its bench once; the flow meters of the runs before this one go.
                MELSAVIA.Rig.Sequences.SequenceBase.FlowMeters?.Clear();
                StateMachine.InitializeBoardEtc(cfgs.Select(cfg => cfg.CreateDbEntity()).ToList());
                StateMachine.InitializeDevices();
                var graphs = new GraphsTabPageCtrl();
                Assert.NotEqual(IntPtr.Zero, graphs.Handle);

                var uniCB = (UniCB)StateMachine.ControlBoardMain;
                uniCB.RunDeviceBefore();
                uniCB.RunDeviceAfter();

                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var curvesListBox = (CheckedListBox)typeof(GraphsTabPageCtrl).GetField("curvesListBox", flags).GetValue(graphs);
                Assert.Equal(cfgs[1].Name, curvesListBox.Items.Cast<object>().Single().ToString().Split(' ')[0]);
                object curve = ((IList)typeof(GraphsTabPageCtrl).GetField("curves", flags).GetValue(graphs))[0];
                var points = (List<PointF>)curve.GetType().GetField("Points").GetValue(curve);
                Assert.Equal(2.1, points.Single().Y, 4);
            }
            finally { Environment.CurrentDirectory = folder; }
        }
    }
}
