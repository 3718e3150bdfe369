/*
 * Connects the bench state machine and the UI in both directions. UI commands go through Ui2Bench
 * into a locked queue that the bench drains. Everything the bench reports goes out through static
 * events, each raised by an On… or Bench2UI method that returns at once when nobody has
 * subscribed; most of these catch and log handler exceptions so that a failing UI handler does not
 * break the caller. Some raisers first act on shared process data: test selection and flow
 * detection clear it, and test completion saves it. The EventArgs classes carry the payloads, and
 * TestProgressEventArgs keeps static phase timing across instances to compute a percentage.
 */
using System;
using System.Collections.Generic;

using log4net;

using Common;


using Config.Entities;

using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;

using Results.Entities;

using NHibernate;

using MELSAVIA.UI.Bench.Components;

using Event = Events.Entities.Event;
using EventsDB = Events.DB;

namespace MELSAVIA.UiBridge
{
    public class ActivityEventArgs : EventArgs
    {
        /// <summary>
        /// OnActivity sends Activity with Message null, and OnMessage and OnError send Message with
        /// Activity null; none of the raisers here sends All.
        /// </summary>
        public enum Update
        {
            All = 0,
            Activity = 1,
            Message = 2
        }

        public Update Cmd;

        public string Activity;
        public string Message;          // May be null; if null, ignore
        public bool ErrorMsg;				// Even if Message is written anyway.
                                            // Errors may be shown in other colour by UI

        public ActivityEventArgs(Update cmd, string activity, string message, bool errorMsg)
        {
            Cmd = cmd;
            Activity = activity;
            Message = message;
            ErrorMsg = errorMsg;
        }


    }

    public class AdjustmentInProgressEventArgs : EventArgs
    {
        public string TestName;

        public AdjustmentInProgressEventArgs(string testName)
        {
            TestName = testName;
        }

    }

    static class Bridge
	{
        /// <summary>
        /// Receives the exceptions thrown by UI handlers that the raisers catch.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(Bridge));

		// Around here, this is the only way for the UI to command the bench
		// to do something, so without this Queue, we'd be totally clueless and helpless.
		public static readonly Queue<UI2BenchCmd> Ui2MachineQueue = new Queue<UI2BenchCmd>();
		/// <summary>
		/// Enqueues while holding the queue's own lock; Queue&lt;T&gt; is not thread-safe, so any
		/// code dequeuing must lock the same object.
		/// </summary>
		public static void Ui2Bench(UI2BenchCmd cmd)
		{
			lock (Ui2MachineQueue) { Ui2MachineQueue.Enqueue(cmd); }
		}



		public static int BatchNr;



		// Used for enabling/disabling Bench control buttons
		public static event EventHandler<ButtonsEtcEventArgs> ButtonsEtcHandler;
		/// <summary>
		/// Bridge is static, so the sender is null; handler exceptions are logged and not rethrown
		/// to the bench.
		/// </summary>
		public static void Bench2UI(ButtonsEtc flags)
		{
			if (ButtonsEtcHandler == null)
				return;

			try { ButtonsEtcHandler(null, new ButtonsEtcEventArgs(flags)); }
			catch (Exception ex) { log.Error("UiEventHandler(...) failed", ex); }
		}


		public static event EventHandler<ProcedureSelectedEventArgs> ProcedureSelectedHandler;
		/// <summary>
		/// Same pattern as every logged raiser here: no subscriber means an immediate return, and a
		/// throwing handler is logged and swallowed.
		/// </summary>
		public static void OnProcedureSelected(object sender, ProcedureSelectedEventArgs data)
		{
			if (ProcedureSelectedHandler == null) return;
			try { ProcedureSelectedHandler(sender, data); }
			catch (Exception ex) { log.Error("ProcedureSelectedHandler(...) failed", ex); }
		}

