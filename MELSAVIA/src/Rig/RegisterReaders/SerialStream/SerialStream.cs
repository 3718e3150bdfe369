/*
 * Reads CR LF terminated telegrams from a serial port, or one line per call from a simulation text
 * file, and splits them into frames. Initialize builds the FrameFormat and preallocates the frame
 * array. RunDeviceBefore then reads on every cycle: while a test records, it parses each telegram
 * into the next DatastreamFrame; otherwise it only counts it. Start resets the measurement
 * baselines and enables parsing, each Run samples the latest volume and timestamp, and Stop marks
 * the start and end frames, disables parsing, filters RefFlow and writes the log. The unwrapping
 * references and any partial telegram carry over between reads.
 */
using System;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Config;
using Results.Entities;
using log4net;
using System.IO.Ports;
using System.IO;
using Config.Entities;

namespace MELSAVIA.Rig.RegisterReaders.SerialStream {
	public class SerialStream : ComponentBase, IRegReaderDatastream, IOperation
    {
        #region ------------------ Basic ---------------------------
		
		private readonly SerialStreamCfg myCfg;
		
       	private static readonly ILog log = LogManager.GetLogger(typeof(SerialStream));

		public int Position {
			get {
				// The digits from the first digit in Name to its end form the position: Opto12
				// gives 12, while Opto1a fails to parse and gives 0.
				int ix = Name.IndexOfAny(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', });
				if (ix >= 0) {
					int pos;
					if (!int.TryParse(Name.Substring(ix), out pos))
						return 0;
					return pos;
				} else {
					return 0;
				}
			}
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}
        
        #endregion
		
		public SerialStream()
		{
		}
		
		public SerialStream(IComponentCfg cfg) : base(cfg)
		{
			myCfg = cfg as SerialStreamCfg;
		}
        
		#region IRegReader members

		public RegisterReaderType RegisterReaderType {
			get {return RegisterReaderType.SerialOptoLtr02;}
		}

		public double PulsesPerLtr {
			get {return 1000;}
		}

		public double LtrsPerPulse {
			// With 1000 pulses per liter, one pulse is 0.001 liters.
			get {return (double)1/(double)PulsesPerLtr;}
		}

        public StreamType StreamType
        {
            get
            {
                // Each ProcParams-backed property falls back to a fixed default (0, None, 1, liter
                // or second) when no process parameters are configured, so Initialize can still
                // build a FrameFormat.
                if (myCfg.ProcParams == null)
                    return StreamType.None;
                return myCfg.ProcParams.StreamType;
            }
        }

        public int FrameLength
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.FrameLength;
            }
        }

