/*
 * Drives up to four Quido relay modules attached to a Modbus component, mapping their outputs and
 * inputs onto one 128-bit route word in which each bit is either a valve output or a digital
 * input. Initialize builds per-module bit masks from the configured offsets. On each state machine
 * tick, RunDeviceBefore folds received input telegrams into the route. RunDeviceAfter then writes
 * changed or stale outputs, or else polls inputs, and publishes the route through Bridge.
 * SetValves edits the route with per-valve inversion. The class is also its own operation:
 * SetFlowOp or QueryMeasurementEndOp schedules work that Start, Run and Stop then carry out, in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Dirichlet.Numerics;

using Common;
using Config;
using Config.Entities;

using log4net;

using MELSAVIA.Boxes;
using MELSAVIA.Rig.BuiltIn;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Modbus.Common;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.ControlBoard.Papouch
{
    public class PapouchCB : ComponentBase, IControlBoard, IDevice, IComponent, IValveControl, IOperation
    {
        /// <summary>
        /// Operation chosen by SetFlowOp or QueryMeasurementEndOp and carried out through Start,
        /// Run and Stop.
        /// </summary>
        private enum SelectedOp
        {
            None,
            SetFlow,
            QueryMeasurementEnd
        }
        private delegate void MessageBoxFormDlgt(PapouchCB myRef);
        private readonly PapouchCBCfg cbCfg;
        private Modbus.Common.Modbus modbus;
        /// <summary>
        /// Fixed size of every per-module array below; index k is module k+1 in registered names
        /// and log messages.
        /// </summary>
        private const int quidosCount = 4;

        private QuidoVariant[] quidoVariants;
        private int[] modbusAddresses;
        private int[] offsetsOutputs;
        private int[] offsetsInputs;

        /// <summary>
        /// Bit k of routeOutputMasks[i] is set when route bit k is an output of module i;
        /// routeInputMasks works the same way for inputs. Both are built once in Initialize.
        /// </summary>
        private UInt128[] routeOutputMasks;
        private UInt128[] routeInputMasks;
        /// <summary>
        /// StateMachine.Time of the last output write to each module, used by RunDeviceAfter to
        /// rewrite outputs at least every 5 time units.
        /// </summary>
        private int[] lastStateMachineTimes;

        /// <summary>
        /// False until RunDeviceAfter has written all outputs once; Initialize resets it.
        /// </summary>
        private bool outputsInitialized;
        /// <summary>
        /// Output bits as last written by SendOutputs, compared slice by slice with benchModelRoute
        /// to detect changes.
        /// </summary>
        private UInt128 currentOutputs;
        /// <summary>
        /// Current route: output bits hold the physical relay states to write, and input bits hold
        /// the last values read back.
        /// </summary>
        private UInt128 benchModelRoute;
        /// <summary>
        /// Bits whose physical level is the inverse of the logical open state; SetValves converts
        /// through this mask.
        /// </summary>
        private UInt128 valvesToInvert;

        private OutputPath devices;
        private Activity activity;

        public override string ToString() 
        {
            return $"{ClassName}({Cfg.ToString(-1)})"; 
        }

        public Activity Activity
        {
            get { return activity; }
        }
        public void SetActivity(Activity a)
        {
            activity = a;
        }

        private SelectedOp scheduledOp;
        private SelectedOp runningOp;
        private bool opCompleted;
        private Test currentTest;
        private string promptMsg;
        private Color backColor;
        private MessageBoxForm messageBoxForm;

        private static readonly ILog log = LogManager.GetLogger(typeof(PapouchCB));

        public PapouchCB()
        {
        }

        /// <summary>
        /// Keeps cfg only when it is a PapouchCBCfg; otherwise cbCfg stays null and Initialize
        /// fails on its first access to cbCfg.
        /// </summary>
        public PapouchCB(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            PapouchCBCfg cbCfg = cfg as PapouchCBCfg;
            if (cbCfg != null)
            {
                this.cbCfg = cbCfg;
            }
        }

        /// <summary>
        /// Setting the route equal to the inversion mask makes every valve logically closed,
        /// because route XOR valvesToInvert is then zero.
        /// </summary>
        public void SpecifyInvertedValves(UInt128 valvesToInvert) {
            this.valvesToInvert = valvesToInvert;
            benchModelRoute = valvesToInvert;
        }

        /// <summary>
        /// Resolves the parent Modbus, copies the four module settings into arrays and builds the
        /// bit masks; it throws when the parent is not a Modbus component or when two ranges share
        /// a bit.
        /// </summary>
        public override void Initialize()
        {
            modbus = MelsaviaComponents.FindComponent(cbCfg.ParentName) as Modbus.Common.Modbus;
            if (modbus == null)
            {
                throw new Exception("Cannot find " + Name + " parent (Modbus)");
            }
            quidoVariants = new QuidoVariant[] {cbCfg.Variant1, cbCfg.Variant2, cbCfg.Variant3, cbCfg.Variant4};
            modbusAddresses = new int[] {cbCfg.ModbusAddress1, cbCfg.ModbusAddress2, cbCfg.ModbusAddress3, cbCfg.ModbusAddress4};
            offsetsOutputs = new int[] {cbCfg.OffsetOutputs1, cbCfg.OffsetOutputs2, cbCfg.OffsetOutputs3, cbCfg.OffsetOutputs4};
            offsetsInputs = new int[] {cbCfg.OffsetInputs1, cbCfg.OffsetInputs2, cbCfg.OffsetInputs3, cbCfg.OffsetInputs4};

            // Masks start empty; modules marked NotUsed have zero inputs and outputs and so keep
            // empty masks.
            routeOutputMasks = new UInt128[] {0, 0, 0, 0};
            routeInputMasks = new UInt128[] {0, 0, 0, 0};
            lastStateMachineTimes = new int[quidosCount];

            for (int k = 0; k < quidosCount; k++)
            {
                if (quidoVariants[k] != QuidoVariant.NotUsed)
                {
                    // Registers the name for this address, Name plus the 1-based module number,
                    // matching the names RequestInputs and SendOutputs pass.
                    modbus.ComponentNames[modbusAddresses[k]] = Name + (k+1).ToString();
                }
            }

            // Checks each of the 128 route bits against every module's output and input range; a
            // bit may fall in at most one range. Example: an 8_8 module with output offset 0 and
            // input offset 8 gets output mask 0xFF and input mask 0xFF00.
            for (int bb = 0; bb < 128; bb++)
            {
                bool ioBitFound = false;
                for (int QuidoNo = 0; QuidoNo < quidosCount; QuidoNo++)
                {
                    if (bb >= offsetsOutputs[QuidoNo] && bb < offsetsOutputs[QuidoNo] + OutputsCount(QuidoNo))
                    {
                        if (ioBitFound)
                        {
                            throw new Exception("Overlapping input/output bits");
                        }
                        ioBitFound = true;
                        routeOutputMasks[QuidoNo] = routeOutputMasks[QuidoNo] | (((UInt128) 1) << bb);
                    }

                    if (bb >= offsetsInputs[QuidoNo] && bb < offsetsInputs[QuidoNo] + InputsCount(QuidoNo))
                    {
                        if (ioBitFound)
                        {
                            throw new Exception("Overlapping input/output bits");
                        }
                        ioBitFound = true;
                        routeInputMasks[QuidoNo] = routeInputMasks[QuidoNo] | (((UInt128)1) << bb);
                    }
                }
            }
            outputsInitialized = false;
            runningOp = SelectedOp.None;

            // Each route-change request toggles the addressed bit, whether it is an output or an
            // input bit.
            Bridge.RouteChangeHandler += (sndr, args) =>
            {
                UInt128 mask = ((UInt128) 1) << args.BitNr;
                if ((benchModelRoute & mask) == 0)
                {
                    benchModelRoute |= mask;
                }
                else
                {
                    benchModelRoute &= ~mask;
                }
            };

            // DebugMode.None means outputs are really sent; any other level is logged as
            // simulated, and SendOutputs then only updates its bookkeeping.
            if (cbCfg.DebugLevel == DebugMode.None)
            {
                log.FatalFormat("{0} initialized: {1}", cbCfg.Name, this);
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", cbCfg.Name, this);
            }
        }

        /// <summary>
        /// Handles at most one queued telegram per module per tick, keyed by the module's Modbus
        /// address. It must run before RunDeviceAfter so the published route includes fresh inputs.
        /// </summary>
        public void RunDeviceBefore()
        {
            // process inputs
            for (int QuidoNo = 0; QuidoNo < quidosCount; QuidoNo++)
            {
                if (modbus.ReceivedTelegrams[modbusAddresses[QuidoNo]].Count > 0)
                {
                    byte[] telegram = modbus.ReceivedTelegrams[modbusAddresses[QuidoNo]].Dequeue();

                    // is it a name message?
                    if (telegram.Length >= 8 && telegram[1] == 17 && telegram[2] == telegram.Length - 5)
                    {
                        // Report Server ID reply (function 17): byte 2 counts the bytes between
                        // the header and the two CRC bytes. The ASCII text starts at byte 5 and
                        // ends before the CRC, hence length minus 7.
                        int nameLen = telegram.Length - 7;
                        byte address = telegram[3];
                        string devName = System.Text.Encoding.ASCII.GetString(telegram, 5, nameLen);
                        string msg = string.Format("Quido{0} detected: Address={1}, Message={2}", QuidoNo + 1, address, devName);
                        log.Warn(msg);
                    }

                    // is it an inputs message?
                    if (telegram.Length == 6 && telegram[1] == 2 && telegram[2] == telegram.Length - 5)
                    {
                        // Read Discrete Inputs reply (function 2) with one data byte, shifted to
                        // the module's input offset; only bits under the input mask are replaced.
                        // Example: offset 8, eight inputs and data 0x05 set route bits 8 and 10
                        // and clear bits 9 and 11 to 15.
                        UInt128 inputs = telegram[3];
                        benchModelRoute = (benchModelRoute & ~routeInputMasks[QuidoNo]) | ((inputs << offsetsInputs[QuidoNo]) & routeInputMasks[QuidoNo]);
                        string msg = string.Format("Quido{0} inputs: {1}", QuidoNo + 1, telegram[3].ToString("X2"));
                        log.Warn(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Must follow RunDeviceBefore each tick. The first call after Initialize gives every used
        /// module a full output write; afterwards each used module gets either an output write or
        /// an input request per tick, never both.
        /// </summary>
        public void RunDeviceAfter()
        {
            // process outputs
            if (!outputsInitialized)
            {
                SendAllOutputs(benchModelRoute);
                outputsInitialized = true;
            }
            else
            {
                for (int QuidoNo = 0; QuidoNo < quidosCount; QuidoNo++)
                {
                    if (quidoVariants[QuidoNo] != QuidoVariant.NotUsed)
                    {
                        // Outputs are rewritten when this module's slice of the route differs from
                        // what was last sent, or when at least 5 StateMachine.Time units have
                        // passed since the last write.
                        if ((currentOutputs & routeOutputMasks[QuidoNo]) != (benchModelRoute & routeOutputMasks[QuidoNo]) ||
                            (StateMachine.Time - lastStateMachineTimes[QuidoNo]) >= 5)
                        {
                            SendOutputs(QuidoNo, benchModelRoute, offsetsOutputs[QuidoNo]);
                        }
                        else
                        {
                            // No write is due, so the tick polls this module's inputs;
                            // RunDeviceBefore handles the reply on a later tick.
                            RequestInputs(QuidoNo);
                        }
                    }
                }
            }

            ProcessData.UpdateMeasuredValuesAndSetpoints();
            Bridge.OnStateMachineTick(this, new StateMachineTickEventArgs(benchModelRoute, ProcessData.MsrmntAvailableFlags,
                ProcessData.MeasuredValues, ProcessData.AltStrings, ProcessData.Setpoints, ProcessData.CustomBitmaps));
        }

        /// <summary>
        /// Writes zero to every used module's outputs, switching every output bit off regardless of
        /// valvesToInvert.
        /// </summary>
        public void StopDevice()
        {
            SendAllOutputs(0);
        }

        public void StopDevice2()
        {
        }


        private void RequestAllInputs()
        {
            for (int QuidoNo = 0; QuidoNo < quidosCount; QuidoNo++)
            {
                if (quidoVariants[QuidoNo] != QuidoVariant.NotUsed)
                {
                    RequestInputs(QuidoNo);
                }
            }
        }

        /// <summary>
        /// Read Discrete Inputs request (function 2) for InputsCount inputs starting at address 0.
        /// </summary>
        private void RequestInputs(int quidoIx)
        {
            byte address = (byte) modbusAddresses[quidoIx];
            byte function = 2;
            modbus.SendMessage(new byte[] {address, function, 0, 0, 0, (byte) InputsCount(quidoIx), 0, 0}, Name + (quidoIx + 1));
        }

        private void SendAllOutputs(UInt128 route)
        {
            for (int QuidoNo = 0; QuidoNo < quidosCount; QuidoNo++)
            {
                if (quidoVariants[QuidoNo] != QuidoVariant.NotUsed)
                {
                    SendOutputs(QuidoNo, route, offsetsOutputs[QuidoNo]);
                }
            }
        }

        /// <summary>
        /// Writes one module's slice of outputs, shifted down by offset, as a Write Multiple Coils
        /// request (function 0x0F) from coil 0. The coil count and byte count depend on the module
        /// variant. The bookkeeping after the switch runs even in simulated mode.
        /// </summary>
        private void SendOutputs(int quidoIx, UInt128 outputs, int offset)
        {
            if (cbCfg.DebugLevel == DebugMode.None)
            {
                byte address = (byte) modbusAddresses[quidoIx];
                byte function = 0x0F;
                // Low byte of the module's slice; the 16- and 32-output variants add the next one
                // or three bytes, taken at offset plus 8, 16 and 24.
                byte data0 = (byte) (outputs >> offset);
                switch (quidoVariants[quidoIx])
                {
                    case QuidoVariant.QuidoRS_4_4:
                        modbus.SendMessage(new byte[] {address, function,0,0,0,4,  1,data0,  0,0}, Name + (quidoIx + 1));
                        break;
                    case QuidoVariant.QuidoRS_8_8:
                        modbus.SendMessage(new byte[] {address, function,0,0,0,8,  1,data0,  0,0}, Name + (quidoIx + 1));
                        break;
                    case QuidoVariant.QuidoRS_2_16:
                        modbus.SendMessage(new byte[] {address, function,0,0,0,16, 2,data0, (byte) (outputs >> (offset + 8)), 0, 0}, Name + (quidoIx + 1));
                        break;
                    case QuidoVariant.QuidoRS_2_32:
                        modbus.SendMessage(new byte[] {address, function,0,0,0,32, 4,data0, (byte) (outputs >> (offset + 8)), (byte) (outputs >> (offset + 16)), (byte) (outputs >> (offset + 24)), 0, 0}, Name + (quidoIx + 1));
                        break;
                }
            }
            // Since & binds tighter than |, this replaces only this module's output bits of
            // currentOutputs with those of outputs.
            currentOutputs = currentOutputs & ~routeOutputMasks[quidoIx] | outputs & routeOutputMasks[quidoIx];
            lastStateMachineTimes[quidoIx] = StateMachine.Time;
        }

        /// <summary>
        /// Gives the input count per variant, and OutputsCount below gives the output count.
        /// NotUsed and any other variant give 0, which keeps such modules out of every mask.
        /// </summary>
        private int InputsCount(int quidoIx)
        {
            switch (quidoVariants[quidoIx])
            {
                case QuidoVariant.QuidoRS_4_4:
                    return 4;
                case QuidoVariant.QuidoRS_8_8:
                    return 8;
                case QuidoVariant.QuidoRS_2_16:
                    return 2;
                case QuidoVariant.QuidoRS_2_32:
                    return 2;
                default:
                    return 0;
            }
        }

        private int OutputsCount(int quidoIx)
        {
            switch (quidoVariants[quidoIx])
            {
                case QuidoVariant.QuidoRS_4_4:
                    return 4;
                case QuidoVariant.QuidoRS_8_8:
                    return 8;
                case QuidoVariant.QuidoRS_2_16:
                    return 16;
                case QuidoVariant.QuidoRS_2_32:
                    return 32;
                default:
                    return 0;
            }
        }

        public OutputPath Devices
        {
            get { return devices; }
            set { devices = value; }
        }

        public UInt128 Route
        {
            get { return benchModelRoute; }
        }

        public UInt64 DigitalInputs
        {
            get { return 0; }
        }

        public int FlowmeterId
        {
            get { return 0; }
        }

        /// <summary>
        /// Fixed values: this board reports no pulses or frequencies, and the WM overloads return
        /// the same value for any wmNr1.
        /// </summary>
        public double RefFrequency      { get { return 0.0; } }
        public int RefPulses            { get { return 0; } }
        public double TestTime          { get { return 1.0; } }
        public int RefPulsesWM(int wmNr1) { if (wmNr1 <= 0 || wmNr1 > ProcessData.WMsCount) return 0; return 0; }
        public int PulsesWM(int wmNr1) { if (wmNr1 <= 0 || wmNr1 > ProcessData.WMsCount) return 0; return 0; }
        public double TestTimeWM(int wmNr1) { if (wmNr1 <= 0 || wmNr1 > ProcessData.WMsCount) return 1.0; return 1.0; }

        public void ClearProcessValues()
        {
            SetActivity(Activity.Idle);
        }

        /// <summary>
        /// Returns the bits that changed, and close wins over open for the same valve. Example:
        /// with valvesToInvert 0b10 and route 0b10, opening bit 0 gives ((0b10^0b10)|0b01)&amp;~0 =
        /// 0b01, then ^0b10 = 0b11, so the change vector is 0b01.
        /// </summary>
        public UInt128 SetValves(UInt128 valvesToOpen, UInt128 valvesToClose, IList<BuiltIn.ValveEx.Valve> extendedValves)
        {
            UInt128 oldRoute = benchModelRoute;
            // XOR with valvesToInvert turns the physical route into logical open bits; the open
            // and close masks are applied there, and the second XOR turns the result back.
            benchModelRoute = ((benchModelRoute ^ valvesToInvert | valvesToOpen) & ~valvesToClose) ^ valvesToInvert;
            foreach (BuiltIn.ValveEx.Valve v in extendedValves)
            {
                // Extended valves adjust the route in place after the masks, so their changes are
                // part of the returned change vector.
                v.UpdateRoute(ref benchModelRoute);
            }
            log.DebugFormat("SetValves(x,x), new route = {0}", Utils.ToBin40((ulong)benchModelRoute));
            UInt128 changeVector = oldRoute ^ benchModelRoute;
            log.DebugFormat("{0}.SetValves({1}, {2}) returns {3}", Name, valvesToOpen.ToString("X"), valvesToClose.ToString("X"), changeVector.ToString("X"));
            return changeVector;
        }

        public IOperation SetValvesOp(IValve valveOpen, IValve valveClose)
        {
            IOperation op = new SetValvesOp(this, valveOpen, valveClose);
            log.DebugFormat("{0}.SetValvesOp(vO, vC) returns {1}", Name, op?.ToString() ?? "null");
            return op;
        }

        public IOperation SetValvesOp(IList<IValve> valvesOpen, IList<IValve> valvesClose)
        {
            IOperation op = new SetValvesOp(this, valvesOpen, valvesClose);
            log.DebugFormat("{0}.SetValvesOp(vlvsO, vlvsC) returns {1}", Name, op?.ToString() ?? "null");
            return op;
        }

        public IOperation OpenStartValveOp()
        {
            return OpenStartValveOp(null, null);
        }

        public IOperation OpenStartValveOp(DateTimeBox openTimeStamp, FloatBox switchTime)
        {
            // The log line dereferences devices.StartValve1, so Devices must be set before this is
            // called.
            IOperation op = new SetValvesOp(this, true, devices, openTimeStamp);
            log.DebugFormat("{0}.OpenStartValveOp({1}) returns {2}", Name, devices.StartValve1.Name, op?.ToString() ?? "null");
            return op;
        }

        public IOperation CloseStartValveOp()
        {
            return CloseStartValveOp(null, null);
        }

        public IOperation CloseStartValveOp(DateTimeBox closeTimeStamp, FloatBox switchTime)
        {
            IOperation op = new SetValvesOp(this, false, devices, closeTimeStamp);
            log.DebugFormat("{0}.CloseStartValveOp({1}) returns {2}", Name, devices.StartValve1.Name, op?.ToString() ?? "null");
            return op;
        }

        public float ValveOpenCloseTime
        {
            get { return 0.1f; }
        }

        public IOperation SetFlowOp(double reqrdFlowLo, double reqrdFlowHi, DoubleBox measuredFlow, int timeout)
        {
            return SetFlowOp(reqrdFlowLo, reqrdFlowHi, measuredFlow, timeout, 0);
        }

        /// <summary>
        /// Returns no new object: it stores the operator prompt and schedules SetFlow on this
        /// instance, which then acts as the operation. A second schedule before Start replaces the
        /// first.
        /// </summary>
        public IOperation SetFlowOp(double reqrdFlowLo, double reqrdFlowHi, DoubleBox measuredFlow, int timeout, int delay)
        {
            string reqrdFlowLoStr = reqrdFlowLo.ToString(Common.Utils.SignificantDigitsToFmt(reqrdFlowLo, 2));
            string reqrdFlowHiStr = reqrdFlowHi.ToString(Common.Utils.SignificantDigitsToFmt(reqrdFlowHi, 2));
            promptMsg = string.Format("Set flow measured by {0} withing {1} and {2} m3/h by regulation valve {3}", devices.FlowMeter.Name, reqrdFlowLoStr, reqrdFlowHiStr, devices.RegValve.Name);
            backColor = Color.LightSalmon;
            scheduledOp = SelectedOp.SetFlow;
            return this;
        }
        
        public IOperation StopFlowRegulationOp()
        {
            return new ReturnGivenEventOp(Event.FlowRegulationStopped);
        }

        public IOperation StandingStartStopTestOp(Test test, int pulsesCount, bool withDiverter)
        {
            // Stores the test whose Volume the QueryMeasurementEnd operation compares against, so
            // this must be called before that operation runs.
            currentTest = test;
            return new ReturnGivenEventOp(Event.TestInProgress);
        }

        public IOperation FlyingStartStopTestOp(Test test, double qFrom, double qTo, int pulsesCount)
        {
            return null;
        }

        public IOperation FlyingStartStopTestWithDivOp(Test test, double qFrom, double qTo, int pulsesCount, int massPulsesCount = 0, bool readDivTransition = true)
        {
            return null;
        }

        /// <summary>
        /// Like SetFlowOp, this schedules work on this instance and returns it.
        /// </summary>
        public IOperation QueryMeasurementEndOp()
        {
            scheduledOp = SelectedOp.QueryMeasurementEnd;
            return this;
        }

        public IOperation ReadDiverterTransitionOp(bool isStart, Statistics plotter, int batchNr, string testName, int repetition)
        {
            return null;
        }

        public void StopFlowControl(bool isFromUI, int rvId)
        {
        }

        public void StopAll(bool isFromUI)
        {
        }

        /// <summary>
        /// Called on the UI thread through Invoke from Start, with myRef set to this, so the form
        /// is created and shown on that thread.
        /// </summary>
        private void OpenFormDlg(PapouchCB myRef)
        {
            myRef.messageBoxForm = new MessageBoxForm(promptMsg, backColor);
            messageBoxForm.Show();
        }

        /// <summary>
        /// Throws unless an operation is scheduled and none is running, then moves it from
        /// scheduled to running. For SetFlow it waits until the main window's thread has opened the
        /// prompt, because Control.Invoke is synchronous.
        /// </summary>
        public void Start()
        {
            if (scheduledOp == SelectedOp.None || runningOp != SelectedOp.None)
            {
                throw new Exception("Sequence error");
            }
            runningOp = scheduledOp;
            scheduledOp = SelectedOp.None;
            if (runningOp == SelectedOp.SetFlow)
            {
                Program.MainWnd.Invoke(new MessageBoxFormDlgt(OpenFormDlg), this);
            }
        }

        /// <summary>
        /// Polled until it returns something other than Event.None.
        /// </summary>
        public Event Run()
        {
            if (runningOp == SelectedOp.SetFlow)
            {
                // opCompleted latches the result, so calls after the form reference is dropped
                // still return FlowReached without touching the form.
                if (opCompleted || messageBoxForm.Completed)
                {
                    opCompleted = true;
                    messageBoxForm = null;
                    return Event.FlowReached;
                }
            }
            else if (runningOp == SelectedOp.QueryMeasurementEnd)
            {
                if (opCompleted)
                {
                    return Event.TestCompleted;
                }
                // Mass counts as 0 when the scale is not an IScale. The test completes when the
                // mass gained since ProcessData.StartMass reaches the test volume: start 10.0,
                // volume 2.5 and scale 12.5 give 2.5 and TestCompleted.
                double actScaleMass = Devices.Scale is IScale ? ((IScale)Devices.Scale).Mass : 0.0;
                if (actScaleMass - ProcessData.StartMass.Val >= currentTest.Volume)
                {
                    opCompleted = true;
                    return Event.TestCompleted;
                }
            }
            return Event.None;
        }

        /// <summary>
        /// Closes a still-open prompt, then clears the running operation and the completion latch
        /// so a new operation can be started.
        /// </summary>
        public void Stop()
        {
            if (runningOp == SelectedOp.SetFlow && messageBoxForm != null)
            {
                messageBoxForm.OnCloseThisForm(this, null);
                messageBoxForm = null;
            }
            runningOp = SelectedOp.None;
            opCompleted = false;
        }


    }
}