		public static event EventHandler<TestSelectedEventArgs> TestSelectedHandler;
		public static void OnTestSelected(object sender, TestSelectedEventArgs data)
		{
            // Clearing runs before the subscriber check, so a newly selected test always starts
            // with empty process values, even when no UI is listening.
            Rig.Sequences.ProcessData.ClearProcessValues();

			if (TestSelectedHandler == null) return;
			try { TestSelectedHandler(sender, data); }
			
			catch (Exception ex) { log.Error("TestSelectedHandler(...) failed", ex); }
		}

		public static event EventHandler<FlowDetectedEventArgs> FlowDetectedHandler;
		public static void OnFlowDetected(object sender, FlowDetectedEventArgs data)
		{
            // As with test selection, a detected flow resets the process values whether or not
            // anyone handles the event.
            Rig.Sequences.ProcessData.ClearProcessValues();

			if (FlowDetectedHandler == null) return;
			try { FlowDetectedHandler(sender, data); }
			catch (Exception ex) { log.Error("FlowDetectedHandler(...) failed", ex); }
		}

		public static event EventHandler<TestProgressEventArgs> TestProgressHandler;
		public static void OnTestProgress(object sender, TestProgressEventArgs data)
		{
			if (TestProgressHandler == null) return;
			try { TestProgressHandler(sender, data); }
			catch (Exception ex) { log.Error("TestProgressHandler(...) failed", ex); }
		}

        public static event EventHandler<AdjustmentInProgressEventArgs> AdjustmentInProgressHandler;
        /// <summary>
        /// Passes the caller's args object through unchanged; AdjustmentInProgressEventArgs carries
        /// only the test name.
        /// </summary>
        public static void OnAdjustmentInProgress(object sender, AdjustmentInProgressEventArgs data)
        {
            if (AdjustmentInProgressHandler == null) return;
            try { AdjustmentInProgressHandler(sender, data); }
            catch (Exception ex) { log.Error("AdjustmentInProgressHandler(...) failed", ex); }
        }

        public static event EventHandler<PulsesTestInProgressEventArgs> PulsesTestInProgressHandler;
        public static void OnPulsesTestInProgress(object sender, PulsesTestInProgressEventArgs data)
        {
            if (PulsesTestInProgressHandler == null) return;
            try { PulsesTestInProgressHandler(sender, data); }
            catch (Exception ex) { log.Error("PulsesTestInProgressHandler(...) failed", ex); }
        }

        public static event EventHandler<CompoundDetectionEventArgs> CompoundDetectionHandler;

        /// <summary>
        /// Takes a plain string and wraps it, so each handler receives a new
        /// CompoundDetectionEventArgs.
        /// </summary>
        public static void OnCompoundDetection(object sender, string message)
        {
            if (CompoundDetectionHandler == null) return;
            try { CompoundDetectionHandler(sender, new CompoundDetectionEventArgs(message)); }
            catch (Exception ex) { log.Error("CompoundDetectionHandler(...) failed", ex); }
        }

        // The difference with ProcedureCompletedHandle is that this event will be called when all required measurements
        // and calcultions of a test (that may have multiple repetitions) have been performed.
        // The ProcedureCompletedHandler event is called when all required measurements and calcultions
        // of a whole procedure are completed. 
        public static event EventHandler<TestCompletedEventArgs> TestCompletedHandler;
		public static void OnTestCompleted(object sender, TestCompletedEventArgs data)
		{
            // Saving runs before the subscriber check and outside the try, so it happens even with
            // no listener, and an exception from it reaches the caller before any handler is
            // notified.
            Rig.Sequences.ProcessData.SaveProcessData();

            if (TestCompletedHandler == null) return;
            try { TestCompletedHandler(sender, data); }
            catch (Exception ex) { log.Error("TestCompletedHandler(...) failed", ex); }
		}


		public static event EventHandler<ProcedureCompletedEventArgs> ProcedureCompletedHandler;
		public static void OnProcedureCompleted(object sender, ProcedureCompletedEventArgs data)
		{
			if (ProcedureCompletedHandler == null) return;
			try { ProcedureCompletedHandler(sender, data); }
			catch (Exception ex) { log.Error("ProcedureCompletedHandler(...) failed", ex); }
		}

