/*
 * Reads text telegrams from one opto head on a serial port, buffers them, and turns them into
 * start and end volumes, timestamps and calibration factors for a meter under test. The rig calls
 * RunDeviceBefore every cycle, which parses whatever bytes arrived; Start, Run and Stop bracket
 * one test and switch the stream between Flush (telegrams only feed flow direction detection) and
 * ProcessAndSave (telegrams are also stored). Stop marks the start and end telegrams, smooths the
 * reference flow, writes the telegrams to a dated text file and sets error bits in ResultCode.
 * Start, Run, the stopping step of Stop and the parser all lock the instance, so the per-cycle
 * reader and the test sequence do not interleave on the buffer. Session results live in public
 * fields and are round-tripped through WriteBinary and ReadBinary.
 */
using System;
using System.IO;
using log4net;
using NHibernate.Util;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;

using Common;
using Config.Entities;
using Results.Entities;
using Results.Output;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
  public class IperlHead : ComponentBase, IDevice, IRegReaderDatastream, ISessionDataMngmnt, IOperation
  {
    // some constants
    public const int OptoDataBufferSize = 40000;            // half empty buffer from s1+s2 could accumulate
    /// <summary>
    /// The first half of the OptoDataBufferSize slots holds the earliest telegrams of a test, and
    /// BufferIdx reuses the second half circularly; once wrapped, this many telegrams from the
    /// start and EndOptoDataCount from the end are written to file.
    /// </summary>
    public const int StartOptoDataCount = OptoDataBufferSize / 2;   // start: every second telegram from s1+s2
    public const int EndOptoDataCount = OptoDataBufferSize / 2;  // end: every second telegram from s1+s2
    /// <summary>
    /// Half-width of the averaging window used by TimeFromSamples and VolumeFromSamples: 20 on each
    /// side plus the centre gives 41 telegrams per average.
    /// </summary>
    public const int StartEndFilterSamplesCount2 = 20;       // number of samples for ts/vol calc at start and end of test interval (2x10=20)
    /// <summary>
    /// Length of the array exposed as X; Clear zeroes it before each test.
    /// </summary>
    public const int FeatureVectorSize = 9;
    /// <summary>
    /// Root for saved telegram files; Stop and TestIsGoingToStartSoon add yy, MM and dd subfolders
    /// taken from the cycle start time.
    /// </summary>
    public const string OptoDataDirectory = @"C:\MELSAVIA\ProcessData";

    static readonly ILog log = LogManager.GetLogger(typeof(IperlHead));

    //
    // Properties
    //
    public int RfidComPortNr { get { return iperlHeadCfg.RfidComPortNr; } }
    public int MuxBoardNrOrGroup14 { get { return iperlHeadCfg.MuxBoardNr; } }        // MuxBoardNr(1 or 2) or 1-4 if single mux board is used
    public int Group { get { return iperlHeadCfg.Group; } }                            // 1-4, determines a position of a unit to be calibrated simultaneously with other unit
    public MeterType MeterType { get { return iperlHeadCfg.MeterType; } }
    // parses position from Name, e.g.: "iPerlHead5" => 5
    public int Position
    {
      get
      {
        // Parsing starts at the first digit and the whole rest of Name must be an integer, so a
        // name with no digit, or with letters after the digit such as "Head1a", gives 0.
        int ix = Name.IndexOfAny(new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
        if (ix >= 0)
        {
          int position;
          if (Int32.TryParse(Name.Substring(ix), out position))
          {
            return (position);
          }
          return (0);
        }
        return (0);
      }
    }
    public RegisterReaderType RegisterReaderType { get { return (RegisterReaderType.DeviceDatastream); } }
    /// <summary>
    /// With 1000 pulses per liter, LtrsPerPulse is 0.001 and ReadPulses turns liters into pulses
    /// with this factor.
    /// </summary>
    public double PulsesPerLtr { get { return 1000; } }                // number of pulses per liter = resolution
    public double LtrsPerPulse { get { return 1 / PulsesPerLtr; } }    // liters per pulse
    public double CalibTarget { get { return (iperlHeadCfg.ProcParams.CalibTarget); } }  // in percent
    public double CalibTargetQ2 { get { return (iperlHeadCfg.ProcParams.CalibTargetQ2); } } // in percent
    public ushort FactorLimitLo { get { return ((ushort)iperlHeadCfg.ProcParams.FactorLimitLo); } }
    public ushort FactorLimitHi { get { return ((ushort)iperlHeadCfg.ProcParams.FactorLimitHi); } }
    /// <summary>
    /// Falls back to Disabled when the configuration or its process parameters are missing, so
    /// StartSession and ChangeFlowDirection still get a value.
    /// </summary>
    public Counting InitFlowDir { get { return (iperlHeadCfg == null || iperlHeadCfg.ProcParams == null) ? Counting.Disabled : iperlHeadCfg.ProcParams.Counting; } }
    public int WMType_ID { get { return (iperlHeadCfg.ProcParams.WMType_ID); } }

    // stored result
    public string SerialNr
    {
      get
      {
        if ((ConfigStruct != null))
        {
          return ConfigStruct.GetPcbNrString();
        }
        return (string.Empty);
      }
      // Assignments are ignored; the value comes from ConfigStruct, or is empty before that has
      // been read.
      set { }
    }
    // extra data file location (with extension)
    public string ExtraDataPath { get { return (extraDataPath); } }
    // extra data variables
    public float[] X { get { return (featureVector); } }

    /// <summary>
    /// The older CalibrationStruct takes precedence; CalibrationStructV4 is used only when it is
    /// absent, and 0 means neither has been read.
    /// </summary>
    public ushort CalibFactor
    {
      get
      {
        if (CalibrationStruct == null)
        {
          if (CalibrationStructV4 == null)
          {
            return (0);
          }
          return (CalibrationStructV4.Calibration);
        }
        return (CalibrationStruct.Calibration);
      }
    }
    /// <summary>
    /// Only the V4 structure carries an LNA factor; 0 when it has not been read.
    /// </summary>
    public ushort CalibFactorLNA
    {
      get
      {
        if (CalibrationStructV4 == null)
        {
          return (0);
        }
        return (CalibrationStructV4.CalibrationLNA);
      }
    }
    /// <summary>
    /// Same precedence as CalibFactor, with an empty string when neither structure is present.
    /// </summary>
    public string FWVersion
    {
      get
      {
        if (CalibrationStruct == null)
        {
          if (CalibrationStructV4 == null)
          {
            return (string.Empty);
          }
          return (CalibrationStructV4.FWVersionStr());
        }
        return (CalibrationStruct.FWVersionStr());
      }
    }
    /// <summary>
    /// These values are refreshed by ReadPulses on Start and on every Run, from the readings of the
    /// first and the latest valid telegram.
    /// </summary>
    public int WMPulses { get { return (wmPulses); } }
    public int WMRefPulses { get { return (wmRefPulses); } }
    public double BeginWMState { get { return (beginWMState); } }
    public double EndWMState { get { return (endWMState); } }
    public double WMVolume { get { return (wmVolume); } }
    public double WMTestTime { get { return (wmTestTime); } }

    public IperlHead() { }
    public IperlHead(IComponentCfg cfg) : base(cfg)
    {
      // The cast gives null for any other configuration type; the properties read iperlHeadCfg
      // without a check, except InitFlowDir.
      iperlHeadCfg = cfg as IperlHeadCfg;
    }

    public override string ToString()
    {
      return (string.Format("{0}({1})", ClassName, Cfg.ToString(-1)));
    }

    public override void Initialize()
    {
      // initialization, called after the device configuration has been read and overriden

      // let's begin with the simple variables
      featureVector = new float[FeatureVectorSize];
      // create the "noses" and let them initialize themselves
      flowDirectionDetection = new FlowDirectionDetection();
      // prepare circular buffer for opto data
      optoData = new OptoTelegramRaw[OptoDataBufferSize];
      // Every slot is allocated up front, so the parser fills existing telegram objects in place.
      for (int i = 0; i < OptoDataBufferSize; i++)
      {
        optoData[i] = new OptoTelegramRaw();
      }
      toBeFlushed = new OptoTelegramRaw();
      // Telegrams are parsed only for flow direction until StartDataStreamProcessing switches to
      // ProcessAndSave.
      dataStreamState = DataStreamState.Flush;
      synchronized = false;
      synchronized2 = false;
      partOfTelegram = string.Empty;
      // open port to stream counter telegrams
      if (DebugLevel == Common.DebugMode.SystemOff)
      {
        // Only the real-hardware mode opens the port (9600 baud, 8 data bits, no parity, one stop
        // bit, no handshake); otherwise the port stays null, and RunDeviceBefore reads only in
        // that same mode.
        string port = string.Format("COM{0}", iperlHeadCfg.OptoComPortNr);
        optoSerialPort = new SerialPort(port, 9600, Parity.None, 8, StopBits.One);
        optoSerialPort.Handshake = Handshake.None;
        optoSerialPort.Open();
        log.FatalFormat("{0} initialized: {1}", Name, this);
      }
      else
      {
        optoSerialPort = null;
        log.FatalFormat("{0} simulated: {1}", Name, this);
      }
    }

    //
    // ISessionDataMngmnt interface
    //
    public void StartSession()
    {
      // Clears every per-meter value read or computed in the previous session, returns the stream
      // to Flush and restores the configured flow direction.
      ResultCode = 0;
      Disabled = false;
      CommFailed = false;
      ConfigStruct = null;
      CalibrationStruct = null;
      CalibrationStructV4 = null;
      LastTestResult = null;
      LastTestResult2 = null;
      OrigCalibFactor = 0;
      OrigCalibFactorLNA = 0;
      Q2ErrWOCorrection = 0;
      Q2CorrRL = 0;
      Q2CorrLR = 0;
      dataStreamState = DataStreamState.Flush;
      currentFlowDir = InitFlowDir;
    }

    public void SaveMark(object mark)
    {
    }

    public void EndSession()
    {
      StopDataStreamProcessing(); // just in case
    }
    //
    // flow direction as parameter is used from outside
    //
    public OptoHeadState CheckFlowDirection()
    {
      // Before Initialize there is no detector, so NoSample is reported.
      if (flowDirectionDetection == null)
      {
        return OptoHeadState.NoSample;
      }
      return flowDirectionDetection.CheckFlowDirection(currentFlowDir, Name);
    }
    public void ChangeFlowDirection()
    {
      // The new direction is the opposite of the configured one, not of the current one, so
      // calling this twice leaves the same reversed direction; Disabled or any other setting gives
      // Disabled.
      switch (InitFlowDir)
      {
        case Counting.RightLeft:
          currentFlowDir = Counting.LeftRight;
          break;
        case Counting.LeftRight:
          currentFlowDir = Counting.RightLeft;
          break;
        default:
          currentFlowDir = Counting.Disabled;
          break;
      }
      // Samples gathered in the old direction are dropped so detection starts fresh.
      if (flowDirectionDetection != null)
      {
        flowDirectionDetection.ClearFifo();
      }
    }

    //
    // IDevice interface
    //
    //
    // runs first in each cycle
    //
    public void RunDeviceBefore()
    {
      // The port exists only in this mode, so nothing is read otherwise.
      if (DebugLevel == Common.DebugMode.SystemOff)
      {
        try
        {
          ReadOptoData(dataStreamState);
        }
        catch (Exception ex)
        {
          // On a port error the mode is switched away from SystemOff, so later cycles stop reading
          // instead of failing again every cycle.
          DebugLevel = Common.DebugMode.OutputOff;
          log.FatalFormat("Opto-data serial port failure : {0}", ex.Message);
          if (ex.InnerException != null)
          {
            log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
          }
        }
      }
    }

    //
    // runs last in each cycle
    //
    public void RunDeviceAfter() { }

    //
    // called after cycle
    //
    public void StopDevice()
    {
      try
      {
        // Close errors are ignored; the port reference is cleared only when Close returns
        // normally.
        if ((DebugLevel == Common.DebugMode.SystemOff) && optoSerialPort != null)
        {
          optoSerialPort.Close();
          optoSerialPort = null;
        }
      }
      catch (Exception)
      {
      }
    }

    // called after the all cycle
    public void StopDevice2()
    {
    }

    //
    // IRegReader
    //
    public IOperation ReadDatastreamOp() { return this; }

    /// <summary>
    /// Zeroing the volumes and timestamps matters: OptoTelegramReceived treats reading and baseline
    /// both at 0 as the first telegram of a test and takes the baseline from it.
    /// </summary>
    public void Clear()
    {
      ResultCode = 0;
      volumeLtr = 0;
      volumeLtr0 = 0;
      timestampSec = 0;
      timestampSec0 = 0;
      extraDataPath = null;
      for (int i = 0; i < FeatureVectorSize; i++)
      {
        featureVector[i] = 0;
      }
    }

    public void TestCompleted() { }

    /// <summary>
    /// Takes the same lock as the per-cycle reader, so the reset and the switch to ProcessAndSave
    /// cannot land in the middle of a parse; ReadPulses right after Clear sets all WM values to
    /// zero.
    /// </summary>
    public void Start()
    {
      lock (this)
      {
        Clear();
        ReadPulses();
        StartDataStreamProcessing();
      }
    }

    public Event Run()
    {
      lock (this)
      {
        // try to generate some samples...
        timeFromStart++;
        ReadPulses();
        // The start index is taken once, on the first call after at least 8 calls where a valid
        // telegram has arrived; currentTelegramIx is -1 until then.
        if (!startSampleAcquired && (timeFromStart >= 8) && (currentTelegramIx >= 0))
        {
          startSampleAcquired = true;
          TestStartTelegramIx = currentTelegramIx;
        }
        else
        {
          // Later calls push the latest index through a three-stage delay, so TestEndTelegramIx is
          // the index seen three calls earlier: with indices a, b, c, d seen on four calls, the
          // fourth sets TestEndTelegramIx to a.
          if (startSampleAcquired)
          {
            TestEndTelegramIx = endTelegramIdx3;
            endTelegramIdx3 = endTelegramIdx2;
            endTelegramIdx2 = endTelegramIdx1;
            endTelegramIdx1 = currentTelegramIx;
          }
        }
      }

      return Event.ReadRegisterDone;
    }

    public void Stop()
    {
      log.DebugFormat("Flow filtering end, feature vector calculation start: {0:HH:mm:ss.fff}", DateTime.Now);
      // write data...
      int startIx, endIx;
      lock (this)
      {
        // Switching to Flush inside the lock stops further telegrams from being stored before the
        // marks are placed.
        StopDataStreamProcessing();
        AddTestStartEndMarksToData(out startIx, out endIx);
      }
      // process data - it can deadlock with RunDeviceBefor when using mutex for saving
      DataStreamPostProcessing();
      // save opto data if needed
      string directory = Path.Combine(StateMachine.CycleStartTimeStamp.ToString("yy"), StateMachine.CycleStartTimeStamp.ToString("MM"), StateMachine.CycleStartTimeStamp.ToString("dd"));
      // extraDataPath is stored relative to OptoDataDirectory, as yy, MM, dd and the file name; it
      // stays null when no name is produced or the save fails.
      string fullPath = Path.Combine(OptoDataDirectory, directory);
      string fileName = DetermineExtraDataFileName();
      if (!string.IsNullOrEmpty(fileName) && SaveOptoDataToFile(fullPath, fileName))
      {
        extraDataPath = Path.Combine(directory, fileName);
      }
      log.WarnFormat("IperlHeadd.Stop()  startIx={0}  endIx={1}  optoData.Len={2}  filename={3}", startIx, endIx, optoData.Length, !string.IsNullOrEmpty(fileName) ? fileName : "<null>");

      // Bit 24 (1 << 24 = 16777216) flags a missing start index or fewer than 100 telegrams, and
      // the volume check is skipped then.
      if (TestStartTelegramIx == 0 || optoDataCount < 100)
      {
        ResultCode |= 1 << 24;
        return;
      }
      // Bit 25 flags equal averaged start and end volumes, which includes both being 0 when
      // NoSamples is true.
      if (VolumeLtrEnd == VolumeLtrStart)
      {
        ResultCode |= 2 << 24;
      }
    }

    private void AddTestStartEndMarksToData(out int startIx, out int endIx)
    {
      startIx = BufferIdx(TestStartTelegramIx);
      // The start mark is set only when the index falls in the fixed first half, slot 0 excluded,
      // on an ordinary telegram; otherwise no slot is flagged and the shared start timestamp comes
      // from the first ordinary telegram in the first half.
      if ((startIx > 0 && startIx < OptoDataBufferSize / 2) && (optoData[startIx].Flags == OptoTelegramFlags.Other))
      {
        optoData[startIx].Flags = OptoTelegramFlags.TestStart;
        OptoTelegramRaw.TestStartTimestampDec = optoData[startIx].TimestampDec();
      }
      else
      {
        for (int i = 0; i < OptoDataBufferSize / 2; i++)
        {
          if (optoData[i].Flags == OptoTelegramFlags.Other)
          {
            OptoTelegramRaw.TestStartTimestampDec = optoData[i].TimestampDec();
            break;
          }
        }
      }
      // The end index is mapped into the buffer; slot 0 or a slot not flagged Other gets no end
      // mark.
      endIx = BufferIdx(TestEndTelegramIx);
      if (endIx > 0 && (optoData[endIx].Flags == OptoTelegramFlags.Other))
      {
        optoData[endIx].Flags = OptoTelegramFlags.TestEnd;
      }
    }

    /// <summary>
    /// With at most OptoDataBufferSize telegrams the buffer is linear and is filtered in one pass;
    /// otherwise the fixed first half and the last half-buffer of telegrams are filtered
    /// separately, e.g. 50000 telegrams filter 0..19999 and 30000..49999, the latter landing in
    /// slots 30000..39999 and 20000..29999.
    /// </summary>
    private void DataStreamPostProcessing()
    {
      if (optoDataCount <= OptoDataBufferSize)
      {
        FIRFilterFlow(optoData, 0, optoDataCount - 1);
      }
      else
      {
        FIRFilterFlow(optoData, 0, OptoDataBufferSize / 2 - 1);
        FIRFilterFlow(optoData, optoDataCount - OptoDataBufferSize / 2, optoDataCount - 1);
      }
    }

    /// <summary>
    /// Uses the test list from the database layer, rebuilt from the running procedure when the
    /// designation mode is procedure based or when no list exists.
    /// </summary>
    private string DetermineExtraDataFileName()
    {
      AlrenoTestInfo[] allTests = ProcessData.CompleteTestInfos;
      // get info about the current test
      if ((ProcessData.OracleDB != null && ProcessData.OracleDB.DesigMode == MELSAVIA.Rig.Output.DB.AlrenoOracle.DesigMode.Based_on_procedure) || (allTests == null && StateMachine.Procedure != null))
      {
        allTests = AlrenoTestInfo.CreateFromProcedure(StateMachine.Procedure);
      }
      string fullTestName = Results.Utils.GetTestName(testName, testRepeats, repetitionNr);
      // The first entry with a nonzero opto test number and the same full test name is used: its
      // opto designation, else its number as two digits (7 gives "07"); with no match the full
      // test name itself is the id.
      AlrenoTestInfo currentTestInfo = allTests.FirstOrDefault(x => x.PruefungsNrOpto != 0 && x.TestName == fullTestName);
      string testId = currentTestInfo == null ? fullTestName : (string.IsNullOrEmpty(currentTestInfo.QBezeichnungOpto) ? currentTestInfo.PruefungsNrOpto.ToString("D2") : currentTestInfo.QBezeichnungOpto);
      // generate filename
      string pcbNr = ConfigStruct != null ? ConfigStruct.GetPcbNrString() : "UnknownPcbNr";
      // Characters from index 5 of Name form the position and are padded to two characters when
      // only one is left, so a five-character prefix followed by "7" gives "07".
      string position = Name.Substring(5);
      if (position.Length == 1)
      {
        position = "0" + position;
      }
      string testStart = StateMachine.CycleStartTimeStamp.ToString("HH_mm_ss");
      // The name is pcbNr_position_testId_HH_mm_ss.txt with the cycle start time, so tests within
      // one cycle differ only by testId.
      return string.Format("{0}_{1}_{2}_{3}.txt", pcbNr, position, testId, testStart);
    }

    private bool SaveOptoDataToFile(string directory, string fileName)
    {
      string filePath = Path.Combine(directory, fileName);
      log.WarnFormat("Saving {0} opto data to {1}", Name, filePath);
      try
      {
        Directory.CreateDirectory(directory);
        double scalingFactor = this.ScalingFactor();
        // Each line is formatted relative to the previous telegram; the first line of each written
        // run gets null as its predecessor.
        using (TextWriter txWriter = new StreamWriter(filePath))
        {
          // write the first line
          if (optoDataCount <= OptoDataBufferSize)
          {
            // no need to start from the middle of the data
            txWriter.WriteLine(optoData[0].ToString(scalingFactor, null));
            for (int telegramIx = 1; telegramIx < optoDataCount; telegramIx++)
            {
              txWriter.WriteLine(optoData[telegramIx].ToString(scalingFactor, optoData[telegramIx - 1]));
            }
          }
          else
          {
            txWriter.WriteLine(optoData[0].ToString(scalingFactor, null));
            // Wrapped case: the StartOptoDataCount telegrams of the fixed half, a " ..." separator
            // line, then the last EndOptoDataCount telegrams in arrival order.
            for (int telegramIx = 1; telegramIx < StartOptoDataCount; telegramIx++)
            {
              txWriter.WriteLine(optoData[telegramIx].ToString(scalingFactor, optoData[telegramIx - 1]));
            }
            txWriter.WriteLine(" ...");
            // The slot the next telegram would take holds the oldest kept telegram; e.g. with
            // 45000 telegrams the run starts at slot 25000 and continues through 39999, then 20000
            // to 24999.
            txWriter.WriteLine(optoData[BufferIdx(optoDataCount)].ToString(scalingFactor, null));
            for (int telegramIx = optoDataCount - EndOptoDataCount + 1; telegramIx < optoDataCount; telegramIx++)
            {
              txWriter.WriteLine(optoData[BufferIdx(telegramIx)].ToString(scalingFactor, optoData[BufferIdx(telegramIx - 1)]));
            }
          }
          log.WarnFormat("{0} opto data successfully saved: {1} lines", Name, optoDataCount);
          txWriter.Close();
        }

        return (true);
      }
      catch (Exception ex)
      {
        // The partial file is deleted and false returned, so callers leave extraDataPath as it is.
        File.Delete(filePath);
        log.ErrorFormat($"Error writing into file {filePath}");
        log.ErrorFormat($"Exception message: {ex.Message}");
        return false;
      }
    }

    private void ReadPulses()
    {
      beginWMState = volumeLtr0;
      endWMState = volumeLtr;
      // Absolute difference, so the pulse count is positive in either flow direction.
      wmVolume = Math.Abs(endWMState - beginWMState);
      // Rounded to nearest: 2.3456 L gives 2345.6 + 0.5, truncated to 2346 pulses.
      wmPulses = (int)(wmVolume * PulsesPerLtr + 0.5);
      // Reference pulses come straight from the main control board.
      wmRefPulses = StateMachine.ControlBoardMain.RefPulses;
      // Seconds between the first and the latest valid telegram of the test.
      wmTestTime = timestampSec - timestampSec0;
    }

    //
    // IRegReaderDatastream
    //
    public void StartDataStreamProcessing()
    {
      optoDataCount = 0;
      timeFromStart = 0;
      // -1 means no valid telegram yet in this test; Run waits for a non-negative value before
      // taking the start index.
      currentTelegramIx = -1;
      startSampleAcquired = false;
      TestStartTelegramIx = 0;
      endTelegramIdx1 = 0;
      endTelegramIdx2 = 0;
      endTelegramIdx3 = 0;
      TestEndTelegramIx = 0;
      if (optoSerialPort != null && optoSerialPort.IsOpen)
      {
        // Bytes already queued on the port date from before the test and are dropped.
        optoSerialPort.DiscardInBuffer();
      }
      if (flowDirectionDetection != null)
      {
        flowDirectionDetection.ClearFifo();
      }
      // The state switch comes last, so storing begins only after every counter and index has been
      // reset.
      dataStreamState = DataStreamState.ProcessAndSave;
    }

    private bool IsDataStreamProcessing()
    {
      return (dataStreamState == DataStreamState.ProcessAndSave);
    }

    private void StopDataStreamProcessing()
    {
      dataStreamState = DataStreamState.Flush;
    }
    //
    // active only when procState == ProcessAndSave
    // telegrams from two opto cards could be in different sequences :(   s1s1s1,s2s2s2 s1s1s2,s2s1s2
    //
    private void ReadOptoData(DataStreamState optoState)
    {
      lock (this)
      {
        // Reads everything available at once; a telegram cut off at the end of a read stays in
        // partOfTelegram and is prefixed to the next read.
        int bytesToRead = optoSerialPort.BytesToRead;
        if (bytesToRead > 0)
        {
          // get all bytes
          char[] data = new char[bytesToRead];
          optoSerialPort.Read(data, 0, bytesToRead);
          string str = new string(data);
          string strData = partOfTelegram + str;
          //
          // assuming calibration counters: S1: 26 02     S2: 00 03     32578 =  26 02 00 03
          // and e.g: S1: 25 02    S2: FF 02              42151 = 25 02 FF 02   (like system code)
          //
          //
          while (true)
          {
            // Telegrams end with CR LF; each pass of the loop handles one line and removes it
            // together with its terminator.
            int ix = strData.IndexOf("\r\n");
            // we need at least one telegram there
            if (ix < 0)
            {
              partOfTelegram = strData;
              return;
            }
            if (optoState == DataStreamState.ProcessAndSave)
            {
              // some telegram left? this section of if should be used only when verification of telegram is needed
              int idx = BufferIdx(optoDataCount);
              // A line shorter than a telegram cannot be parsed and is dropped; the first one only
              // sets synchronized, later ones flag the current slot Illegal.
              if (ix < OptoTelegramRaw.Length - 2)
              {
                strData = strData.Substring(ix + 2);
                if (synchronized)
                {
                  optoData[idx].Counter = optoDataCount;
                  optoData[idx].SetFlags(OptoTelegramFlags.Illegal);
                }
                synchronized = true;
                continue;
              }
              // Parsing starts Length - 2 characters before the terminator, so surplus leading
              // characters of a long line are skipped; the current reference flow goes in with the
              // telegram, and the running extended volume and timestamp are passed by reference so
              // UpdateFromString can carry them across telegrams.
              if (optoData[idx].UpdateFromString(strData.Substring(ix - OptoTelegramRaw.Length + 2), optoDataCount,
                  Convert.ToSingle(ProcessData.RefFlow.Val), ref volumeRawExtLast, ref timestampExtLast, false))
              {
                // it is a valid telegram
                flowDirectionDetection.WriteToFifo(volumeRawExtLast, timestampExtLast);
                OptoTelegramReceived(optoDataCount, synchronized2, volumeRawExtLast, timestampExtLast);
                // synchronized2 follows synchronized one valid telegram behind and is handed to
                // OptoTelegramReceived.
                synchronized2 = synchronized;
                strData = strData.Substring(ix + 2);
              }
              else
              {
                // error in a telegram: count as received, mark as illegal, allocate next idx in the buffer
                optoData[idx].Counter = optoDataCount;
                // A failed parse advances the count once below, so a bad telegram uses one slot
                // index.
                strData = strData.Substring(ix + 2);
              }
              optoDataCount++;
            }
            else
            {
              // In Flush the same framing is used, but telegrams are parsed into the scratch
              // toBeFlushed object with counter 0 and only feed flow direction detection; nothing
              // is stored or counted.
              if (ix < OptoTelegramRaw.Length - 2)
              {
                strData = strData.Substring(ix + 2);
                synchronized = true;
              }
              else
              {
                // we want to receive opto telegrams even when not saving data to provide flowDirectionDetection
                if (toBeFlushed.UpdateFromString(strData.Substring(ix - OptoTelegramRaw.Length + 2), 0,
                    Convert.ToSingle(ProcessData.RefFlow.Val), ref volumeRawExtLast, ref timestampExtLast, false))
                {
                  flowDirectionDetection.WriteToFifo(volumeRawExtLast, timestampExtLast);
                  synchronized2 = synchronized;
                  strData = strData.Substring(ix + 2);
                }
                else
                {
                  strData = strData.Substring(ix + 2);
                }
              }
            }
          }
        }
      }
    }
    //
    // present opto telegram info
    //
    private void OptoTelegramReceived(int currentIx, bool async, long volumeRawExt, long timestampRawExt)
    {
      // Called for valid telegrams only; raw volume times the meter-size factor, divided by raw
      // units per liter, gives liters, and the first telegram after Clear also sets the volume and
      // time baselines.
      currentTelegramIx = currentIx;
      lastVolumeRaw = volumeRawExt;
      lastTimestamp = timestampRawExt;
      if (volumeLtr == 0 && volumeLtr0 == 0)
      {
        volumeLtr = lastVolumeRaw * ScalingFactor() / OptoTelegramRaw.VolumeRawPerLtr;
        volumeLtr0 = volumeLtr;
      }
      else
      {
        volumeLtr = lastVolumeRaw * ScalingFactor() / OptoTelegramRaw.VolumeRawPerLtr;
      }
      if (timestampSec == 0 && timestampSec0 == 0)
      {
        timestampSec = (double)lastTimestamp / OptoTelegramRaw.TimestampRawPerSec;
        timestampSec0 = timestampSec;
      }
      else
      {
        timestampSec = (double)lastTimestamp / OptoTelegramRaw.TimestampRawPerSec;
      }
    }

    public event EventHandler<OptoReceivedEventArgs> OptoReceivedHandler;

    /// <summary>
    /// Exceptions thrown by subscribers are swallowed, so a failing handler does not reach the
    /// caller.
    /// </summary>
    public void OnOptoReceived(object sender, OptoReceivedEventArgs args)
    {
      if (OptoReceivedHandler == null)
      {
        return;
      }
      try
      {
        OptoReceivedHandler(sender, args);
      }
      catch (Exception)
      {
      }
    }
    //
    // Description : the device is working (saved type is AutoDetect)  OR calibration was not found
    // Return      :
    // Parameters  :
    // IF eeprom is read, and was never calibrated => no checking is done, because on eeprom you will find AutoDetect.
    //
    public bool VerifyIPerlType()
    {
      // True when the configured type is AutoDetect or no calibration structure has been read;
      // otherwise the configured type must equal the type stored with the calibration.
      if (MeterType == MeterType.AutoDetect || CalibrationStruct == null)
      {
        return true;
      }
      return MeterType == CalibrationStruct.MeterType;
    }

    public static double UnitVolume(VolumeUnits units)
    {
      // Size of one unit as returned by Units.ConvertFrom; unlisted units fall back to cubic
      // metres.
      switch (units)
      {
        case VolumeUnits.m3:
          return Units.ConvertFrom(Common.Unit.M3, 1);
        case VolumeUnits.UK_gallon:
          return Units.ConvertFrom(Common.Unit.UK_Gal, 1);
        case VolumeUnits.US_gallon:
          return Units.ConvertFrom(Common.Unit.US_Gal, 1);
        default:
          return Units.ConvertFrom(Common.Unit.M3, 1);
      }
    }

    //
    // Scaling is nMagn (factor) * calibFactor is the number for Pmin
    // 20d -> 2; 25d -> 4; others conversions are 1
    //
    public double ScalingFactor()
    {
      // The configured type is used unless it is AutoDetect; then the type stored with the
      // calibration applies, and without a calibration CoaxManifold, which gives 1.
      if ((MeterType == MeterType.AutoDetect))
      {
        if (CalibrationStruct != null)
        {
          return ScalingFactor(CalibrationStruct.MeterType);
        }
      }
      else
      {
        return ScalingFactor(MeterType);
      }

      return ScalingFactor(MeterType.CoaxManifold);  // current fw V1.0.31
    }
    //
    // Static method
    //
    public static double ScalingFactor(MeterType meterType)
    {
      // The factor doubles with each listed meter size; unlisted types, AutoDetect among them, get
      // 1.
      switch (meterType)
      {
        case MeterType.DN15:
        case MeterType.CoaxManifold:
          return 1;
        case MeterType.DN20:
          return 2;
        case MeterType.DN25:
          return 4;
        case MeterType.DN25_Q3_10:
        case MeterType.DN32:
          return 8;
        case MeterType.DN40:
          return 16;
        default:
          return 1;
      }
    }

    // 
    // calculates volume from all samples together;
    // checks first whether all exist (start + end)
    // 
    private double VolumeFromSamples(OptoTelegramRaw[] optoData, int optoDataCount, int unwrappedIx, double scalingFactor, int samplesCount2 = 0)
    {
      if (samplesCount2 < 0)
      {
        samplesCount2 = 0;
      }
      // The whole window of 2 * samplesCount2 + 1 unwrapped indices must lie in 0..optoDataCount -
      // 1, else 0; with 20 around centre 100 the window is 80..120.
      if (unwrappedIx - samplesCount2 < 0 || unwrappedIx + samplesCount2 >= optoDataCount)
      {
        return 0;
      }

      long volumeRaw = 0;
      for (int i = unwrappedIx - samplesCount2; i <= unwrappedIx + samplesCount2; i++)
      {
        int ix = BufferIdx(i);
        // Any telegram flagged other than Other, TestStart or TestEnd, for example Illegal, voids
        // the whole average and 0 is returned.
        if (optoData[ix].Flags != OptoTelegramFlags.Other)
        {
          if (optoData[ix].Flags != OptoTelegramFlags.TestStart)
          {
            if (optoData[ix].Flags != OptoTelegramFlags.TestEnd)
            {
              return 0;
            }
          }
        }
        volumeRaw += optoData[ix].VolumeRawExt;
      }
      const double volumePerVolumeRaw = 1.0 / OptoTelegramRaw.VolumeRawPerLtr;
      // Mean raw volume converted to liters and scaled by meter size; the default window divides
      // the sum by 41.
      return (volumePerVolumeRaw * scalingFactor * volumeRaw / (2 * samplesCount2 + 1));
    }

    // 
    // calculates timestampSec from all samples together;
    // checks first whether all exist (start + end)
    // 
    private double TimeFromSamples(OptoTelegramRaw[] optoData, int optoDataCount, int unwrappedIx, int samplesCount2 = 0)
    {
      if (samplesCount2 < 0)
      {
        samplesCount2 = 0;
      }
      if (unwrappedIx - samplesCount2 < 0 || unwrappedIx + samplesCount2 >= optoDataCount)
      {
        return 0;
      }

      long timestampRaw = 0;
      for (int i = unwrappedIx - samplesCount2; i <= unwrappedIx + samplesCount2; i++)
      {
        int ix = BufferIdx(i);
        if (optoData[ix].Flags != OptoTelegramFlags.Other)
        {
          if (optoData[ix].Flags != OptoTelegramFlags.TestStart)
          {
            if (optoData[ix].Flags != OptoTelegramFlags.TestEnd)
            {
              return 0;
            }
          }
        }
        timestampRaw += optoData[ix].TimestampExt;
      }
      const double timestampSecPerTimestampRaw = 1.0 / OptoTelegramRaw.TimestampRawPerSec;
      // Same window and flag rules as VolumeFromSamples, averaging timestamps into seconds; 0
      // means no usable window, which NoSamples relies on.
      return (timestampRaw * timestampSecPerTimestampRaw / (2 * samplesCount2 + 1));
    }

    public double TimestampSecStart
    {
      get { return (TimeFromSamples(optoData, optoDataCount, TestStartTelegramIx, StartEndFilterSamplesCount2)); }
    }

    public double TimestampSecEnd
    {
      get { return (TimeFromSamples(optoData, optoDataCount, TestEndTelegramIx, StartEndFilterSamplesCount2)); }
    }

    public bool NoSamples
    {
      // True when either averaged timestamp is unavailable or the end is not later than the start
      // by at least float.Epsilon; the volume properties then report 0.
      get { return (TimestampSecStart == 0 || TimestampSecEnd == 0 || ((TimestampSecEnd - TimestampSecStart) < float.Epsilon)); }
    }

    public double VolumeLtrStart
    {
      get
      {
        if (NoSamples)
        {
          return (0);
        }
        return (VolumeFromSamples(optoData, optoDataCount, TestStartTelegramIx, ScalingFactor(), StartEndFilterSamplesCount2));
      }
    }

    public double VolumeLtrEnd
    {
      get
      {
        if (NoSamples)
        {
          return (0);
        }
        return (VolumeFromSamples(optoData, optoDataCount, TestEndTelegramIx, ScalingFactor(), StartEndFilterSamplesCount2));
      }
    }

    // Preliminary used for VerifyCalibrationFactor()
    public ushort CalculateNewCalibFactor(MeterTestRslt adjustTestResult, ushort originalCalibrationFactor, ushort factorLimitLo, ushort factorLimitHi)
    {
      double volumeMeter = adjustTestResult.VolumeMeter;
      // Uses the instance CalibTarget, not a parameter: VolumeRef 20.0 with CalibTarget 0.5 gives
      // a target of 20.1.
      double volumeRefTarget = adjustTestResult.VolumeRef * (1.0 + CalibTarget / 100);   // new version with target calibration error
      OrigCalibFactor = originalCalibrationFactor;  // keep original
      // A meter volume of 0.01 or less counts as nothing measured, and the original factor is
      // returned unchanged after logging.
      if (volumeMeter > 0.01)
      {
        // store direction of flow used in test
        PositiveCounting = VolumeLtrEnd > VolumeLtrStart;
        // calibration factor = oldfactor * Vref / Vsens  (~ 5950 * 20.06 / 19.0 -> 6282)
        // here we subtract from reference volume the volume counted during test start and end
        ushort factor = (ushort)(originalCalibrationFactor * volumeRefTarget / volumeMeter + 0.5);
        log.InfoFormat("Calibration factor: orig={0} new={1} V_iperl={2} V_ref={3} V_target={4}",
                            originalCalibrationFactor, factor, volumeMeter.ToString("F3"),
                            adjustTestResult.VolumeRef.ToString("F3"), volumeRefTarget.ToString("F3"));
        // Worked: 5950 * 20.1 / 19.0 + 0.5 = 6294.97, truncated to 6294; a result outside the
        // limits returns 0 instead of the factor.
        if (factor < factorLimitLo || factor > factorLimitHi)
        {
          return 0;
        }
        return factor;
      }
      log.ErrorFormat("Calibration factor: orig={0} new={0} (unchanged!) V_iperl={1}", originalCalibrationFactor, volumeMeter.ToString("F3"));
      return (originalCalibrationFactor);
    }

    public double CalculateQ2CorrectionFactor(MeterTestRslt q2adjResult, double calibTarget, double nominalFlow, int currentFactor = 0)
    {
      double Q2Min = Units.ConvertTo(Unit.mPower3_PERoslash_hxx, nominalFlow);
      double volumeRefTarget = q2adjResult.VolumeRef * (1.0 + calibTarget / 100.0);
      double errorOrig = Formulas.ErrorFromVolumes(q2adjResult.VolumeMeter, volumeRefTarget);  //required error to set the target calibration error
      double pulsesPerVolume = 16.0 / ScalingFactor();     //Opto->iPerl
      double flowInDm3 = (Q2Min * 10.0);                                                 //change the Scale units to dm3/s [10.0]
      // Error change per factor step: ScalingFactor 2 gives pulsesPerVolume 8, Q2Min 0.5 gives
      // flowInDm3 5, so the step is 480 / 8 / 5 / 8 = 1.5.
      double onePulsErrorStep = (480.0 / pulsesPerVolume / flowInDm3) / 8.0;
      // The required error divided by that step, weighted by target over meter volume, is
      // subtracted from currentFactor: error 0.3 with a ratio near 1 gives currentFactor - 0.2;
      // the value is returned, not stored.
      double factor = Convert.ToDouble(currentFactor) - ((errorOrig / onePulsErrorStep) * (volumeRefTarget / q2adjResult.VolumeMeter)); //+ we set the -factor

      log.WarnFormat("CalculateQ2CorrectionFactor() : Pos={0}, PCB#={1}, Error={2}%, CalTarget={3}%, Q2CorrFactor={4}", Name, SerialNr, q2adjResult.Error.ToString("F2"), calibTarget.ToString("F1"), factor.ToString("F1"));
      return factor;
    }

    public bool Calculate2HzCorrectionFactor(MeterTestRslt resultAt2Hz, MeterTestRslt resultAt8Hz, out double diff2Hz8Hz, out int hz2CorrectionFactor)
    {
      hz2CorrectionFactor = 0;
      diff2Hz8Hz = 0;

      // Both outputs stay 0 and false is returned when either result is missing.
      if ((resultAt2Hz == null) || (resultAt8Hz == null))
      {
        return false;
      }
      diff2Hz8Hz = resultAt2Hz.Error - resultAt8Hz.Error;
      const double diffEps = 2.5;    // vzdálenost v procentech menší než diffEps
      // Differences beyond 2.5 percentage points get no correction, though diff2Hz8Hz is still
      // returned.
      if (Math.Abs(diff2Hz8Hz) > diffEps)
      {
        return false;
      }
      const double diffRatio = 10.0;
      // Ten factor units per percentage point, with the opposite sign: 0.34 gives -3, and since
      // Math.Round rounds halves to even, 0.25 gives -2.
      hz2CorrectionFactor = -1 * (int)Math.Round(diffRatio * diff2Hz8Hz);
      log.WarnFormat("2Hz correction: Pos={0}, PCB#={1}, corrFactor={2}, erro@2Hz={3}%, erro@8Hz={4}%", Name, SerialNr, hz2CorrectionFactor, resultAt2Hz.Error.ToString("F2"), resultAt8Hz.Error.ToString("F2"));
      return true;
    }

    //
    // notification about test that is going to be performed
    //
    //
    public void TestIsGoingToStartSoon(Config.Entities.Test test, int repetitionNr)
    {
      // Name, repeat count and repetition are kept for DetermineExtraDataFileName in the following
      // Stop.
      testName = test.Name;   // store info about the test
      testRepeats = test.Repeats;
      this.repetitionNr = repetitionNr;

      // A stream still in ProcessAndSave when the next test is announced is stopped, marked,
      // filtered and saved here with "WM" as test id.
      if (IsDataStreamProcessing())
      {
        StopDataStreamProcessing();
        //
        // set flags for test start and test stop
        // (due to possible shift we don't take only samples needed for TestStartTelegramIx and TestEndTelegramIx)
        //
        if (optoDataCount >= 100 && optoDataCount <= optoData.Length && optoData[40].Flags == OptoTelegramFlags.Other && optoData[optoDataCount - 40].Flags == OptoTelegramFlags.Other)
        {
          // Marks sit 40 telegrams in from each end, and only in the unwrapped case: the end slot
          // is indexed directly, so optoDataCount must not exceed the array length.
          optoData[40].Flags = OptoTelegramFlags.TestStart;
          optoData[optoDataCount - 40].Flags = OptoTelegramFlags.TestEnd;
        }
        DataStreamPostProcessing();
        // save opto data if needed
        string pcbNr = ConfigStruct != null ? ConfigStruct.GetPcbNrString() : "UnknownPcbNr";
        string position = Name.Substring(5);
        if (position.Length == 1)
        {
          position = "0" + position;
        }
        string testStart = StateMachine.CycleStartTimeStamp.ToString("HH_mm_ss");
        string directory = Path.Combine(StateMachine.CycleStartTimeStamp.ToString("yy"), StateMachine.CycleStartTimeStamp.ToString("MM"), StateMachine.CycleStartTimeStamp.ToString("dd"));

        string fullPath = Path.Combine(OptoDataDirectory, directory);
        string fileName = string.Format("{0}_{1}_{2}_{3}.txt", pcbNr, position, "WM", testStart);
        if (SaveOptoDataToFile(fullPath, fileName))
        {
          extraDataPath = Path.Combine(directory, fileName);
        }
      }
    }

    //
    // Data stream (Opto) processing
    //
    //
    // smoothing of reference flow with a symmetric FIR filter
    //
    public static void FIRFilterFlow(OptoTelegramRaw[] optoData, int from, int to)
    {
      // Five symmetric taps summing to 1.0, so a constant flow passes unchanged.
      float[] coefficients = new float[] { 0.1f, 0.2f, 0.4f, 0.2f, 0.1f };
      int length = coefficients.Length;
      int halfLength = coefficients.Length / 2;
      float[] filtered = new float[length];   // filtered values are written back once out of the filter's reach
      // Results wait in a five-slot ring indexed by i % 5 and are copied back five steps later,
      // when the window of two on each side no longer reads that index; e.g. index 0 is written
      // back at i = 5.
      for (int i = from; i <= to; i++)
      {
        if (i >= from + length)
        {
          optoData[BufferIdx(i - length)].RefFlow = filtered[i % length];
        }
        // The first and last two indices of the range keep their raw value.
        if (i < from + halfLength || i > to - halfLength)
        {
          filtered[i % length] = optoData[BufferIdx(i)].RefFlow;
        }
        else
        {
          float sum = 0;
          for (int j = -halfLength; j <= halfLength; j++)
          {
            sum += optoData[BufferIdx(i + j)].RefFlow * coefficients[j + halfLength];
          }
          filtered[i % length] = sum;
        }
      }
      // Flushes the results still in the ring; i >= 0 skips indices below zero when the range is
      // shorter than five, so from 0 to 2 writes back only 0, 1 and 2.
      for (int i = to - length + 1; i <= to; i++)
      {
        if (i >= 0)
        {
          optoData[BufferIdx(i)].RefFlow = filtered[i % length];
        }
      }
    }

    /// <summary>
    /// Unwrapped counts below OptoDataBufferSize map to themselves, higher ones cycle through the
    /// second half: 40000 gives 20000, 45000 gives 25000, 60000 gives 20000 again.
    /// </summary>
    public static int BufferIdx(int index)
    {
      if (index < OptoDataBufferSize)
      {
        return (index);
      }
      // abs(index) from 2^32 down to (OptoDataBufferSize / 2) is the end of buffer
      // abs(index) from 0 to OptoDataBufferSize / 2 is the beggining of buffer
      return (OptoDataBufferSize / 2 + ((index - OptoDataBufferSize) % (OptoDataBufferSize / 2)));
    }

    /// <summary>
    /// Field order and the presence flag written before each optional object make up the format
    /// ReadBinary expects; any change must be mirrored there.
    /// </summary>
    public void WriteBinary(BinaryWriter writer)
    {
      writer.Write(Disabled);
      writer.Write(CommFailed);
      writer.Write(ResultCode);
      writer.Write(PositiveCounting);
      if (ConfigStruct != null)
      {
        writer.Write(true);
        ConfigStruct.WriteBinary(writer);
      }
      else
      {
        writer.Write(false);
      }
      if (CalibrationStruct != null)
      {
        writer.Write(true);
        CalibrationStruct.WriteBinary(writer);
      }
      else
      {
        writer.Write(false);
      }
      if (CalibrationStructV4 != null)
      {
        writer.Write(true);
        CalibrationStructV4.WriteBinary(writer);
      }
      else
      {
        writer.Write(false);
      }
      writer.Write(OrigCalibFactor);
      writer.Write(OrigCalibFactorLNA);
      writer.Write(Q2ErrWOCorrection);
      writer.Write(Q2CorrRL);
      writer.Write(Q2CorrLR);
      writer.Write(Diff2Hz8Hz);
      writer.Write(Hz2CorrectionDone);
      writer.Write(Hz2Correction);
      if (LastTestResult != null)
      {
        writer.Write(true);
        LastTestResult.WriteBinary(writer);
      }
      else
      {
        writer.Write(false);
      }
      if (LastTestResult2 != null)
      {
        writer.Write(true);
        LastTestResult2.WriteBinary(writer);
      }
      else
      {
        writer.Write(false);
      }
    }

    /// <summary>
    /// Reads in exactly WriteBinary's order; an optional object is created only when its presence
    /// flag is true, otherwise the field keeps its current value.
    /// </summary>
    public void ReadBinary(BinaryReader reader)
    {
      Disabled = reader.ReadBoolean();
      CommFailed = reader.ReadBoolean();
      ResultCode = reader.ReadInt32();
      PositiveCounting = reader.ReadBoolean();
      if (reader.ReadBoolean())
      {
        ConfigStruct = new ConfigStruct();
        ConfigStruct.ReadBinary(reader);
      }
      if (reader.ReadBoolean())
      {
        CalibrationStruct = new CalibrationStruct();
        CalibrationStruct.ReadBinary(reader);
      }
      if (reader.ReadBoolean())
      {
        CalibrationStructV4 = new CalibrationStructV4();
        CalibrationStructV4.ReadBinary(reader);
      }
      OrigCalibFactor = reader.ReadUInt16();
      OrigCalibFactorLNA = reader.ReadUInt16();
      Q2ErrWOCorrection = reader.ReadDouble();
      Q2CorrRL = reader.ReadInt32();
      Q2CorrLR = reader.ReadInt32();
      Diff2Hz8Hz = reader.ReadDouble();
      Hz2CorrectionDone = reader.ReadBoolean();
      Hz2Correction = reader.ReadInt32();
      if (reader.ReadBoolean())
      {
        LastTestResult = new MeterTestRslt();
        LastTestResult.ReadBinary(reader, null);
      }
      if (reader.ReadBoolean())
      {
        LastTestResult2 = new MeterTestRslt();
        LastTestResult2.ReadBinary(reader, null);
      }
    }

    //
    // data
    //
    private readonly IperlHeadCfg iperlHeadCfg;
    //
    // runtime
    //
    public bool Disabled;
    public bool CommFailed;
    // after each run and before new one variables should be cleared
    public int ResultCode;
    private string extraDataPath;     // relative path to data file with filename and extension
    private float[] featureVector;
    /// <summary>
    /// Extended volume and timestamp of the latest parsed telegram, passed by reference into each
    /// parse.
    /// </summary>
    private long volumeRawExtLast;
    private long timestampExtLast;
    private FlowDirectionDetection flowDirectionDetection;
    /// <summary>
    /// Set by CalculateNewCalibFactor: true when the averaged end volume exceeds the start volume.
    /// </summary>
    public bool PositiveCounting;
    // datamatrix info (E.g. Production date = 2017, group = 2, PCB number = 1704C5003294)
    public ConfigStruct ConfigStruct;

    // info from eeprom: last calibrated FACTOR, for verification purpose (read from eeprom)
    public CalibrationStruct CalibrationStruct;
    public CalibrationStructV4 CalibrationStructV4;
    // original calibration factor that was set in eeprom
    public ushort OrigCalibFactor;
    public ushort OrigCalibFactorLNA;
    // the following are only required for valves
    public double Q2ErrWOCorrection;
    public int Q2CorrRL;
    public int Q2CorrLR;
    public double Diff2Hz8Hz;
    public bool Hz2CorrectionDone;
    public int Hz2Correction;
    //
    // production result = test result
    //
    public MeterTestRslt LastTestResult;
    public MeterTestRslt LastTestResult2;

    // end of Q2 calibration result
    private int wmPulses;
    private int wmRefPulses;
    private double beginWMState;
    private double endWMState;
    private double wmVolume;
    private double wmTestTime;
    // test configuration
    private string testName;
    private int testRepeats;
    private int repetitionNr;
    // opto processing
    public int TestStartTelegramIx;       // telegram at test start index
    public int TestEndTelegramIx;         // telegram at test stop index
    /// <summary>
    /// Three-stage delay line that Run shifts into TestEndTelegramIx.
    /// </summary>
    private int endTelegramIdx1;
    private int endTelegramIdx2;
    private int endTelegramIdx3;
    // re-synchronized opto telegrams = circular buffers
    private int currentTelegramIx;        // = index into circular buffer
    /// <summary>
    /// Set once per test when Run records TestStartTelegramIx; StartDataStreamProcessing clears it.
    /// </summary>
    private bool startSampleAcquired;
    private long lastTimestamp;           // only valid telegrams
    /// <summary>
    /// Current values and baselines (suffix 0) from valid telegrams; Clear zeroes them and the
    /// first telegram after that sets the baselines.
    /// </summary>
    private double timestampSec;
    private double timestampSec0;
    private long lastVolumeRaw;           // only valid telegrams
    private double volumeLtr;
    private double volumeLtr0;
    // opto data circular buffers
    private OptoTelegramRaw[] optoData;
    /// <summary>
    /// Unwrapped count; BufferIdx maps it to a slot.
    /// </summary>
    private int optoDataCount;            // number of total valid timestamps = telegrams (initialized on test start, incremented on every telegram, may overflow)
    private OptoTelegramRaw toBeFlushed;  // used only to store recent telegram, when we don't want to save telegram to our buffer
    private SerialPort optoSerialPort;    // opened port to receive telegrams from streams of counter telegrams (genuine + overlayed)
    private Counting currentFlowDir;

    /// <summary>
    /// Number of Run calls since the stream started; Run needs 8 before it takes the start index.
    /// </summary>
    private int timeFromStart;
    // method of obtaining telegram must be changed mainly at the start of test...
    private DataStreamState dataStreamState;
    /// <summary>
    /// Set when the first short line is dropped; from then on short lines flag the current slot
    /// Illegal.
    /// </summary>
    private bool synchronized;            // no telegram has arrived yet
    /// <summary>
    /// Copy of synchronized taken after each valid telegram.
    /// </summary>
    private bool synchronized2;

    // string to store part of opto telegram that was received the last time
    private string partOfTelegram;
  }
}