        public double FrameFrequency
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.FrameFrequency;
            }
        }

        public Unit VolumeUnits
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return Unit.Liter;
                return myCfg.ProcParams.VolumeUnits;
            }
        }

        public double VolumeScaleFactor
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 1;
                return myCfg.ProcParams.VolumeScaleFactor;
            }
        }

        public int VolumeFieldStart
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.VolumeFieldStart;
            }
        }

        public int VolumeFieldEnd
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.VolumeFieldEnd;
            }
        }

        public FieldFormat VolumeFieldFormat
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return FieldFormat.None;
                return myCfg.ProcParams.VolumeFieldFormat;
            }
        }

        public Unit TimeUnits
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return Unit.Second;
                return myCfg.ProcParams.TimeUnits;
            }
        }

        public double TimeScaleFactor
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 1;
                return myCfg.ProcParams.TimeScaleFactor;
            }
        }

        public int TimeFieldStart
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.TimeFieldStart;
            }
        }

        public int TimeFieldEnd
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return 0;
                return myCfg.ProcParams.TimeFieldEnd;
            }
        }

        public FieldFormat TimeFieldFormat
        {
            get
            {
                if (myCfg.ProcParams == null)
                    return FieldFormat.None;
                return myCfg.ProcParams.TimeFieldFormat;
            }
        }
		
		private bool commFailed;
		public bool CommFailed {
			get {return commFailed;}
			set {commFailed = value;}
		}
		
		/// <summary>
		/// These are passed by ref to every parse so the widened volume and time counters continue
		/// from frame to frame. Start and Clear leave them unchanged, so unwrapping continues
		/// across tests.
		/// </summary>
		long volumeRawExtLast;
		long timestampExtLast;
		
		/// <summary>
		/// ReadPulses recomputes these from the current and baseline volume and timestamp, on Clear
		/// and on each Run.
		/// </summary>
		double beginWMState;
		double endWMState;
		
		double wmVolume;

		int wmPulses;
		int wmRefPulses;
		
		double wmTestTime;
		
		string testName;
		int testRepeats;
		int repetitionNr;
		
		public int WMPulses {
			get {return wmPulses;}
		}

		public int WMRefPulses {
			get {return wmRefPulses;}
		}

		public double WMVolume {
			get {return wmVolume;}
		}
		
		public double BeginWMState {
			get {return beginWMState;}
		}

		public double EndWMState {
			get {return endWMState;}
		}
		
		public double WMTestTime {
			get {return wmTestTime;}
		}
		
		/// <summary>
		/// Stores the test name and repetition number that Start puts into the log file name, so it
		/// has to be called before Start.
		/// </summary>
		public void TestIsGoingToStartSoon(Test test, int repetitionNr) 
		{
			testName = test.Name;
			testRepeats = test.Repeats;
			this.repetitionNr = repetitionNr;
		}

		#endregion

		#region IDevice members
		
		/// <summary>
		/// Allocates all 80000 frames once, so parsing only overwrites existing objects, and clears
		/// synchronization and the partial telegram. In Simulate mode a missing file leaves
		/// textReader null; the first read then throws, and RunDeviceBefore's catch switches to
		/// RuntimeOnly.
		/// </summary>
		public override void Initialize() {
			datastreamParsingEnabled = false;
			currentFrameFormat = new FrameFormat(FrameLength, FrameFrequency
			                                     , VolumeUnits, VolumeScaleFactor, VolumeFieldStart, VolumeFieldEnd, VolumeFieldFormat
			                                     , TimeUnits, TimeScaleFactor, TimeFieldStart, TimeFieldEnd, TimeFieldFormat);
       		log.WarnFormat("Initialize() ... FrameFormat set to {0}", currentFrameFormat);
			datastreamFrames = new DatastreamFrame[MaxDatastreamFramesCount];
			for (int ii=0 ; ii<MaxDatastreamFramesCount ; ++ii)
				datastreamFrames[ii] = new DatastreamFrame();

			toBeFlushed = new DatastreamFrame();
			flushedFramesCount = 0;
			synchronized = false;
			synchronized2 = false;
			partOfTelegram = string.Empty;
			if (this.DebugLevel == DebugMode.None) {
				serialPort = new SerialPort(string.Format("COM{0}", myCfg.ComPortNr), myCfg.BaudRate, myCfg.Parity, myCfg.DataBits, myCfg.StopBits);
				serialPort.Handshake = myCfg.Handshake;
				serialPort.Open();
       			log.FatalFormat("{0} initialized: {1}", Name, this);
			} else if (this.DebugLevel == DebugMode.Simulate){
       			try { 
					textReader = new StreamReader(@"C:\MELSAVIA\Simulate\serialstream.txt");
				} catch (Exception) {
					System.Windows.Forms.MessageBox.Show(@"Missing file C:\MELSAVIA\Simulate\serialstream.txt");
				}
       			log.FatalFormat("{0} simulated: {1}", Name, this);
			} else {
				serialPort = null;
       			log.FatalFormat("{0} in other mode: {1}", Name, this);
			}
		}
		
		public void StartSession()
		{
			// Parsing is not enabled here, only in Start, so telegrams read before a test are just
			// flushed.
			commFailed = false;
			datastreamFramesCount = 0;
		}
		
		public void SaveMark(object mark) 
		{
		}
		
		public void EndSession()
		{
			datastreamParsingEnabled = false;
		}

		public void RunDeviceBefore() 
		{
			// Reads in both the Read and Flush states, so the serial buffer keeps draining between
			// tests. After any exception the mode becomes RuntimeOnly, which this condition
			// excludes, so later calls stop reading.
			if (this.DebugLevel == DebugMode.None || this.DebugLevel == DebugMode.Simulate) {
				try {
					if (datastreamParsingEnabled) {
						ReadDatastream(DatastreamState.Read, currentFrameFormat);
					} else {
						ReadDatastream(DatastreamState.Flush, currentFrameFormat);
					}
				} catch (Exception e) {
					this.DebugLevel = DebugMode.RuntimeOnly;
			       	log.FatalFormat("Opto-data serial port failure : {0}", e.Message);
					if (e.InnerException != null)
						log.FatalFormat("InnerMessage : {0}", e.InnerException.Message);
				}
			}
		}
		
		public void RunDeviceAfter() 
		{
		}

		public void StopDevice() {
			try {
				// The port is closed only in None mode, where Initialize opened it; any exception
				// from Close is ignored.
				if (this.DebugLevel == DebugMode.None) {
					if (serialPort != null) {
						serialPort.Close();
						serialPort = null;
					}
				}
			} catch {
			}
		}
		
		public void StopDevice2()
		{
		}
		#endregion

		#region ISequenceReadRegister members
        
        public IOperation ReadDatastreamOp()
        {
            return this;
        }

        public void Clear()
		{
			// Zeroing both the current values and the baselines makes OptoTelegramReceived take
			// the next telegram as the new baseline. ReadPulses then recomputes the results from
			// these zeros.
			sampleNr = 0;
			volumeLtr = 0;
			volumeLtr0 = 0;

			timestampSec = 0;
			timestampSec0 = 0;
			
			ReadPulses();
		}
		
		public void TestCompleted()
		{
		}

        public void Start()
        {
			Clear();
			// Resetting the count makes the new test overwrite frames from index 0.
			datastreamFramesCount = 0;
			TestStartFrameIx = 0;
			TestEndFrameIx = 0;
			int ix = Name.IndexOfAny(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', });
			string pos = (ix >= 0) ? Name.Substring(ix) : string.Empty; 
			// For a cycle started at 14:05:09, Name Opto12, test T1 and repetition 2, this gives
			// 140509_12_T1_2.txt.
			datastreamLogFileName = String.Format("{0}_{1}_{2}_{3}.txt", 
			                                      StateMachine.CycleStartTimeStamp.ToString("HHmmss")
			                                      , pos, testName, repetitionNr); 
			// The format is rebuilt from the current ProcParams at each test start and replaces
			// the one built in Initialize.
			StartParsingDatastream(new FrameFormat(FrameLength, FrameFrequency
			                                       , VolumeUnits, VolumeScaleFactor, VolumeFieldStart, VolumeFieldEnd, VolumeFieldFormat
			                                       , TimeUnits, TimeScaleFactor, TimeFieldStart, TimeFieldEnd, TimeFieldFormat));
        }

        public Event Run()
        {
			sampleNr++;
			
			ReadPulses();

			// The fourth Run after Clear sets the start values, skipping the first three samples.
			if (sampleNr == 4) {
				volumeLtrStart = volumeLtr;
				timestampSecStart = timestampSec;
				TestStartFrameIx = frameIx;
			}

			// Four-stage shift register: after Run call n, volumeLtrEnd holds volumeLtr from call
			// n-3, and the timestamps below lag in the same way.
			volumeLtrEnd = volumeLtrEnd3;
			volumeLtrEnd3 = volumeLtrEnd2;
			volumeLtrEnd2 = volumeLtrEnd1;
			volumeLtrEnd1 = volumeLtr;

			timestampSecEnd = timestampSecEnd3;
			timestampSecEnd3 = timestampSecEnd2;
			timestampSecEnd2 = timestampSecEnd1;
			timestampSecEnd1 = timestampSec;
			
			TestEndFrameIx = frameIx - 3;	// -3 because of delay through FIR filter
			
            return Event.ReadRegisterDone;
        }

		public double VolumeLtrStart {
			get {return volumeLtrStart;}
		}

		public double VolumeLtrEnd {
			get {return volumeLtrEnd;}
		}

		public bool NoSamples {
			// True when the end timestamp is not above the start by more than float.Epsilon, for
			// example when no telegram arrived and both are still 0.
			get {return (timestampSecEnd - timestampSecStart) < float.Epsilon;}
		}

		public double TimestampSecStart {
			get {return timestampSecStart;}
		}

		public double TimestampSecEnd {
			get {return timestampSecEnd;}
		}

        public void Stop()
        {
        	// A frame is marked only when its index is above 0, inside the array and parsed OK.
        	// The start frame also sets the static reference that TimeDelta uses for every frame.
        	if ((TestStartFrameIx > 0) && (TestStartFrameIx < datastreamFrames.Length) && (datastreamFrames[TestStartFrameIx].Flags == FrameFlags.OK)) {
        		datastreamFrames[TestStartFrameIx].Flags = FrameFlags.OK_TestStart;
        		DatastreamFrame.TestStartTimestampDec = datastreamFrames[TestStartFrameIx].TimestampDec(currentFrameFormat);
        	}
        	
        	if ((TestEndFrameIx > 0)  && (TestEndFrameIx < datastreamFrames.Length) && (datastreamFrames[TestEndFrameIx].Flags == FrameFlags.OK)) {
        		datastreamFrames[TestEndFrameIx].Flags = FrameFlags.OK_TestEnd;
        	}
        	
        	// After this, RunDeviceBefore only flushes, so datastreamFramesCount no longer grows
        	// while the filter and log run.
        	StopParsingDatastream();
        	DatastreamFrame.FIRFilterFlow(datastreamFrames, datastreamFramesCount);
        	SaveDatastreamLog(currentFrameFormat);
        }
        
        private void SaveDatastreamLog(FrameFormat ff)
        {
			// The log goes into two-digit year, month and day folders under ProcessData, taken
			// from the cycle start time.
			string dir = string.Format(@"C:\MELSAVIA\ProcessData\{0}\{1}\{2}\", 
                                       StateMachine.CycleStartTimeStamp.ToString("yy")
			                           , StateMachine.CycleStartTimeStamp.ToString("MM")
			                           , StateMachine.CycleStartTimeStamp.ToString("dd"));
			string fullDatastreamLogFileName = dir + datastreamLogFileName;
        	try  {
        		Directory.CreateDirectory(dir);
				double scalingFactor = ScalingFactor();
						
				using (TextWriter sw = new StreamWriter(fullDatastreamLogFileName)) {
					// Frame 0 is written with no predecessor; each later frame gets the one before
					// it.
					sw.WriteLine(datastreamFrames[0].ToString(ff, null));
					for (int ii=1 ; ii<datastreamFramesCount ; ++ii)
						sw.WriteLine(datastreamFrames[ii].ToString(ff, datastreamFrames[ii-1]));
					sw.Close();
				}
			} catch (Exception ex) {
				// On any failure the partly written file is deleted and the error is logged.
				File.Delete(fullDatastreamLogFileName);
				log.ErrorFormat(string.Format("Error writing into file {0}", fullDatastreamLogFileName));
				log.ErrorFormat(string.Format("Exception message: {0}", ex.Message));
			}
        }

		private void ReadPulses()
		{
			// Volume is the absolute change since the baseline volumeLtr0; at 1000 pulses per
			// liter, 0.0124 L rounds to 12 pulses.
			beginWMState = volumeLtr0;
			endWMState = volumeLtr;
			wmVolume = Math.Abs(endWMState - beginWMState);
			wmPulses = System.Convert.ToInt32(Math.Round(wmVolume * PulsesPerLtr));
			wmRefPulses =  StateMachine.ControlBoardMain.RefPulses;
			wmTestTime = timestampSec - timestampSec0;
		}
		
        #endregion

		#region IRegReaderDatastreamMngmnt members
        
		public int FlushedFramesCount {
			get {return flushedFramesCount;}
			// Setting the count also sets both history values, so the next FlushedFramesDelta
			// counts only frames flushed after the assignment.
			set {flushedFramesCount = lastFlushedFramesCount = lastFlushedFramesCount_1 = value;}
		}
		
		public int FlushedFramesDelta {
			// Reading has a side effect: it returns the larger of the last two increments and
			// shifts the history. After setting 100, counts of 103 and then 105 read as max(3, 0)
			// = 3 and max(2, 3) = 3.
			get { 
				int delta = Math.Max(flushedFramesCount - lastFlushedFramesCount, 
				                     lastFlushedFramesCount - lastFlushedFramesCount_1);
				lastFlushedFramesCount_1 = lastFlushedFramesCount;
				lastFlushedFramesCount = flushedFramesCount;
				return delta;
			}
		}
		
		private void StartParsingDatastream(FrameFormat ff)
		{
			currentFrameFormat = ff;
			datastreamParsingEnabled = true;
       		log.WarnFormat("StartParsingDatastream() ... FrameFormat set to {0}", currentFrameFormat);
		}

		private void StopParsingDatastream()
		{
			datastreamParsingEnabled = false;
		}

		/// <summary>
		/// In None mode all bytes already received are read without waiting. In Simulate mode one
		/// file line is read per call, with CR LF appended.
		/// </summary>
		private void ReadDatastream(DatastreamState streamState, FrameFormat ff)
		{
			string str = null;
			if (this.DebugLevel == DebugMode.None) {
				int bytesToRead;
				bytesToRead = serialPort.BytesToRead;
				char[] buffer = new char[bytesToRead];
				serialPort.Read(buffer, 0, bytesToRead);
				str = new string(buffer);
			} else if (this.DebugLevel == DebugMode.Simulate){
				str = textReader.ReadLine() + "\r\n";
			}
				
			if (str == null) 
				return;
			
			// Leftover text from the previous call is prepended, so a telegram split across reads
			// is joined again.
			string sToBeParsed = string.Concat(partOfTelegram, str);
			while (true) {
				int endOfTelegramIx = sToBeParsed.IndexOf("\r\n");
				// The loop exits only here, so partOfTelegram always ends up holding just the
				// unconsumed tail, possibly empty.
				if (endOfTelegramIx < 0) {
					// too little data in buffer
					partOfTelegram = sToBeParsed;
					return;
				}
				if (streamState == DatastreamState.Read) {
					if (datastreamFramesCount >= datastreamFrames.Length) {
						// frame array is full, drop the telegram
						sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
					} else if (endOfTelegramIx < (ff.FrameLength-2)) {
						// A CR LF found before FrameLength-2 characters marks a fragment. The
						// first one after Initialize is dropped and only sets synchronized; later
						// ones record a SyncError frame, so indexes still follow arrival order.
						sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
						if (synchronized) {
							// discard telegram as we have lost syncrhonization
							datastreamFrames[datastreamFramesCount].Counter = datastreamFramesCount;
							datastreamFrames[datastreamFramesCount++].SetFlags(FrameFlags.SyncError);
						}
						synchronized = true;
					} else  {
						// there is enough data;
						if (datastreamFrames[datastreamFramesCount].UpdateFromString(sToBeParsed.Substring((endOfTelegramIx-ff.FrameLength+2), ff.FrameLength), ff, datastreamFramesCount, ref volumeRawExtLast, ref timestampExtLast)) {
							// The post-increment passes the stored index to OptoTelegramReceived,
							// which updates the live volume and time that Run samples.
							OptoTelegramReceived(datastreamFramesCount++, synchronized2);
							if (FrameReceivedHandler != null)
								OnFrameReceived(this, new FrameReceivedEventArgs(sToBeParsed.Substring((endOfTelegramIx-ff.FrameLength+2), ff.FrameLength)));
							synchronized2 = synchronized;	// to be sure to get this ..
							sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
						} else  {
							datastreamFrames[datastreamFramesCount].Counter = datastreamFramesCount;
							// A failed parse still takes up a slot, so frame indexes keep matching
							// arrival order. Telegrams arriving once the array is full are
							// dropped.
							datastreamFramesCount++;
							sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
						}
					}
				} else {
					// just dummy dummping on the floor, syncing bytes
					if (endOfTelegramIx < (FrameLength-2)) {
						sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
						synchronized = true;
					} else if (toBeFlushed.UpdateFromStringDummy(sToBeParsed.Substring((endOfTelegramIx-ff.FrameLength+2)), ff)) {
						// Flushed telegrams are only checked for their CR LF ending and counted
						// for FlushedFramesDelta; no frame data is stored.
						flushedFramesCount++;
						synchronized2 = synchronized; // to be sure to get this ..
						sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
					} else {
						sToBeParsed = sToBeParsed.Substring(endOfTelegramIx + 2);
					}
				}
			}
		}
		
		private bool datastreamParsingEnabled;
		private FrameFormat currentFrameFormat;
		
		/// <summary>
		/// synchronized turns true at the first fragment; synchronized2 copies it after each
		/// accepted or flushed telegram.
		/// </summary>
		private bool synchronized;
		private bool synchronized2;
		private string partOfTelegram;

		private void OptoTelegramReceived(int currentIx, bool async) 
		{
			frameIx = currentIx;
			
			lastVolumeRaw = volumeRawExtLast;
			lastTimestamp = timestampExtLast;

			// While both the current value and the baseline are 0, as after Clear, the first
			// telegram's value also becomes the baseline, so the measured change starts at 0. A
			// raw counter of 123456 with scale factor 1000 gives 123.456.
			if ((volumeLtr == 0) && volumeLtr0 == 0) {
				volumeLtr = (double)lastVolumeRaw / (double)currentFrameFormat.VolumeScaleFactor;
				volumeLtr0 = volumeLtr;
			} else {
				volumeLtr = (double)lastVolumeRaw / (double)currentFrameFormat.VolumeScaleFactor;
			}
			if ((timestampSec == 0) && timestampSec0 == 0) {
				timestampSec = (double)lastTimestamp / (double)currentFrameFormat.TimeScaleFactor;
				timestampSec0 = timestampSec;
			} else {
				timestampSec = (double)lastTimestamp / (double)currentFrameFormat.TimeScaleFactor;
			}
		}
		
		public event EventHandler<FrameReceivedEventArgs> FrameReceivedHandler;
		
        public void OnFrameReceived(object sender, FrameReceivedEventArgs args)
        {
            if (FrameReceivedHandler == null)
                return;
            // Subscriber exceptions are discarded, so a failing handler does not stop
            // ReadDatastream's loop.
            try {
                FrameReceivedHandler(sender, args);
            } catch (Exception) {
            }
        }

		#endregion
		
		public static double UnitVolume(Unit units, double scaleFactor)
        {
            // Units that are not volumes give 1.
            if (Units.IsQuantity(units, Quantity.Volume))
                return Units.ConvertFrom(units, 1) * scaleFactor;
            return 1;
        }
		
		public double ScalingFactor()
		{
			double volumeShift;
			volumeShift = 1.000;
			return volumeShift;
		}

		#region Device data
		
		long lastVolumeRaw;
		long lastTimestamp;
		
		double volumeLtr;
		double volumeLtr0;
		
		double volumeLtrStart;
		double volumeLtrEnd;
		double volumeLtrEnd1;
		double volumeLtrEnd2;
		double volumeLtrEnd3;

		bool lastTimestampValid;
		
		double timestampSec;
		double timestampSec0;
		
		double timestampSecStart;
		double timestampSecEnd;
		double timestampSecEnd1;
		double timestampSecEnd2;
		double timestampSecEnd3;
		
		/// <summary>
		/// frameIx is the array index of the latest accepted telegram. Run copies it into
		/// TestStartFrameIx and TestEndFrameIx, which Stop uses to mark frames.
		/// </summary>
		private int frameIx;
		public int TestStartFrameIx;
		public int TestEndFrameIx;
		#endregion

		#region DataStream stuff
		
		/// <summary>
		/// Allocated once in Initialize; datastreamFramesCount is the number of slots filled for
		/// the current test.
		/// </summary>
		private DatastreamFrame[] datastreamFrames;
		private const int MaxDatastreamFramesCount = 80000;	//preferably large enough to hold 
															//all cycle data: 450 cycles * 151 samples = 68250
		private int datastreamFramesCount;
		
		private string datastreamLogFileName;
		
		/// <summary>
		/// A reused scratch frame for Flush mode, so telegrams read between tests never touch the
		/// recorded array.
		/// </summary>
		private DatastreamFrame toBeFlushed;
		private int flushedFramesCount;
		private int lastFlushedFramesCount_1;
		private int lastFlushedFramesCount;
		#endregion

		#region Serial port comm data
		private SerialPort serialPort;
		private TextReader textReader;
		#endregion
	
		/// <summary>
		/// Counts Run calls since Clear; the value 4 selects the start sample.
		/// </summary>
		private int sampleNr;
	}


	public class FrameReceivedEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the FrameLength-character telegram, CR LF included, exactly as passed to
		/// UpdateFromString.
		/// </summary>
		public string Data;
		
		public FrameReceivedEventArgs(string data)
		{
			Data = data;
		}
	}
}