		// This handler is called with the progress phase, e.g., "Reference measurement.." and also info messages, and also error messages
		// arrive here.
		public static event EventHandler<ActivityEventArgs> ActivityHandler;
		/// <summary>
		/// Sets Cmd to Activity with Message null and ErrorMsg false, so the UI updates only the
		/// activity text.
		/// </summary>
		public static void OnActivity(object sender, string activity)
		{
			if (ActivityHandler == null) return;
			try { ActivityHandler(sender, new ActivityEventArgs(ActivityEventArgs.Update.Activity, activity, null, false)); }
			catch (Exception ex) { log.Error("ActivityHandler(...) failed", ex); }
		}

		// This handler is called when a short feedback message has to be shown.
		// So this doesn't affect the values that are printed in the 'Activity' field.
		public static void OnMessage(object sender, string message)
		{
			if (ActivityHandler == null) return;
			try { ActivityHandler(sender, new ActivityEventArgs(ActivityEventArgs.Update.Message, null, message, false)); }
			catch (Exception ex) { log.Error("ActivityHandler(...) failed", ex); }
		}

		// This handler is called when a error message has to be shown.
		// So this doesn't affect the values that are printed in the 'Activity' field.
		public static void OnError(object sender, string message)
		{
			if (ActivityHandler == null) return;
			// Uses the same Message command as OnMessage; the only difference is ErrorMsg set to
			// true.
			try { ActivityHandler(sender, new ActivityEventArgs(ActivityEventArgs.Update.Message, null, message, true)); }
			catch (Exception ex) { log.Error("ActivityHandler(...) failed", ex); }
		}


		// Once per StateMachine-tick, the StateMachine passes its current status
		// to the UI through StateMachineTickHandler
		public static event EventHandler<StateMachineTickEventArgs> StateMachineTickHandler;
		public static void OnStateMachineTick(object sender, StateMachineTickEventArgs args)
		{
			// Unlike the other raisers there is no try/catch, so an exception from a tick handler
			// propagates to the code that raised the tick.
			if (StateMachineTickHandler != null)
				StateMachineTickHandler(sender, args);
		}

		public static event EventHandler<StateChangedEventArgs> StateChangedHandler;
		public static void OnStateChanged(object sender, string stateChangedMsg)
		{
			if (StateChangedHandler == null)
				return;
			try
			{ StateChangedHandler(sender, new StateChangedEventArgs(stateChangedMsg)); }
			catch (Exception ex) { ex.ToString(); }
		}


		public static event EventHandler<EventArgs> CloseModelessFormHandler;
		public static void OnCloseModelessForm(object sender, EventArgs args)
		{
			if (CloseModelessFormHandler == null)
				return;

			// Handlers receive null as their EventArgs, whatever args the caller passed.
			try { CloseModelessFormHandler(sender, null); }
			catch (Exception ex) { log.Error("CloseModelessFormHandler(...) failed", ex); }
		}

		public static event EventHandler<CameraUICmdEventArgs> CameraUICmdHandler;
		public static void OnCameraUICmd(object sender, CameraUICmdEventArgs data)
		{
			if (CameraUICmdHandler == null)
				return;
			try { CameraUICmdHandler(sender, data); }
			catch (Exception ex) { log.Error("CameraUICmdHandler(...) failed", ex); }
		}

		public static event EventHandler<CameraInfoEventArgs> CameraInfoHandler;
		public static void OnCameraInfo(int cameraIdx, string info)
		{
			if (CameraInfoHandler == null)
				return;

			// Camera raisers take no sender and pass null; cameraIdx identifies which camera the
			// info comes from.
			try { CameraInfoHandler(null, new CameraInfoEventArgs(cameraIdx, info)); }
			catch (Exception ex) { log.Error("CameraInfoHandler(...) failed", ex); }
		}

		public static event EventHandler<ImageEventArgs> ImageHandler;
		public static void OnImage(int cameraIdx, System.Drawing.Image image)
		{
			if (ImageHandler == null)
				return;

			try { ImageHandler(null, new ImageEventArgs(cameraIdx, image)); }
			catch (Exception ex) { log.Error("ImageHandler(...) failed", ex); }
		}

