/*
 * Checks the rig layer. It covers components stored as config rows and rebuilt through their
 * factories, the Uni control board's output messages, action queue and scope frames, and simulated
 * Modbus devices. It also covers the serial-stream frame parser, the statistics monitor's use of
 * the results and events databases, and two Windows Forms pieces. Factories are looked up by class
 * name through MelsaviaComponents. Several tests bring up a bench with
 * StateMachine.InitializeBoardEtc and then InitializeDevices, and find live components by their
 * config's Name. The class shares the "Database" collection because its tests set static
 * connections and static process data.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Config;
using Dirichlet.Numerics;
using MELSAVIA.Rig;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using NHibernate;
using Xunit;
using FlowMeterCfg = MELSAVIA.Rig.Dummy.FlowMeter.FlowMeterCfg;

namespace Tests
{
    [Collection("Database")]
    public class RigTests
    {
        [Fact]
        public void ComponentIsBuiltFromItsStoredRow()
        {
            string connectionString = TestDatabase.Create("melsavia_test_components");
            // The config schema starts empty, so the one component saved below is the only row
            // LoadComponentsFromDB can return, which Assert.Single relies on.
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            var cfg = (FlowMeterCfg)new MELSAVIA.Rig.Dummy.FlowMeter.Factory().DefaultConfig();
            cfg.NominalFlow = 2.5;
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // CreateDbEntity turns the config into its stored row; the commit is needed so a
                // second session can read it.
                session.Save(cfg.CreateDbEntity());
                tx.Commit();
            }

            using (ISession session = factory.OpenSession())
            {
                // A new session is opened so the component is rebuilt from what the database
                // returns, not from an object cached by the saving session.
                IComponent component = Assert.Single(MelsaviaComponents.LoadComponentsFromDB(session));
                Assert.IsType<MELSAVIA.Rig.Dummy.FlowMeter.FlowMeter>(component);
                Assert.Equal("FlowMeter", component.Cfg.Name);
                Assert.Equal(2.5, ((FlowMeterCfg)component.Cfg).NominalFlow);
            }
        }

        [Fact]
        public void EveryListedFactoryHasItsOwnClassName()
        {
            // Class names are the keys CmpntFactoryFromClassName looks them up by; the distinct
            // count matching the total shows that no name repeats.
            var names = MelsaviaComponents.Factories.Select(f => f.ClassName).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Contains("ControlBoard.Uni", names);
            // Lookup must return the very factory instance listed under that name, not a new one.
            Assert.Same(MelsaviaComponents.Factories.First(f => f.ClassName == "Dummy.FlowMeter"),
                MelsaviaComponents.CmpntFactoryFromClassName("Dummy.FlowMeter"));
        }

        [Fact]
        public void UniBoardRouteMessageCarriesTheRouteAndItsChecksum()
        {
            // A route change for the route value 0x0102. The 43-byte message begins 10 01, then a
            // length of 38 (43 − 5), then code 0x20. After a 1 at byte 16, the route value's bytes
            // follow low byte first: 02 at 17 and 01 at 18.
            byte[] message = OutputMessage.GetMessage(MELSAVIA.Rig.ControlBoard.Uni.Action.ChangeRoute(false, (UInt128)0x0102), 0, 0);
            Assert.Equal(43, message.Length);
            Assert.Equal(new byte[] { 0x10, 0x01, 38, 0x20 }, message.Take(4));
            Assert.Equal(1, message[16]);
            Assert.Equal(0x02, message[17]);
            Assert.Equal(0x01, message[18]);
            // Bytes 1 to 40 are everything after the leading 0x10 and before the two checksum
            // bytes. Their sum is at most 40 × 255 = 10200, so sum >> 8 fits in the high byte at
            // 42, with the low byte at 41.
            int sum = message.Skip(1).Take(40).Sum(b => b);
            Assert.Equal(sum & 0xff, message[41]);
            Assert.Equal(sum >> 8, message[42]);
        }

        [Fact]
        public void UniBoardKeepsTheTestsDiverterWhenASwitchOfAnotherDiverterIsQueued()
        {
            var queue = new Queue<MELSAVIA.Rig.ControlBoard.Uni.Action>();
            queue.Enqueue(MELSAVIA.Rig.ControlBoard.Uni.Action.StartTest(false, 1, 2, 0, true, true, false, false, false, 1000));
            queue.Enqueue(MELSAVIA.Rig.ControlBoard.Uni.Action.SwitchDiverter(false, 3, true));

            // StartTest on diverter 2 is at the front and a switch of diverter 3 is behind it. The
            // combined action keeps diverter 2, and the conflicting switch must stay queued as the
            // only entry.
            var combined = MELSAVIA.Rig.ControlBoard.Uni.Action.FetchNonConflictingActions(queue);

            Assert.Equal(2, combined.DivId);
            Assert.Equal(1, OutputMessage.GetMessage(combined, 0, 0)[6]);
            Assert.Equal(ActionID.SwitchDiverter, Assert.Single(queue).ActionId);
        }

        [Fact]
        public void UniBoardScopeCountersAreReadFromTheFrameWhereverItStarts()
        {
            // The frame starts 3 bytes into the buffer, so GetData must honour its offset. It
            // reads two 16-bit counters low byte first at frame offsets 4–5 and 6–7: 34 12 gives
            // 0x1234 and 78 56 gives 0x5678.
            byte[] received = new byte[3 + ScopeAnalyzerData.MessageLen];
            received[3 + 4] = 0x34;
            received[3 + 5] = 0x12;
            received[3 + 6] = 0x78;
            received[3 + 7] = 0x56;

            ScopeAnalyzerData data = ScopeAnalyzerData.GetData(received, 3);

            Assert.Equal(0x1234, data.KonSc);
            Assert.Equal(0x5678, data.ZacSc);
        }

        [Fact]
        public void DummyFlowMeterCorrectsToLitresPerPulse()
        {
            var cfg = (FlowMeterCfg)new MELSAVIA.Rig.Dummy.FlowMeter.Factory().DefaultConfig();
            cfg.NominalFlow = 2.5;
            var meter = new MELSAVIA.Rig.Dummy.FlowMeter.FlowMeter(cfg, null);

            // The expected value is NominalFlow 2.5 divided by 7200, about 0.000347, compared to
            // 12 decimal places.
            Assert.Equal(2.5 / 7200.0, meter.LtrPerPulseCorrected(1.8, 20f), 12);
        }

        [Fact]
        public void ModbusLineRecordsAFrostyAmbientAndDrivesTheUpperQuidoOutputs()
        {
            // Built in this order, cfgs[0] to cfgs[3] are the board, the Modbus line, the ambient
            // sensor and the Quido module, each from its factory's default config.
            IComponentCfg[] cfgs = new[] { "ControlBoard.Uni", "Modbus.Common", "Modbus.Ambient.Comet", "Modbus.QuidoRS" }
                .Select(name => MelsaviaComponents.CmpntFactoryFromClassName(name).DefaultConfig()).ToArray();
            // Neither the board nor the Modbus line opens a port.
            cfgs[0].DebugLevel = DebugMode.Simulation;
            cfgs[1].DebugLevel = DebugMode.Simulation;
            ((MELSAVIA.Rig.Modbus.QuidoRS.QuidoRSCfg)cfgs[3]).Variant = MELSAVIA.Rig.Modbus.QuidoRS.QuidoVariant.QuidoRS_2_32;
            // FlowMeters is static and may still hold meters from an earlier bench; it is cleared
            // when set, so this bench starts without them.
            MELSAVIA.Rig.Sequences.SequenceBase.FlowMeters?.Clear();
            // InitializeBoardEtc takes the configs in their stored-row form, as if loaded from the
            // database; InitializeDevices follows before any component is found by name.
            StateMachine.InitializeBoardEtc(cfgs.Select(cfg => cfg.CreateDbEntity()).ToList());
            StateMachine.InitializeDevices();
            var modbus = (MELSAVIA.Rig.Modbus.Common.Modbus)MelsaviaComponents.FindComponent(cfgs[1].Name);

            // The sensor at address 1 answers -5.0 degrees C, 40.0 % and 1.0130 bar.
            modbus.ReceivedTelegrams[1].Enqueue(new byte[] { 1, 3, 8, 0xFF, 0xCE, 0x01, 0x90, 0, 0, 0x27, 0x92, 0, 0 });
            ((IDevice)MelsaviaComponents.FindComponent(cfgs[2].Name)).RunDeviceBefore();
            // The answer queued for address 1 is read when the ambient device runs
            // RunDeviceBefore, and the temperature reaches the static ProcessData.AmbTemp, checked
            // to six decimals.
            Assert.Equal(-5.0, MELSAVIA.Rig.Sequences.ProcessData.AmbTemp.Val, 6);

            // Outputs 0 and 16 of the 32-output module: the coil bytes go out low byte first.
            ((MELSAVIA.Rig.Modbus.QuidoRS.QuidoRS)MelsaviaComponents.FindComponent(cfgs[3].Name)).SetOutputs(0x00010001);
            // telegramsToSend is private, so it is read by reflection; the last queued telegram is
            // the one SetOutputs produced. 0x00010001 as four little-endian bytes is 01 00 01 00,
            // expected after the first seven bytes.
            var sent = (Queue<MELSAVIA.Rig.Modbus.Common.TelegramMeno>)typeof(MELSAVIA.Rig.Modbus.Common.Modbus)
                .GetField("telegramsToSend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(modbus);
            Assert.Equal(new byte[] { 0x01, 0x00, 0x01, 0x00 }, sent.Last().Telegram.Skip(7).Take(4));
        }

        [Fact]
        public void SimulatedNovusControllerTakesASetpoint()
        {
            IComponentFactory factory = MelsaviaComponents.CmpntFactoryFromClassName("Modbus.TempControl.Novus");
            IComponentCfg cfg = factory.DefaultConfig();
            cfg.DebugLevel = DebugMode.Hardware;
            // The controller is built with an empty component list and cast to its concrete type,
            // which exposes SetpointVal; Initialize runs before the setpoint is written.
            var controller = (MELSAVIA.Rig.Modbus.TempControl.Novus.TControl)factory.GetComponent(cfg, new List<IComponent>());
            controller.Initialize();
            controller.SetpointVal = 40.0;
            Assert.Equal(40.0, controller.SetpointVal);
        }

        [Fact]
        public void SerialStreamFrameWithBadHexKeepsTheVolumeWrap()
        {
            // Four hex digits of volume, two of checksum, CR LF; no time field.
            var ff = new MELSAVIA.Rig.RegisterReaders.SerialStream.FrameFormat(10, 1, default(Common.Unit), 1, 0, 3,
                MELSAVIA.Rig.RegisterReaders.SerialStream.FieldFormat.HexadecimalWindow, default(Common.Unit), 1, -1, -2,
                MELSAVIA.Rig.RegisterReaders.SerialStream.FieldFormat.None);
            // volumeLast and timeLast start at 0 and are passed by reference, so each call updates
            // the values the next frame is measured against.
            long volumeLast = 0, timeLast = 0;
            var frame = new MELSAVIA.Rig.RegisterReaders.SerialStream.DatastreamFrame();
            Assert.True(frame.UpdateFromString("7F000000\r\n", ff, 0, ref volumeLast, ref timeLast));
            // The frame with non-hex digits must be rejected without disturbing volumeLast, which
            // still holds 0x7F00 from the first frame.
            Assert.False(frame.UpdateFromString("7FZZ0000\r\n", ff, 1, ref volumeLast, ref timeLast));
            Assert.True(frame.UpdateFromString("81000000\r\n", ff, 2, ref volumeLast, ref timeLast));
            // 0x8100 shows that the step from 0x7F00 was taken forward and that the rejected frame
            // between them left no trace.
            Assert.Equal(0x8100, frame.VolumeRawExt);
        }

        [Fact]
        public void StatisticsRunClosesTheResultsSessionItOpens()
        {
            Results.DB.DbType = DBType.MySQL;
            Results.DB.ConnectionString = TestDatabase.Create("melsavia_test_results");
            Assert.True(Results.DB.CreateEmptyDB());
            // A session is created and disposed once before SessionFactory is read, and statistics
            // are switched on only after that, so that session is not counted. The 1 opened and 1
            // closed below are the monitor's own.
            Results.DB.CreateSession().Dispose();
            NHibernate.Stat.IStatistics statistics = Results.DB.SessionFactory.Statistics;
            statistics.IsStatisticsEnabled = true;
            var factory = new MELSAVIA.Rig.Various.StatisticsMonitoring.Factory();
            var monitor = (MELSAVIA.Rig.GenericDevices.IStatisticsMonitoring)factory.GetComponent(factory.DefaultConfig(), null);

            // The session counts are checked right after Start, so the operation's database work
            // must be finished when Start returns.
            monitor.ProcessStatisticsOp(3).Start();

            Assert.Equal(1, statistics.SessionOpenCount);
            Assert.Equal(1, statistics.SessionCloseCount);
        }

        [Fact]
        public void StatisticsAlertKeepsItsSubscriber()
        {
            Results.DB.DbType = DBType.MySQL;
            Results.DB.ConnectionString = TestDatabase.Create("melsavia_test_results");
            Assert.True(Results.DB.CreateEmptyDB());
            // The batch from the results tests is reused. Its single test is relabelled as the
            // iPerl method and its first meter's result is marked failed before saving.
            Results.Entities.Batch batch = ResultsTests.NewBatch(3).Batch;
            batch.TestRslts[0].MethodClass = "TestMethods.iPerlCommunication";
            batch.WaterMeters[0].MeterTestRslts[0].Passed = false;
            Assert.True(Results.DB.SaveNewBatch(batch));
            // Events.DB has its own static type and connection, set and emptied the same way as
            // the results database.
            Events.DB.DbType = DBType.MySQL;
            Events.DB.ConnectionString = TestDatabase.Create("melsavia_test_events");
            Assert.True(Events.DB.CreateEmptyDB());
            using (ISession session = Events.DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // One subscriber in group TestEng; the single event raised below must be linked to
                // it.
                session.Save(new Events.Entities.Subscriber("Service", (long)SubscriberGroup.TestEng, "mail", ""));
                tx.Commit();
            }
            // Head 1 failed the one meter of the iPerl batch: 100 % reaches the 20 % threshold.
            MELSAVIA.Data.SetData(2, 0, 1);
            // The monitor is built and started as in the session-count test, now with a failing
            // batch on record.
            var factory = new MELSAVIA.Rig.Various.StatisticsMonitoring.Factory();
            ((MELSAVIA.Rig.GenericDevices.IStatisticsMonitoring)factory.GetComponent(factory.DefaultConfig(), null)).ProcessStatisticsOp(3).Start();

            using (ISession session = Events.DB.CreateSession())
            {
                // A fresh session reads the events back; Single requires the monitor to have
                // written exactly one.
                var evnt = session.QueryOver<Events.Entities.Event>().List().Single();
                Assert.Equal("Príliš veľa chýb hlavice č. 1", evnt.Message);
                Assert.Single(evnt.Subscribers);
            }
        }

        [Fact]
        public void LargeMessageBoxShowsTheRequestedColourOnItsPanels()
        {
            // The form is constructed but never shown; its controls already exist, and Find with
            // true also searches nested controls.
            using (var form = new MELSAVIA.Rig.Operations.LargeMessageBoxForm("Check the meters", Color.LightSteelBlue))
            {
                var split = (SplitContainer)form.Controls.Find("splitContainer1", true).Single();
                Assert.Equal(Color.LightSteelBlue, split.Panel1.BackColor);
                Assert.Equal(Color.LightSteelBlue, split.Panel2.BackColor);
            }
        }

        [Fact]
        public void UniRegValveIsInPlaceOnlyOnceItsPositionIsWithinTheLimits()
        {
            IComponentCfg board = MelsaviaComponents.CmpntFactoryFromClassName("ControlBoard.Uni").DefaultConfig();
            board.DebugLevel = DebugMode.Simulation;
            IComponentCfg valve = new MELSAVIA.Rig.Uni.RegValve.Factory().DefaultConfig();
            // The valve's ParentName is set to the board's Name before both rows are stored and
            // initialised.
            valve.ParentName = board.Name;
            MELSAVIA.Rig.Sequences.SequenceBase.FlowMeters?.Clear();
            StateMachine.InitializeBoardEtc(new[] { board.CreateDbEntity(), valve.CreateDbEntity() }.ToList());
            StateMachine.InitializeDevices();
            var uniCB = (UniCB)MelsaviaComponents.FindComponent(board.Name);
            // The target window is 40 to 60; 60000 is passed as it stands.
            IOperation op = ((MELSAVIA.Rig.Uni.RegValve.RegValve)MelsaviaComponents.FindComponent(valve.Name)).SetRegValvePositionOp(40, 60, 60000);
            op.Start();

            // Valve 1 (ADC 100 closed, 500 open) is regulated by its DAC but still at 20 %.
            uniCB.Data.RegVStatus[0] = 3;
            uniCB.Data.AnalogInput[0] = 180;
            // ADC 180 lies (180 − 100) / (500 − 100) = 20 % along the span, below 40, so Run
            // reports no event.
            Assert.Equal(Event.None, op.Run());
            uniCB.Data.AnalogInput[0] = 300;
            // ADC 300 gives (300 − 100) / 400 = 50 %, inside 40..60, so the same operation now
            // reports PositionReached.
            Assert.Equal(Event.PositionReached, op.Run());
        }
    }
}
