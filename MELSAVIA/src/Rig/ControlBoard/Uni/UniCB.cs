/*
 * Drives a serial-connected control board in one of three modes chosen by the configured debug
 * level: a real COM port, replay of hex byte lines from a file, or a simulation with no incoming
 * bytes. Each cycle, RunDeviceBefore gathers new bytes and keeps unparsed bytes for one extra
 * cycle. It recognizes four frame types by checksum and merges general data, UI toggles, digital
 * inputs and an emergency-stop edge into a 128-bit route. RunDeviceAfter then publishes the route
 * and measurements to the UI bridge, queues a route change when the masked outputs differ from the
 * last sent route, and writes one message built from the queued actions. The public command
 * methods and operation factories only enqueue actions or create operation objects. Initialize
 * must run before either cycle method, since it creates the action queue, masks and buffers they
 * use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;

using log4net;

using Dirichlet.Numerics;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Modbus.QuidoRS;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.UiBridge;

using Config.Entities;
using MELSAVIA.Rig.BuiltIn.ValveEx;
using SchematicDrawing;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
  /// <summary>
  /// Route bit layout as used here: the low 64 bits are the board outputs reported in Data.Vystupy,
  /// bits 64–79 go to the QuidoRS outputs, and digital inputs are ORed in from bit 80 upward.
  /// </summary>
  public class UniCB : ComponentBase, IAdvancedControlBoard
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(UniCB));

    /// <summary>
    /// Null when the component was built with another config type or with the parameterless
    /// constructor.
    /// </summary>
    readonly UniCBCfg cbCfg;
    /// <summary>
    /// Opened in Initialize in real-port mode and recreated or reopened by RunDeviceAfter when it
    /// is null or closed; null in the other modes.
    /// </summary>
    private SerialPort serialPort;
    /// <summary>
    /// Source of replay lines in FromFile mode, read one line per cycle.
    /// </summary>
    private TextReader textReader;

    //60 + 4 + 120 + 66 + 255 + 255         TransitionData divers: ToTank 60; AI 4 * 15; Diffs 66; CumFlowRate 255; CumDivState 255. This is maximum : 360 historical samples needed => 60 seconds
    //303 General data
    //1033 - ScopeAnalyzer data
    //303 - Switch counter data
    //255 - Diverter transition data
    private const int BUFFER_SIZE = 4000; 
    /// <summary>
    /// Scratch area for the bytes read in one cycle before they are appended to rcvdData.
    /// </summary>
    private byte[] buffer;
    /// <summary>
    /// Bytes received but not yet consumed by a recognized frame, oldest first; rcvdBytesCount is
    /// its used length.
    /// </summary>
    private byte[] rcvdData;
    /// <summary>
    /// Running byte sums over rcvdData, rebuilt every cycle from the current contents.
    /// </summary>
    private int[] cumulativeSums;
    private int rcvdBytesCount;
    private int age0BytesCount; //rcvdBytesCount = age1BytesCount + age0BytesCount
    private int age1BytesCount; //buffer[] - rcvdData[]

    //sending and not receiving board variables
    DateTime lastSentTime, lastReceivedTime;
    /// <summary>
    /// StateMachine.Time of the last recognized frame, used for the communication timeout in
    /// RunDeviceBefore.
    /// </summary>
    int lastRcvdStMTime;

    //Newly received data
    public GeneralData Data;
    
    //Newly received packets
    DivTransitionData divTransitionData;
    /// <summary>
    /// Last parsed frame of each type; cleared in Initialize and replaced whenever a newer frame of
    /// that type arrives.
    /// </summary>
    ScopeAnalyzerData scopeAnalyzerData;
    SwitchCountersData switchCounterData;

    //The activity that can be started simultaneously
    Activity activity;

    //sending board variables
    bool outputsInitialized;

    //Additional devices
    QuidoRS quidoRS;

    //Filters
    UInt128 routeMask, invInputsMask;

    //valves to invert 
    UInt128 valvesToInvert;

    //Route
    UInt128 displayedRoutePlusUI, bitsChangedByUI; //This is altered after the GUI loop.
    /// <summary>
    /// Route carried by the last sent ChangeRoute message; compared with the current route under
    /// routeMask to decide whether another change must be queued.
    /// </summary>
    UInt128 outputLatch;
    /// <summary>
    /// Current 128-bit route, written by both cycle methods and by SetValves, and published on
    /// every RunDeviceAfter.
    /// </summary>
    private UInt128 route;
    /// <summary>
    /// Pending board commands: command methods enqueue, and RunDeviceAfter drains non-conflicting
    /// ones into one message per cycle.
    /// </summary>
    private Queue<Action> actionQueue;

    //Emergency Stop
    bool isEmergencyStop;

    //Peripheries protocols
    private OutputPath devices;

    //Auxiliary
    StringBuilder altString = new StringBuilder();

    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    string comPort
    {
      get
      {
        // Port name from the configured number, for example 3 gives "COM3".
        return string.Format("COM{0}", cbCfg.ComPortNr);
      }
    }

    public Common.DivResolution DivResolution { get; set; }

    /// <summary>
    /// Milliseconds per diverter timing step, passed to the general and diverter frame parsers;
    /// Ms1, Ms4 and Ms8 map to 1, 4 and 8, and every other value falls to the default of 2.
    /// </summary>
    public int DivResolutionMs
    {
      get
      {

        switch (DivResolution)
        {
          case Common.DivResolution.Ms1:
            return 1;

          default: //Common.DivResolution.Ms2
            return 2;

          case Common.DivResolution.Ms4:
            return 4;

          case Common.DivResolution.Ms8:
            return 8;
        }
      }
    }

    /// <summary>
    /// Packs the configuration into the board's 16-bit config word: drain valve count shifted by 8,
    /// resolution enum shifted by 6, diverter count minus one shifted by 3, and regulating valve
    /// count minus four in the low bits. With 2 drain valves, (int)DivResolution of 1, 3 diverters
    /// and 6 regulating valves the value is 512 + 64 + 16 + 2 = 594.
    /// </summary>
    short config
    {
      get
      {
        return (short)((cbCfg.DrainValvesCount << 8) + (((int)DivResolution) << 6) + ((cbCfg.DivertersCount - 1) << 3) + cbCfg.RegValvesCount - 4);
      }
    }

    /// <summary>
    /// Leaves cbCfg and Data null; AltString then returns an empty string because it checks cbCfg.
    /// </summary>
    public UniCB()
    {
    }
    //constructor
    public UniCB(IComponentCfg cfg)
      : base(cfg)
    {
      cbCfg = cfg as UniCBCfg;
      this.Data = new GeneralData();
      log.Warn(this.ToString());
    }

    /// <summary>
    /// This method should be used for injecting unusual valves. It will take them into consideration when
    /// operating the RESTille valves.
    /// </summary>
    /// <param name="valvesToInvert">A mask of valves</param>
    public void SpecifyInvertedValves(UInt128 valvesToInvert)
    {
      // The mask is XORed with the board's reported outputs when the route is synchronized, and is
      // passed to the outbound message builder, so a set bit flips that valve's sense in both
      // directions.
      this.valvesToInvert = valvesToInvert;
    }

    public IDrawingItem DrawingItem
    {
      get
      {
        // The configuration object itself serves as the schematic drawing item.
        return cbCfg;
      }
    }

    public override void Initialize()
    {
      // Null when no component matches; an unresolved non-empty name is rejected later, in
      // real-port mode only.
      quidoRS = MelsaviaComponents.FindComponent(cbCfg.QuidoRS) as QuidoRS;

      //Peripheries protocols
      devices = new OutputPath(string.Empty, 0);

      //Action Queue
      actionQueue = new Queue<Action>();
      // The queue starts with a Stop action, so the first message sent after start-up is a stop.
      actionQueue.Enqueue(Action.Stop(false));

      //other
      outputsInitialized = false;
      divTransitionData = null;
      scopeAnalyzerData = null;
      switchCounterData = null;

      //Filters
      routeMask = (UInt128)(0xFF1EFFFF00UL);
      if (cbCfg.RelaysFInstalled) routeMask |= (UInt128)(0xFF0000000000UL);
      if (cbCfg.RelaysGInstalled) routeMask |= (UInt128)(0xFF000000000000UL);
      if (cbCfg.RelaysHInstalled) routeMask |= (UInt128)(0xFF00000000000000UL);
      if (cbCfg.RelaysIInstalled) routeMask |= (UInt128)0xffUL;

      // Each regulating valve beyond the fourth removes its two bits at 2*i from the mask; with 6
      // valves, i = 4 and 5 clear bits 8–11.
      for (int i = 4; i < cbCfg.RegValvesCount; ++i)
        routeMask &= ~((UInt128)0x03 << (2 * i));

      // Each diverter beyond the first removes bit 24 + i; with 3 diverters, bits 25 and 26 are
      // cleared.
      for (int i = 1; i < cbCfg.DivertersCount; ++i)
        routeMask &= ~((UInt128)(1UL) << (24 + i));

      // QuidoRS bits 64–79 take part in route-change detection only when the module was found.
      if (quidoRS != null) routeMask |= (UInt128)(0xFFFFUL) << 64;

      // Keeps route bits 0–79 and 120–127; RunDeviceBefore ANDs the route with it to clear bits
      // 80–119 before ORing in the inputs.
      invInputsMask = (UInt128)ulong.MaxValue
                    + ((UInt128)0xFFFFUL << 64)
                    + ((UInt128)0xFFUL << 120);

      //other
      lastRcvdStMTime = MELSAVIA.Rig.StateMachine.Time;
      lastSentTime = System.DateTime.Now;
      lastReceivedTime = System.DateTime.Now;

      // Each UI edit toggles one route bit. bitsChangedByUI records which bits were touched, and
      // displayedRoutePlusUI holds their new values. The cycle methods apply them under the same
      // lock. Two clicks on one bit before the next cycle toggle it back but leave the flag set,
      // so the bit is rewritten with its earlier value.
      Bridge.RouteChangeHandler += (object sndr, RouteChangeArgs args) =>
      {
        UInt128 mask = (UInt128)(1UL) << args.BitNr;
        lock (this)
        {
          bitsChangedByUI |= mask;
          displayedRoutePlusUI ^= mask;
        }
      };

      //serial port and buffers
      switch (cbCfg.DebugLevel)
      {
        // Real-hardware mode: allocate the receive buffers and open the port at 9600 baud, 8 data
        // bits, no parity and one stop bit.
        case Common.DebugMode.AlwaysNone:
          {
            buffer = new byte[BUFFER_SIZE];
            rcvdData = new byte[BUFFER_SIZE];
            cumulativeSums = new int[BUFFER_SIZE];
            rcvdBytesCount = 0;
            age0BytesCount = 0;
            age1BytesCount = 0;

            //open
            serialPort = new SerialPort(comPort, 9600, Parity.None, 8, StopBits.One);
            serialPort.DtrEnable = true;
            // The write timeout, in milliseconds, reuses the buffer size, giving 4000 ms.
            serialPort.WriteTimeout = BUFFER_SIZE;
            // Bytes received with a parity error are replaced by 255.
            serialPort.ParityReplace = 255;
            serialPort.Open();

            // The port is already open when an unresolved QuidoRS name aborts initialization here.
            if (!string.IsNullOrEmpty(cbCfg.QuidoRS) && quidoRS == null)
            {
              throw new Exception(string.Format("Cannot find Quido RS component named {0}", cbCfg.QuidoRS));
            }
            log.FatalFormat("{0} initialized, routeMask = {1}", this.Name, Utils.ToBin88(routeMask));
            break;
          }

        // Replay mode: each line of the fixed file supplies one cycle's bytes, and no port is
        // opened.
        case Common.DebugMode.FromFile:
          {
            buffer = new byte[BUFFER_SIZE];
            rcvdData = new byte[BUFFER_SIZE];
            cumulativeSums = new int[BUFFER_SIZE];
            rcvdBytesCount = 0;
            age0BytesCount = 0;
            age1BytesCount = 0;

            serialPort = null;
            try
            {
              textReader = new StreamReader("C:\\MELSAVIA\\Simulate\\unicbsim.txt");
            }
            catch (Exception)
            {
              // Any failure to open the file is rethrown as a plain Exception naming the file,
              // without the inner exception.
              throw new Exception("Missing file C:\\MELSAVIA\\Simulate\\unicbsim.txt");
            }

            log.FatalFormat("{0} in replay mode, routeMask = {1}", this.Name, Utils.ToBin88(routeMask));
            break;
          }

        // Any other debug level allocates no buffers and opens no port; RunDeviceBefore then skips
        // all parsing and only merges UI changes and the Data inputs into the route.
        default:
          {
            //nothing to be sent nor received
            serialPort = null;
            log.FatalFormat("{0} simulated: {1}", this.Name, this.ToString());
            break;
          }
      }
    }

    /// <summary>
    /// First half of the cycle: ingests bytes, parses frames, then rebuilds the route from the
    /// board outputs, UI toggles and digital inputs, and raises Stop on an emergency-stop edge.
    /// </summary>
    public void RunDeviceBefore()
    {
      // Only a parsed general frame lets the board's reported outputs overwrite the low route bits
      // this cycle.
      bool isGeneralDataReceived = false;
      // && binds tighter than ||, so parsing runs in real mode with an open port, or in replay
      // mode regardless of the port.
      if (cbCfg.DebugLevel == Common.DebugMode.AlwaysNone && serialPort != null && serialPort.IsOpen || cbCfg.DebugLevel == Common.DebugMode.FromFile)
        {
          //the buffer content from the previous cycle becomes the content from two cycles ago...
          int oldAge1BytesCount = age1BytesCount;

          //Read new data from the port
          age1BytesCount = age0BytesCount;
          if (cbCfg.DebugLevel == Common.DebugMode.AlwaysNone)
          {
            // Reads no more than is pending and no more than BUFFER_SIZE; Read returns the count
            // actually copied.
            age0BytesCount = serialPort.BytesToRead;
            if (age0BytesCount > 0)
              age0BytesCount = serialPort.Read(buffer, 0, Math.Min(age0BytesCount, BUFFER_SIZE));
          }
          else if (cbCfg.DebugLevel == Common.DebugMode.FromFile)
          {
            age0BytesCount = 0;
            // ReadLine returns null at end of file, leaving zero new bytes; otherwise each
            // space-separated token is parsed as one hexadecimal byte.
            string line = textReader.ReadLine();
            if (line != null)
              foreach (string s in line.Split(' '))
                buffer[age0BytesCount++] = Convert.ToByte(s, 16);
          }
          else
          {
            age0BytesCount = 0;
          }

          // sbt collects the hex dump, and sb collects frame captions padded to line up beneath it
          // in the log.
          StringBuilder sbt = new StringBuilder();
          StringBuilder sb = new StringBuilder();

            // Header counts are bytes held, minus old bytes dropped, plus new bytes, equalling the
            // total; 8 held, 3 dropped and 10 new read "8-3+10=15 bytes:".
            string oldDataString = string.Format("{0}-{1}+{2}={3} bytes:", rcvdBytesCount, oldAge1BytesCount, age0BytesCount, rcvdBytesCount - oldAge1BytesCount + age0BytesCount);
          sbt.Append(oldDataString);
          for (int i = 0; i < oldDataString.Length; i++)
            sb.Append(" ");

          //substitute the old frames (age > 1 cycle) by the last frame
          for (int i = 0; i < age1BytesCount; i++)
          {
            // Unconsumed bytes from two cycles ago (oldAge1BytesCount) are dropped and the
            // previous cycle's leftovers move to the front, so an incomplete frame survives only
            // one extra cycle. With age1 = 3 and age0 = 5 left over, the next cycle drops the
            // first 3 and keeps 5.
            rcvdData[i] = rcvdData[oldAge1BytesCount + i];
            sbt.Append(string.Format(" {0:X2}", rcvdData[i]));
          }
          // rcvdBytesCount now equals the new age1BytesCount.
          rcvdBytesCount -= oldAge1BytesCount;
          //add the new bytes
          for (int i = 0; i < age0BytesCount && rcvdBytesCount < BUFFER_SIZE; i++)
          {
            // New bytes are appended after the kept ones; appending stops once rcvdData is full.
            rcvdData[rcvdBytesCount] = buffer[i];
            sbt.Append(string.Format(" {0:X2}", buffer[i]));
            ++rcvdBytesCount;
          }

          //compute the cumulative sums
          int sum = 0;            //nevyuzita informace pokud some != 0
          // Prefix sums: cumulativeSums[i] is the sum of rcvdData[0..i], so the sum of any range
          // is the difference of two entries. The array is passed to every FrameFitsData check.
          for (int i = 0; i < rcvdBytesCount; i++)
          {
            sum += rcvdData[i];
            cumulativeSums[i] = sum;
          }

          //analyze the received data
          int pos = 0;
          // End offset of the last recognized frame. Bytes before it, including skipped
          // unrecognized ones, are discarded after the loop.
          int consumedBytes = 0;
          // A match at pos advances by that frame type's MessageLen; otherwise pos moves one byte
          // ahead. The do-while makes one pass even when no bytes are held.
          do
          {
            bool someDataReceived = false;

            //Not all data have to be sent with every packet. The data are recognized by checksum and appropriately save.
            if (ScopeAnalyzerData.FrameFitsData(rcvdData, cumulativeSums, rcvdBytesCount, pos)) //I must do it in this order, since the classes have similar checksums
            {
              scopeAnalyzerData = ScopeAnalyzerData.GetData(rcvdData, pos);
              sb.Append(ScopeAnalyzerData.Caption());
              pos += ScopeAnalyzerData.MessageLen;
              someDataReceived = true;
            }
            else if (GeneralData.FrameFitsData(rcvdData, cumulativeSums, rcvdBytesCount, pos))
            {
              isGeneralDataReceived = true;
              // General data is merged into the persistent Data object rather than replacing it.
              this.Data.UpdateData(rcvdData, pos, DivResolutionMs);
              sb.Append(GeneralData.Caption());
              pos += GeneralData.MessageLen;
              someDataReceived = true;
            }
            else if (SwitchCountersData.FrameFitsData(rcvdData, cumulativeSums, rcvdBytesCount, pos))
            {
              switchCounterData = SwitchCountersData.GetData(rcvdData, pos);
              sb.Append(SwitchCountersData.Caption());
              pos += SwitchCountersData.MessageLen;
              someDataReceived = true;
            }
            else if (DivTransitionData.FrameFitsData(rcvdData, cumulativeSums, rcvdBytesCount, pos))
            {
              divTransitionData = DivTransitionData.GetData(rcvdData, pos, DivResolutionMs);
              sb.Append(DivTransitionData.Caption());
              pos += DivTransitionData.MessageLen;
              someDataReceived = true;
            }

            if (someDataReceived)
            {
              consumedBytes = pos;
              // A recognized frame restarts the communication timeout.
              lastRcvdStMTime = MELSAVIA.Rig.StateMachine.Time;
              lastReceivedTime = System.DateTime.Now;
            }
            else
            {
              sb.Append("   ");
              // Three spaces keep the captions aligned with the " XX" columns of the hex dump.
              ++pos;
            }
          } while (pos < rcvdBytesCount);

          //The received packets may have different sizes so it is not guaranteed that the complete buffer was consumed
          log.Debug(sb.ToString());
          log.Debug(sbt.ToString());
          // The unconsumed tail moves to the front of rcvdData.
          for (int i = consumedBytes; i < rcvdBytesCount; i++)
            rcvdData[i - consumedBytes] = rcvdData[i];
          rcvdBytesCount -= consumedBytes;
          // Consumed bytes are taken from the older age first. With age1 = 5, age0 = 10 and 8
          // consumed, age1 becomes 0 and age0 becomes 7, keeping rcvdBytesCount equal to their
          // sum.
          if (consumedBytes <= age1BytesCount)
            age1BytesCount -= consumedBytes;
          else
          {
            age0BytesCount -= consumedBytes - age1BytesCount;
            age1BytesCount = 0;
          }
        }

      // The lock is shared with the UI route-change handler. When a general frame arrived, the low
      // 64 bits take Data.Vystupy, the high 64 bits are kept, and the whole value is XORed with
      // valvesToInvert.
      lock (this)
      {
        //Synchronize Route
        if (isGeneralDataReceived)
          route = ((route & ((UInt128)ulong.MaxValue << 64)) + (UInt128)(this.Data.Vystupy)) ^ valvesToInvert;
        // Pending UI toggles override the board's values unless the UI is blocked, in which case
        // they stay pending until RunDeviceAfter.
        if (!this.IsUIBlocked && bitsChangedByUI != 0)
        {
          route = (route & ~bitsChangedByUI) + (displayedRoutePlusUI & bitsChangedByUI);
          bitsChangedByUI = 0;
        }
      }
      // Inputs are ORed in from bit 80; input bits that would land above bit 127 are lost in the
      // shift.
      route &= invInputsMask;
      route |= (UInt128)this.Data.Vstupy << 80;
      // Real mode only: 5 or more StateMachine.Time units without a recognized frame set the route
      // bit numbered cbCfg.BitNr.
      if (cbCfg.DebugLevel == Common.DebugMode.AlwaysNone)
        if (MELSAVIA.Rig.StateMachine.Time - lastRcvdStMTime >= 5)
          route |= (UInt128)(1UL) << cbCfg.BitNr;

      // A cleared bit 16 of the inputs counts as pressed. Stop is sent to the bench only on the
      // transition into the pressed state, not on every cycle it stays pressed.
      bool isEmergStopPressed = (this.Data.Vstupy & 0x10000UL) == 0;
      if (isEmergStopPressed && !isEmergencyStop)
      {
        Bridge.Ui2Bench(UI2BenchCmd.Stop);
      }
      isEmergencyStop = isEmergStopPressed;
      log.DebugFormat("Route synced with RRoute and UI changes, new route = {0}", Utils.ToBin88(route));
    }

    /// <summary>
    /// Second half of the cycle: publishes state, keeps the port open, queues route changes and
    /// sends at most one message.
    /// </summary>
    public void RunDeviceAfter()
    {
      lock (this)
      {
        if (!this.IsUIBlocked && bitsChangedByUI != 0)
        {
          route = (route & ~bitsChangedByUI)
                + (displayedRoutePlusUI & bitsChangedByUI);
          bitsChangedByUI = 0;
        }
        // The display baseline is reset to the route. Pending toggles are cleared even while the
        // UI is blocked, so edits made then are discarded.
        displayedRoutePlusUI = route;
        bitsChangedByUI = 0;
      }

      // Process values are refreshed before the tick event carries them and the route to the
      // bridge.
      ProcessData.UpdateMeasuredValuesAndSetpoints();
      Bridge.OnStateMachineTick(this, new StateMachineTickEventArgs(route
                                                                  , ProcessData.MsrmntAvailableFlags
                                                                  , ProcessData.MeasuredValues
                                                                  , ProcessData.AltStrings
                                                                  , ProcessData.Setpoints
                                                                  , ProcessData.CustomBitmaps));

      // Real-mode reconnect: create the port if it is null and try to open it. On failure the rest
      // of the cycle is skipped, and the queue waits for a later cycle.
      if (cbCfg.DebugLevel == Common.DebugMode.AlwaysNone)
        if (serialPort == null || !serialPort.IsOpen)
          try
          {
            if (serialPort == null)
              serialPort = new SerialPort(comPort, 9600, Parity.None, 8, StopBits.One);
            serialPort.DtrEnable = true;
            serialPort.WriteTimeout = BUFFER_SIZE;
            serialPort.ParityReplace = 255;
            serialPort.Open();
          }
          catch (Exception)
          {
            return;
          }

      if (quidoRS != null)
      {
        // Route bits 64–79 are sent to the QuidoRS module on every cycle that reaches this point.
        quidoRS.SetOutputs((route >> 64) & 0xffffu);
      }

      // A route change is needed before the first ChangeRoute message is sent, or when the masked
      // bits differ from the latch; bits outside routeMask never trigger a send.
      if (!outputsInitialized || (outputLatch & routeMask) != (route & routeMask))
      {
        // If a ChangeRoute is already pending, it is updated to the current route instead of
        // queuing another; a second one is logged as an error and left unchanged.
        IEnumerable<Action> act = from x in actionQueue where x.ActionId == ActionID.ChangeRoute select x;
        bool isChangeRouteEnqueued = false;
        foreach (Action a in act)
        {
          if (isChangeRouteEnqueued)
          {
            log.ErrorFormat("ChangeRoute  !!!  TWO actions of the same type in the queue");
            break;
          }
          else
            isChangeRouteEnqueued = true;

          a.Route = route;
          log.InfoFormat("ChangeRoute(route={0:X})  ...  an action in the queue modified", route);
        }
        if (!isChangeRouteEnqueued)
        {
          // The cast to ulong keeps only the low 64 route bits.
          actionQueue.Enqueue(Action.ChangeRoute(false, (ulong)route));
          log.InfoFormat("ChangeRoute(route={0:X})  ...  a new action enqueued", (ulong)route);
        }
        foreach (Action a in actionQueue)
        {
          log.DebugFormat("   {0}", a);
        }
      }

      // The action returned from the queue is encoded with the config word and the low 64 bits of
      // valvesToInvert; a null or empty message means nothing is sent this cycle.
      Action action = Action.FetchNonConflictingActions(actionQueue, false);
      byte[] msgData = OutputMessage.GetMessage(action, config, (ulong)valvesToInvert);
      if (msgData != null && msgData.Length != 0)
      {
        // ActionId is tested as flags, so one action can carry both a route change and a test
        // start.
        if ((action.ActionId & ActionID.ChangeRoute) != 0)
        {
          outputsInitialized = true;
          outputLatch = action.Route;
          // Without a real board, the outputs are echoed from the sent route with the inversion
          // reapplied, so the next route sync sees the commanded state.
          if (cbCfg.DebugLevel != Common.DebugMode.AlwaysNone)
          {
            this.Data.Vystupy = (ulong)(action.Route ^ valvesToInvert);
          }
        }
        if ((action.ActionId & ActionID.StartTest) != 0)
        {
          this.Data.RestartReadingOfWMPulses = true;
        }

        //Serial Port
        if (cbCfg.DebugLevel == Common.DebugMode.AlwaysNone)
        {
          // Only real mode writes to the port; the other modes just log the message.
          serialPort.Write(msgData, 0, msgData.Length);
          lastSentTime = System.DateTime.Now;
        }

        log.Debug("                        " + OutputMessage.Caption());
        // In non-real modes lastSentTime keeps its value from Initialize, so the logged time does
        // not advance.
        log.Debug(Common.Telegram.LogTelegram("Sent " + lastSentTime.ToString("HH:mm:ss") + ": ", msgData, 0, -1));
      }

      log.DebugFormat("   Queue content:");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    /// <summary>
    /// Closes and drops the port; in real mode the next RunDeviceAfter creates and opens a new one.
    /// </summary>
    public void StopDevice()
    {
        if (serialPort != null) serialPort.Close();
        serialPort = null;
    }

    public void StopDevice2()
    {
    }

    /// <summary>
    /// Only the activity is reset to Idle; Data and the route are untouched.
    /// </summary>
    public void ClearProcessValues()
    {
      SetActivity(Activity.Idle);
    }

    public Activity Activity
    {
      get
      {
        return activity;
      }
    }

    public void SetActivity(Activity a)
    {
      activity = a;
    }

    public int FlowmeterId
    {
      // The flowmeter id is the low three bits of State, giving 0–7.
      get { return (int)(this.Data.State & 0x07UL); }
    }

    public UInt64 DigitalInputs
    {
      get { return this.Data.Vstupy; }
    }
    public Int16 AnalogInput(int channel)
    {
      // Returns 0 when no analog data has arrived or the channel is out of range.
      return (this.Data.AnalogInput != null &&
              0 <= channel && channel < this.Data.AnalogInput.Length) ? this.Data.AnalogInput[channel] : (Int16)0;
    }

    public UInt128 Route
    {
      get { return route; }
    }

    public bool IsUIBlocked { get; set; }

    public UInt64 State
    {
      get { return this.Data.State; }
    }

    /// <summary>
    /// Meter numbers start at 1; 0 and numbers beyond the array return 0. The two getters below
    /// follow the same rule.
    /// </summary>
    public double TestTimeWM(int wmNr1)
    {
      return (1 <= wmNr1 && wmNr1 < this.Data.ImpulseTime.Length) ? this.Data.ImpulseTime[wmNr1] : 0.0;
    }

    public int RefPulsesWM(int wmNr1)
    {
      return (1 <= wmNr1 && wmNr1 < this.Data.EtPulses.Length) ? this.Data.EtPulses[wmNr1] : 0;
    }

    public int PulsesWM(int wmNr1)
    {
      return (1 <= wmNr1 && wmNr1 < this.Data.WMeterPuls.Length) ? this.Data.WMeterPuls[wmNr1] : 0;
    }

    /// <summary>
    /// These read slots 0–3 of ReferenceFreq directly.
    /// </summary>
    public double RefFrequency { get { return this.Data.ReferenceFreq[0]; } }
    public double RefFrequency1 { get { return this.Data.ReferenceFreq[1]; } }
    public double RefFrequency2 { get { return this.Data.ReferenceFreq[2]; } }
    public double RefFrequency3 { get { return this.Data.ReferenceFreq[3]; } }

    public int RefPulses { get { return this.Data.EtPulses[0]; } }
    /// <summary>
    /// Channel 1 is derived as total reference pulses minus channels 2 and 3; for example, 1000 −
    /// 300 − 200 = 500.
    /// </summary>
    public int RefPulses1 { get { return this.Data.EtPulses[0] - this.Data.EtPulses2 - this.Data.EtPulses3; } }
    public int RefPulses2 { get { return this.Data.EtPulses2; } }
    public int RefPulses3 { get { return this.Data.EtPulses3; } }
    public int MassRefPulses { get { return this.Data.EtPulsesK; } }

    //In fact this.TestTime = this.Data.Ttime  // No need to compute the sum
    public double TestTime { get { return this.Data.Ttime; } }
    public float ValveOpenCloseTime { get; set; }

    /// <summary>
    /// Initialize creates an empty OutputPath; this setter replaces it, and the flow and test
    /// operations read it.
    /// </summary>
    public OutputPath Devices
    {
      get { return devices; }
      set { devices = value; }
    }
    IFlowMeter flowMeter
    {
      get { return devices.FlowMeter; }
    }
    IRegValve regValve
    {
      get { return devices.RegValve; }
    }
    IDiverter diverter
    {
      get { return devices.Diverter; }
    }

    //Conctrol board Operations
    public UInt128 SetValves(UInt128 valvesToOpen, UInt128 valvesToClose, IList<Valve> logicalFnValves)
    {
      // Close wins when a bit is in both masks, and then each logical valve may rewrite the route
      // by reference. The result is the set of changed bits: route 0101, open 0010 and close 0100
      // give route 0011 and return 0110.
      UInt128 valvesBefore = route;
      route = (route | valvesToOpen) & ~valvesToClose;
      //set the physically isolated valves

      foreach (Valve lfv in logicalFnValves)
        lfv.UpdateRoute(ref route);

      // Logs the route shifted down by 8 bits.
      log.DebugFormat("SetValves(x,x), new route = {0}", Utils.ToBin40((ulong)route >> 8));
      UInt128 valvesChanged = valvesBefore ^ route;
      log.DebugFormat("{0}.SetValves({1}, {2}) returns {3}", Name, valvesToOpen.ToString("X"), valvesToClose.ToString("X"), valvesChanged.ToString("X"));
      return valvesChanged;
    }

    public IOperation SetFlowOp(double flowLimLo, double flowLimHi, DoubleBox measuredFlow, int timeout)
    {
      return this.SetFlowOp(flowLimLo, flowLimHi, measuredFlow, timeout, 0);
    }
    public IOperation SetFlowOp(double flowLimLo, double flowLimHi, DoubleBox measuredFlow, int timeout, int delay)
    {
      // Flow regulation is delegated to the regulating valve in Devices, using its flowmeter.
      return Devices.RegValve.SetFlowOp(Devices.FlowMeter, flowLimLo, flowLimHi, measuredFlow, timeout, delay);
    }
    public IOperation StopFlowRegulationOp()
    {
      // Enqueues a Stop immediately and returns an operation that yields FlowRegulationStopped.
      StopAll(false);
      return new MELSAVIA.Rig.Operations.ReturnGivenEventOp(Event.FlowRegulationStopped);
    }
    public IOperation StandingStartStopTestOp(Test test, int pulsesCount, bool withDiverter)
    {
      // The test argument is not passed on to the operation.
      return new StandingStartStopTestOp(this, this.devices, pulsesCount, withDiverter);
    }
    public IOperation FlyingStartStopTestOp(Test test
                                          , double qFrom
                                          , double qTo
                                          , int pulsesCount
                                          , bool withDiverter = false
                                          , bool isDelayedStart = false
                                          , bool isProlonged = false
                                          , int massPulsesCount = 0
                                          , bool readDivTransition = false
                                          , Statistics plotterStart = null
                                          , Statistics plotterEnd = null)
    {
      return new FlyingStartStopTestOp(this, this.devices, qFrom, qTo, pulsesCount, withDiverter, isDelayedStart, isProlonged, massPulsesCount, readDivTransition, plotterStart, plotterEnd);
    }
    public IOperation QueryMeasurementEndOp()
    {
      // Returns null instead of an operation; StopPreviousOp below does the same.
      return null;
    }
    public IOperation StopPreviousOp()
    {
      return null;
    }
    public IOperation SetValvesOp(IValve valveOpen, IValve valveClose)
    {
      return new MELSAVIA.Rig.BuiltIn.SetValvesOp(this, valveOpen, valveClose);
    }
    public IOperation SetValvesOp(IList<IValve> valvesOpen, IList<IValve> valvesClose)
    {
      return new MELSAVIA.Rig.BuiltIn.SetValvesOp(this, valvesOpen, valvesClose);
    }
    public IOperation OpenStartValveOp()
    {
      return this.OpenStartValveOp(null, null);
    }
    public IOperation OpenStartValveOp(DateTimeBox openTimeStamp, FloatBox switchTime)
    {
      // true selects opening the start valve; CloseStartValveOp passes false.
      return new MELSAVIA.Rig.BuiltIn.SetValvesOp(this, true, devices, openTimeStamp, switchTime);
    }
    public IOperation CloseStartValveOp()
    {
      return this.CloseStartValveOp(null, null);
    }
    public IOperation CloseStartValveOp(DateTimeBox closeTimeStamp, FloatBox switchTime)
    {
      return new MELSAVIA.Rig.BuiltIn.SetValvesOp(this, false, devices, closeTimeStamp, switchTime);
    }

    //Sample Operations---Start

    public void MeasureFlow(bool isFromUI, int flowMeterId)
    {
      // Commands from the UI are ignored while IsUIBlocked, but program calls always enqueue;
      // every command method below applies the same rule.
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.MeasureFlow(isFromUI, flowMeterId));

      log.InfoFormat("Enqueue( MeasureFlow(fm={0}) )", flowMeterId);
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void SetFlow(bool isFromUI, int regVId, double freqLo, double freqHi)
    {
      if (this.IsUIBlocked && isFromUI) return;

      // The PID coefficient is rounded to the nearest integer before it is queued.
      actionQueue.Enqueue(Action.SetFlow(isFromUI, regVId, freqLo, freqHi, Convert.ToInt32(Math.Round(Devices.PidCoef)), 200));
      log.InfoFormat("Enqueue( SetFlow(rv={0}, fLo={1}, fHi={2}, pid={3}) )", regVId, freqLo, freqHi, Convert.ToInt32(Math.Round(Devices.PidCoef)));
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void StartTest(bool isFromUI, int flowMId, int divId, int divThreshold, bool isSyncMethod, bool isDivUsed, bool isDelayedStart, bool isStartStop, bool isProlonged, int totalPulsesCount, int massPulsesCount = -1)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.StartTest(isFromUI, flowMId, divId, divThreshold, isSyncMethod, isDivUsed, isDelayedStart, isStartStop, isProlonged, totalPulsesCount, massPulsesCount));
      log.InfoFormat("Enqueue( StartTest(fm={0}, div={1}, Sync={2}, withDiv={3}, s/s={4}, prolonged={5} pulsesCount={6} massPulsesCount={7}) )", flowMId, divId, isSyncMethod, isDivUsed, isStartStop, isProlonged, totalPulsesCount, massPulsesCount);
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void StopFlowControl(bool isFromUI, int regVId)
    {
      if (this.IsUIBlocked && isFromUI) return;

      // Ids below 9 stop the valve, and id 9 instead moves to the position in StavDA[0]; higher
      // ids enqueue nothing and only log the queue.
      if (regVId < 9)
      {
        actionQueue.Enqueue(Action.RegVlvStop(isFromUI, regVId));
        log.InfoFormat("Enqueue( RegVlvStop(rv={0}) )", regVId);
      }
      else if (regVId == 9)
      {
        int lo = this.Data.StavDA[0];
        actionQueue.Enqueue(Action.RegVlvMoveToPos(isFromUI, regVId, lo, -1));
        log.InfoFormat("Enqueue( RegVlvMoveToPos(rv={0}, positionLo={1}) )", regVId, lo);
      }
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void StopAll(bool isFromUI)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.Stop(isFromUI));
      log.InfoFormat("Enqueue( Stop() )");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void RegVlvIncrMove(bool isFromUI, int regVId, double time)
    {
      // Ids of 9 and above are ignored here.
      if (this.IsUIBlocked && isFromUI || regVId >= 9) return;

      Action newAction = Action.RegVlvIncrMove(isFromUI, regVId, time);

      // Repeated increments for the same valve merge into the pending action by adding RVMovePar1
      // and RVMovePar2, so many small moves become one queued move.
      IEnumerable<Action> act = from x in actionQueue where x.ActionId == ActionID.RegVlvIncrMove && x.RegVId == newAction.RegVId select x;
      bool isIncrMoveEnqueued = false;
      foreach (Action a in act)
      {
        if (isIncrMoveEnqueued)
        {
          log.ErrorFormat("RegVlvIncrMove  !!!  TWO actions of the same type in the queue");
          break;
        }

        a.RVMovePar1 += newAction.RVMovePar1;
        a.RVMovePar2 += newAction.RVMovePar2;
        isIncrMoveEnqueued = true;
        log.InfoFormat("RegVlvIncrMove(UI={0}, RV={1}, time={2})  ...  an action in the queue modified", isFromUI, regVId, time);
      }
      if (!isIncrMoveEnqueued)
      {
        actionQueue.Enqueue(newAction);
        log.InfoFormat("RegVlvIncrMove(UI={0}, RV={1}, time={2})  ...  a new action enqueued", isFromUI, regVId, time);
      }
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void RegVlvMoveToPos(bool isFromUI, int regVId, int adcValLo, int adcValHi = -1)
    {
      // Ids up to 9 are accepted here, one more than RegVlvIncrMove allows.
      if (this.IsUIBlocked && isFromUI || regVId > 9) return;

      actionQueue.Enqueue(Action.RegVlvMoveToPos(isFromUI, regVId, adcValLo, adcValHi));
      log.InfoFormat("Enqueue( RegVlvMoveToPos(rv={0}, positionLo={1}, positionHi={2}) )", regVId, adcValLo, adcValHi);
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void SwitchDiverter(bool isFromUI, int divNr1, bool toTank)
    {
      if (this.IsUIBlocked && isFromUI) return;

      if (toTank)
      {
        // Switching to the tank is sent as a StartTest on flowmeter 0 with the diverter used and
        // int.MaxValue pulses; switching back is a Stop.
        actionQueue.Enqueue(Action.StartTest(isFromUI, 0, divNr1, 127, true, true, false, false, false, int.MaxValue, 0));
      }
      else
      {
        actionQueue.Enqueue(Action.Stop(isFromUI));
      }
      log.InfoFormat("Enqueue( SwitchDiverter(div#={0}, toTank={1}) )", divNr1, toTank);
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void DelayStartOrStop(bool isFromUI)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.DelayStartOrStop(isFromUI));
      log.InfoFormat("Enqueue( DelayStartOrStop() )");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void GetDiverterTransitionData(bool isFromUI, Diverter diverter, bool toTank, Statistics plotter = null)
    {
      if (this.IsUIBlocked && isFromUI) return;

      // Static settings on DivTransitionData are set before the request is queued, with an
      // association deadline 5 StateMachine.Time units ahead; a later call overwrites them.
      DivTransitionData.Diverter = diverter;
      DivTransitionData.ToTank = toTank;
      DivTransitionData.Plotter = plotter;
      DivTransitionData.DiverterAssociationValidUntil = MELSAVIA.Rig.StateMachine.Time + 5;

      actionQueue.Enqueue(Action.GetDiverterTransitionData(isFromUI));
      log.InfoFormat("Enqueue( GetDiverterTransitionData(div#={0}, toTank={1}) )", diverter.DiverterNr, toTank);
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void GetScopeAnalyzerData(bool isFromUI)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.GetScopeAnalyzerData(isFromUI));
      log.InfoFormat("Enqueue( GetScopeAnalyzerData() )");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void ResetScopeAnalyzer(bool isFromUI)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.ResetScopeAnalyzer(isFromUI));
      log.InfoFormat("Enqueue( ResetScopeAnalyzer() )");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    public void GetSwitchCounterData(bool isFromUI)
    {
      if (this.IsUIBlocked && isFromUI) return;

      actionQueue.Enqueue(Action.GetSwitchCounterData(isFromUI));
      log.InfoFormat("Enqueue( GetSwitchCounterData() )");
      foreach (Action a in actionQueue)
      {
        log.DebugFormat("   {0}", a);
      }
    }

    /// <summary>
    /// Empty; the arguments are ignored.
    /// </summary>
    public void SetFiltersPidShortPulses(int[] filters, float pidCoef, int shortPulses)
    {

    }
    //Sample Operations---End

    public bool MsrmntAvailable
    {
      get
      {
        return true;
      }
    }

    public double MeasuredVal
    {
      get
      {
        // Always 0.
        return 0;
      }
    }

    public string AltString
    {
      get
      {
        // Status text is built only when ShowState is set, and the same StringBuilder is reused on
        // every call.
        if (cbCfg != null && cbCfg.ShowState)
        {
          altString.Clear();
          // State is shown as bits 48–55, 40–47 and 32–39 in decimal, then the low 32 bits as at
          // least six hex digits.
          altString.AppendFormat("State: {0}.{1}.{2}.{3}\n", this.State >> 48 & 0xFF, this.State >> 40 & 0xFF, this.State >> 32 & 0xFF, Convert.ToUInt32(this.State & 0xFFFFFFFF).ToString("X6"));
          altString.AppendFormat("DI: {0}\n", Utils.ToBin40(DigitalInputs));
          // DO shows the route shifted down by 8 bits.
          altString.AppendFormat("DO: {0}\n", Utils.ToBin40((ulong)Route >> 8));
          altString.AppendFormat("AI0: {0:D3}  AI1: {1:D3}  AI2: {2:D3}  AI3: {3:D3}  AI4: {4:D3}  AI5: {5:D3}\n", AnalogInput(0), AnalogInput(1), AnalogInput(2), AnalogInput(3), AnalogInput(4), AnalogInput(5));
          altString.AppendFormat("AI8: {0:D3}  AI9: {1:D3}  AI10: {2:D3}  AI11: {3:D3}\n", AnalogInput(8), AnalogInput(9), AnalogInput(10), AnalogInput(11));
          altString.AppendFormat("Frequency: {0:F1} Hz  Pulses: {1}", RefFrequency, RefPulses);
          return (altString.ToString());
        }
        else
          return (string.Empty);
      }
    }

  }
}