		public static event EventHandler<SaveSettingsEventArgs> SaveSettingsHandler;
		public static void OnSaveSettings(object sender, SaveSettingsEventArgs data)
		{
			if (SaveSettingsHandler == null)
				return;
			try { SaveSettingsHandler(sender, data); }
			catch (Exception ex) { log.Error("SaveSettingsHandler(...) failed", ex); }
		}

		public static event EventHandler<EventEventArgs> EventHandler;

		public static void TriggerEvent
			(ISession session, string source, EventClass clss, Severity severity,
			 string message, string moreInfo, SubscriberGroup groups)
		{
			// The event is stored through the given session before any handler sees it; SaveEvent
			// sits outside the try, so if it throws, no handler is notified.
			Event evnt = new Event(null, source, clss, severity, message, moreInfo, null, 0UL);
			// This function associates newly created SubscriberDistributions,
			// when stored by SaveEvent(), to the old event
			EventsDB.SaveEvent(session, evnt, groups);
			if (EventHandler != null)
			{
				try { EventHandler(null, new EventEventArgs(evnt)); }
				catch (Exception ex) { log.Error("EventHandler(...) failed", ex); }
			}
		}
		public static void TriggerEvent(ISession session, Event evnt)
		{
			// This overload routes the event to its own SubscriberGroups instead of a separately
			// supplied set.
			EventsDB.SaveEvent(session, evnt, evnt.SubscriberGroups);
			if (EventHandler != null)
			{
				try { EventHandler(null, new EventEventArgs(evnt)); }
				catch (Exception ex) { log.Error("EventHandler(...) failed", ex); }
			}
		}


		public static event EventHandler<RouteChangeArgs> RouteChangeHandler;
		public static void OnRouteChange(object sender, RouteChangeArgs args)
		{
			if (RouteChangeHandler == null) return;
			try { RouteChangeHandler(sender, args); }
			catch (Exception ex) { log.Error("RouteChangeHandler(...) failed", ex); }
		}

		public static event EventHandler<MeasurementRequestArgs> MeasurementRequestHandler;
		public static void OnMeasurementRequest(object sender, MeasurementRequestArgs args)
		{
			if (MeasurementRequestHandler == null) return;
			try { MeasurementRequestHandler(sender, args); }
			catch (Exception ex) { log.Error("MeasurementRequestHandler(...) failed", ex); }
		}

		public static event EventHandler<SetpointChangeArgs> SetpointChangeHandler;
		public static void OnSetpointChange(object sender, SetpointChangeArgs args)
		{
			if (SetpointChangeHandler == null) return;
			try { SetpointChangeHandler(sender, args); }
			catch (Exception ex) { log.Error("SetpointChangeHandler(...) failed", ex); }
		}

	}

	public class ButtonsEtcEventArgs : EventArgs
	{
		public ButtonsEtc Flags;

		public ButtonsEtcEventArgs(ButtonsEtc flags)
		{
			Flags = flags;
		}
	}

	public class CameraInfoEventArgs : EventArgs
	{
		public int CameraIdx;
		public string Info;

		public CameraInfoEventArgs(int cameraIdx, string info)
		{
			CameraIdx = cameraIdx;
			Info = info;
		}
	}

	public class CameraUICmdEventArgs : EventArgs
	{
		public CameraUICmd CameraUICmd;
		public int CameraIdx;

		public CameraUICmdEventArgs(CameraUICmd cameraUICmd, int cameraIdx)
		{
			this.CameraUICmd = cameraUICmd;
			CameraIdx = cameraIdx;
		}
	}

    public class CompoundDetectionEventArgs : EventArgs
    {
        public string Message;

        public CompoundDetectionEventArgs(string message)
        {
            Message = message;
        }
    }
	public class EmergencyStopEventArgs : EventArgs
	{
		public enum State
		{
			Unknown = 0,
			Inactive = 1,
			Active = 2,
			CloseForm = 3,
		}

		public State EmergencyStopState;

		public EmergencyStopEventArgs(State emergencyStopState)
		{
			EmergencyStopState = emergencyStopState;
		}
	}

	public class FlowDetectedEventArgs : EventArgs
	{
		public double Qdetected;
		public double Qfrom;
		public double Qto;
		public double TestTime; // Added after 530
		public int TotalPulses;

		public FlowDetectedEventArgs
			(double qDetected, double qFrom, double qTo, double testTime, int totalPulses)
		{
			Qdetected = qDetected;
			Qfrom = qFrom;
			Qto = qTo;
			TestTime = testTime;
            TotalPulses = totalPulses;
        }
	}

	public class ImageEventArgs : EventArgs
	{
		public int CameraIdx;
		public System.Drawing.Image Image;

		public ImageEventArgs(int cameraIdx, System.Drawing.Image image)
		{
			CameraIdx = cameraIdx;
			Image = image;
		}
	}
	public class EventEventArgs : EventArgs
	{
		public Event Evnt;

		public EventEventArgs(Event evnt)
		{
			Evnt = evnt;
		}
	}

	public class MeasurementRequestArgs : EventArgs
	{
		public string Name;
		public MeasurementRequestArgs(string name)
		{
			Name = name;
		}
	}

	public class ProcedureCompletedEventArgs : EventArgs
	{
		public Config.Entities.Procedure Procedure;

		public ProcedureCompletedEventArgs(Config.Entities.Procedure procedure)
		{
			Procedure = procedure;
		}
	}

	public class ProcedureSelectedEventArgs : EventArgs
	{
		public Config.Entities.Procedure Procedure;

		public ProcedureSelectedEventArgs(Config.Entities.Procedure procedure)
		{
			Procedure = procedure;
		}
	}
    class ProcessDataEventArgs : EventArgs
    {
        public string CompleteTestName;
        public int Part;
        public int Repeats;
        public int RepetitionNr;
        public Progress TestPhase;
        public int Time;
        public float Flow;
        public float Temperature;
        public float Pressure;
        public float RegValvePosition;
        public ProcessDataEventArgs(string testName, int testRepeats, int testPart, int repetitionNr, Progress testPhase)
        {
            // Combines the test name with its repeat count and repetition number through
            // Results.Utils, the same way TestProgressEventArgs builds its TestName.
            CompleteTestName = Results.Utils.GetTestName(testName, testRepeats, repetitionNr);
            Part = testPart;
            Repeats = testRepeats;
            RepetitionNr = repetitionNr;
            TestPhase = testPhase;
            // Time is read from the state machine clock at construction, and the four process
            // values are computed from it by CalcSinusFunction_2 instead of being taken from
            // measurements.
            Time = Rig.StateMachine.Time;

            Flow = CalcSinusFunction_2(1, Time);
            Temperature = CalcSinusFunction_2(2, Time);
            Pressure = CalcSinusFunction_2(3, Time);
            RegValvePosition = CalcSinusFunction_2(4, Time);
        }

        /// <summary>
        /// This overload copies Part and Repeats from the test but leaves Time, Flow, Temperature,
        /// Pressure and RegValvePosition at 0.
        /// </summary>
        public ProcessDataEventArgs(Config.Entities.Test test, int repetitionNr, Progress testPhase)
        {
            CompleteTestName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            Part = test.Part;
            Repeats = test.Repeats;
            RepetitionNr = repetitionNr;
            TestPhase = testPhase;
        }
        /// <summary>
        /// Defaults the repetition number to 1.
        /// </summary>
        public ProcessDataEventArgs(Config.Entities.Test test, Progress testPhase)
            : this(test, 1, testPhase)
        {
        }

        /// <summary>
        /// Sums a product of two sines with amplitude 20 and one sine with amplitude 200, so the
        /// magnitude never exceeds 220; idx+1 scales every frequency, and time 0 gives exactly 0.
        /// </summary>
        protected float CalcSinusFunction_2(int idx, int time)
        {
            return (float)(20 * Math.Sin(40 * (idx + 1) * time * Math.PI / 5800) * Math.Sin(160 * (idx + 1) * time * Math.PI / 5800)) +
                        (float)(200 * Math.Sin(4 * (idx + 1) * time * Math.PI / 5800));
        }
    }

    public class PulsesTestInProgressEventArgs : EventArgs
    {
        public string TestName;

        public double MinPulsesCount; // Minimal count for all Generators

        public PulsesTestInProgressEventArgs(string testName, double minPulsesCount)
        {
            TestName = testName;

            MinPulsesCount = minPulsesCount;
        }
    }

    public class RouteChangeArgs : EventArgs
	{
		public readonly int BitNr;

		public RouteChangeArgs(int bitNr)
		{
			this.BitNr = bitNr;
		}
	}


	public class SaveSettingsEventArgs : EventArgs
	{
		public SaveSettingsEventArgs()
		{
		}
	}

	public class SetpointChangeArgs : EventArgs
	{
		public string Name;
		public bool Increase;
		public SetpointChangeArgs(string name, bool increase)
		{
			Name = name;
			Increase = increase;
		}
	}


	public class StateChangedEventArgs : EventArgs
	{
		public string StateChangedMsg;

		public StateChangedEventArgs(string stateChangedMsg)
		{
			StateChangedMsg = stateChangedMsg;
		}
	}

	public class StateMachineTickEventArgs : EventArgs
	{
		public readonly Dirichlet.Numerics.UInt128 Route;
		public readonly bool[] MsrmntAvailableFlags;	// Tells if a measurement is available
		public readonly double[] MeasuredValues;	// Only read if corresponding flag in 'MsrmntAvailableBits' is set
		public readonly string[] AltStrings;
		public readonly double[] Setpoints;
		public readonly SchematicDrawing.DrawingShape[] CustomBitmaps;

		public StateMachineTickEventArgs
			(Dirichlet.Numerics.UInt128 route,
			 bool[] msrmntAvailableFlags, double[] measuredValues, string[] altStrings,
			 double[] setpoints, SchematicDrawing.DrawingShape[] customBitmaps)
		{
			Route = route;
			MsrmntAvailableFlags = msrmntAvailableFlags;
			MeasuredValues = measuredValues;
			AltStrings = altStrings;
			Setpoints = setpoints;
			CustomBitmaps = customBitmaps;
		}
	}

	public class TestCompletedEventArgs : EventArgs
	{
		public string TestName;
		public TestRslt TestRslt;

		public TestCompletedEventArgs(string testName, TestRslt testRslt)
		{
			TestName = testName;
			TestRslt = testRslt;
		}
	}

    public class TestProgressEventArgs : EventArgs
    {
        public string TestName;
        public int Part;    // Added [Results v4.5]
        public int Repeats;    // Added [Results v4.5]
        public int RepetitionNr;    // Separate field [Results v4.5]
        public Progress Phase;    // Added [Results v4.5]
        public int Progress;

		public float OveralProgress;

		/// <summary>
		/// Shared by every instance: the per-phase time estimates, their running sums, the last
		/// phase seen, and the StateMachine time when that phase began.
		/// </summary>
		private static int[] estimatedTime;
		private static int[] cumulativeSumsOfEstimates;
		private static int currentPhaseStartTime;
		private static Progress currentPhase;

		static TestProgressEventArgs()
		{
			// Each phase before Finished starts with an estimate of 10, so the numeric value of
			// Finished sets the array length.
			int[] estTime = new int[(int)Common.Progress.Finished];
			for (int p = 0; p < estTime.Length; p++)
				estTime[p] = 10;

			cumulativeSumsOfEstimates = new int[(int)Common.Progress.Finished];
			SetEstimatedTimes(estTime);

			// The phase clock starts when the type is first initialised, with the first phase
			// assumed to be current.
			currentPhaseStartTime = StateMachine.Time;
			currentPhase = Common.Progress.WaitingForEmptyBenchBeforeFilling;
        }

		/// <summary>
		/// An array of the wrong length is ignored and the previous estimates stay in force. For
		/// estimates 10, 10, 10 the running sums become 10, 20, 30.
		/// </summary>
		public static void SetEstimatedTimes(int[] estTime)
		{
			if (estTime.Length != (int)Common.Progress.Finished)   // Must be 8
				return;

			// Keeps the caller's array itself, so later edits to it change the per-phase caps used
			// in the constructor but not the sums until this method runs again.
			estimatedTime = estTime;
            for (int p = 0; p < estTime.Length; p++)
            {
                cumulativeSumsOfEstimates[p] = p > 0 ? cumulativeSumsOfEstimates[p - 1] : 0;
                cumulativeSumsOfEstimates[p] += estTime[p];
            }
		}

		private TestProgressEventArgs(Progress phase)
		{
			// The phase timer restarts only when the phase differs from the one passed to the
			// previous instance; repeated constructions in the same phase measure time elapsed
			// within it.
			if (phase != currentPhase)
			{
				currentPhase = phase;
				currentPhaseStartTime = StateMachine.Time;
			}

			Phase = phase;
			int phs = (int)phase;
			// t is the time spent in the current phase, capped at that phase's estimate, plus the
			// estimates of all earlier phases. With estimates of 10 and 4 ticks into phase 2, t is
			// 4 + 20 = 24.
			int t = Math.Min(StateMachine.Time - currentPhaseStartTime, estimatedTime[phs])
				  + (phs == 0 ? 0 : cumulativeSumsOfEstimates[phs - 1]);
			int tot = cumulativeSumsOfEstimates[(int)Common.Progress.Finished - 1];
			// time 'tot' for completely filling is added to the estimated time, so it can never completely fill:
			int paddedTot = tot + tot / 9;
			// Both terms gain tot/9 (integer division). With tot 80 the padding is 8: the start of
			// phase 0 gives 100*8/88 = 9, and t = 24 gives 100*32/88 = 36.
			int paddedT = t + tot / 9;
			Progress = 100 * paddedT / paddedTot;
		}

        /// <summary>
        /// Chains to the private constructor first, so the shared phase timing is updated before
        /// the name fields are filled.
        /// </summary>
        public TestProgressEventArgs(Config.Entities.Test test, int repetitionNr, Progress progress)
			: this(progress)
        {
            TestName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            Part = test.Part;
            Repeats = test.Repeats;
            RepetitionNr = repetitionNr;
        }
		public TestProgressEventArgs(Config.Entities.Test test, Progress progress)
			: this(test, 1, progress)
		{
		}

		/// <summary>
		/// Does not chain to the private constructor: Phase keeps its default, the static phase
		/// timer is left alone, and Progress is 100 or 0 depending only on TestDone.
		/// </summary>
		public TestProgressEventArgs(TestRslt testRslt)
        {
            TestName = testRslt.Name();
            Part = testRslt.Part;
            Repeats = testRslt.Repeats();
            RepetitionNr = testRslt.RepetitionNr;
            Progress = testRslt.TestDone ? 100 : 0;
        }
        /// <summary>
        /// The name-only form fixes Part to 0 and both Repeats and RepetitionNr to 1.
        /// </summary>
        public TestProgressEventArgs(string testName, Progress progress)
			: this(progress)
        {
            TestName = testName;
            Part = 0;
            Repeats = 1;
            RepetitionNr = 1;
        }
    }

    public class TestSelectedEventArgs : EventArgs
	{
		public Config.Entities.Test Test;
		public int RepetitionNr;
		public Rig.FeedingPath FeedingPath;
		public Rig.BenchPath BenchPath;
		public Rig.OutputPath OutputPath;
		public Rig.MetersPath MetersPath;
		public Rig.HeatMetersPath HeatMetersPath;
		public int TotalPulses;

		public TestSelectedEventArgs
			(Config.Entities.Test test, int repetitionNr,
			 Rig.FeedingPath f, Rig.BenchPath b, Rig.OutputPath o, Rig.MetersPath m, Rig.HeatMetersPath h)
		{
			Test = test;
			RepetitionNr = repetitionNr;
			FeedingPath = f;
			BenchPath = b;
			OutputPath = o;
			MetersPath = m;
			HeatMetersPath = h;
			// TotalPulses is not a constructor parameter and always starts at 0.
			TotalPulses = 0;
		}
	}
}
