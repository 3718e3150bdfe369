/*
 * Holds the reference-side measurements of one test run and works out from its settings and method
 * class what kind of test it was. Names, limits and flow targets are read through from the
 * attached TestData, and component names from the Components object it holds, so those getters
 * depend on what is attached. The method kind is found by substring matching on MethodClass or,
 * before that is set, on TestData.Method. The checks built on it decide how the run is labelled
 * for the Alvovia protocol. CopyContentFrom carries a run's measured values onto another result
 * that keeps its own identity. WriteBinary and ReadBinary store the whole result, including the
 * nested TestData and Components, in one fixed field order.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace Results.Entities
{
	/// <summary>
	/// One run of one test of a batch: when and how it ran and what the reference side of the
	/// bench measured (master meter, scale, temperatures, pressures, flow). The meters' own
	/// readings of the run are in MeterTestRslt; the test settings are in TestData and the bench
	/// components in Components.
	/// </summary>
	public class TestRslt
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		/// <summary>
		/// Only the constructor reads it, to take over the batch's start time.
		/// </summary>
		public virtual Batch Batch { get; set; }

		/// <summary>
		/// Filled from a new instance on each ReadBinary that finds it in the stream, and set to
		/// null when the stream marks it absent.
		/// </summary>
		public virtual TestData TestData { get; set; }

		/// <summary>
		/// May be shared with other results through Components.UpdateList; CopyContentFrom copies
		/// the reference, so changing its names shows in every result that holds the same instance.
		/// </summary>
		public virtual Components Components { get; set; }

		/// <summary>
		/// Part and RepetitionNr place the run within its test; RepetitionNr and TestData.Repeats
		/// together form the text returned by Name().
		/// </summary>
		public virtual Int32 Part { get; set; }

		public virtual Int32 RepetitionNr { get; set; }

		/// <summary>
		/// While this is empty, the kind checks below fall back to TestData.Method.
		/// </summary>
		public virtual String MethodClass { get; set; }

		public virtual Boolean TestDone { get; set; }

		public virtual String Remark { get; set; }

		public virtual DateTime StartTime { get; set; }

		public virtual DateTime EndTime { get; set; }

		public virtual Double FlowSetTime { get; set; }

		public virtual Double TimeBtwnMassMsrmnts { get; set; }

		public virtual Double TestTime { get; set; }

		public virtual Double TestTimeCorrection { get; set; }

		public virtual Double PulsesMaster { get; set; }

		public virtual Double ConstMasterRaw { get; set; }

		public virtual Double ConstMasterCorr { get; set; }

		public virtual Double ConstMaster { get; set; }

		public virtual Double MassStartRaw { get; set; }

		public virtual Double MassStart { get; set; }

		public virtual Double MassEndRaw { get; set; }

		public virtual Double MassEnd { get; set; }

		public virtual Double DensityIn { get; set; }

		public virtual Double DensityLine { get; set; }

		public virtual Double DensityDiv { get; set; }

		public virtual Double MassOfEvapWater { get; set; }

		public virtual Double Qdetected { get; set; }

		public virtual Double Flow { get; set; }

		public virtual Double VolumeCTV { get; set; }

		public virtual Double VolumeMaster { get; set; }

		public virtual Double ErrorMaster { get; set; }

		/// <summary>
		/// Stored as Single while the values around it are Double, so WriteBinary and ReadBinary
		/// handle them as 4-byte values; a mismatch here shifts every later field.
		/// </summary>
		public virtual Single DiverterStart { get; set; }

		public virtual Single DiverterEnd { get; set; }

		/// <summary>
		/// Both flag sets are 64-bit and are turned into text by Utils.ErrorFlagsStr through
		/// ErrorFlagsStr and InfoFlagsStr.
		/// </summary>
		public virtual Int64 ErrorFlags { get; set; }

		public virtual Int64 InfoFlags { get; set; }

		public virtual Single AmbTempMean { get; set; }

		public virtual Single AmbTempStart { get; set; }

		public virtual Single AmbTempEnd { get; set; }

		public virtual Single AmbTempMin { get; set; }

		public virtual Single AmbTempMax { get; set; }

		public virtual Single AmbPressMean { get; set; }

		public virtual Single AmbPressStart { get; set; }

		public virtual Single AmbPressEnd { get; set; }

		public virtual Single AmbPressMin { get; set; }

		public virtual Single AmbPressMax { get; set; }

		public virtual Single AmbHumiMean { get; set; }

		public virtual Single AmbHumiStart { get; set; }

		public virtual Single AmbHumiEnd { get; set; }

		public virtual Single AmbHumiMin { get; set; }

		public virtual Single AmbHumiMax { get; set; }

		public virtual Single PressUpMean { get; set; }

		public virtual Single PressUpStart { get; set; }

		public virtual Single PressUpEnd { get; set; }

		public virtual Single PressUpMin { get; set; }

		public virtual Single PressUpMax { get; set; }

		public virtual Single PressDownMean { get; set; }

		public virtual Single PressDownStart { get; set; }

		public virtual Single PressDownEnd { get; set; }

		public virtual Single PressDownMin { get; set; }

		public virtual Single PressDownMax { get; set; }

		public virtual Single PressDeltaMean { get; set; }

		public virtual Single PressDeltaStart { get; set; }

		public virtual Single PressDeltaEnd { get; set; }

		public virtual Single PressDeltaMin { get; set; }

		public virtual Single PressDeltaMax { get; set; }

		public virtual Single TempUpMean { get; set; }

		public virtual Single TempUpStart { get; set; }

		public virtual Single TempUpEnd { get; set; }

		public virtual Single TempUpMin { get; set; }

		public virtual Single TempUpMax { get; set; }

		public virtual Single TempDownMean { get; set; }

		public virtual Single TempDownStart { get; set; }

		public virtual Single TempDownEnd { get; set; }

		public virtual Single TempDownMin { get; set; }

		public virtual Single TempDownMax { get; set; }

		public virtual Single TempDivMean { get; set; }

		public virtual Single TempDivStart { get; set; }

		public virtual Single TempDivEnd { get; set; }

		public virtual Single TempDivMin { get; set; }

		public virtual Single TempDivMax { get; set; }

		public virtual Single FlowMean { get; set; }

		public virtual Single FlowStart { get; set; }

		public virtual Single FlowEnd { get; set; }

		public virtual Single FlowMin { get; set; }

		public virtual Single FlowMax { get; set; }

		public virtual Double Uncertnt { get; set; }

		public virtual Double UncertntScale { get; set; }

		public virtual Double UncertntDensity { get; set; }

		public virtual Double UncertntTemp { get; set; }

		public virtual Double UncertntPressure { get; set; }

		public virtual Single Custom1 { get; set; }

		public virtual Single Custom2 { get; set; }

		public virtual Single Custom3 { get; set; }

		public virtual Single Custom4 { get; set; }

		public virtual Single Custom5 { get; set; }

		public virtual Single Custom6 { get; set; }

		public virtual Single Custom7 { get; set; }

		public virtual Single Custom8 { get; set; }

		/// <summary>
		/// The counters are Int32, 4 bytes each in the binary stream, and sit between blocks of
		/// Single values.
		/// </summary>
		public virtual Int32 Counter1 { get; set; }

		public virtual Int32 Counter2 { get; set; }

		public virtual Int32 Counter3 { get; set; }

		public virtual Int32 Counter4 { get; set; }

		public virtual Int32 Counter5 { get; set; }

		/// <summary>
		/// Values below are kept with the result while the batch runs but are not stored in the
		/// database.
		/// </summary>
		public virtual Single Custom9 { get; set; }

		public virtual Single Custom10 { get; set; }

		public virtual Single ConductMean { get; set; }

		public virtual Single ConductStart { get; set; }

		public virtual Single ConductEnd { get; set; }

		public virtual Single ConductMin { get; set; }

		public virtual Single ConductMax { get; set; }

		public virtual Single DivStart10 { get; set; }

		public virtual Single DivStart50 { get; set; }

		public virtual Single DivStart90 { get; set; }

		public virtual Single DivEnd90 { get; set; }

		public virtual Single DivEnd50 { get; set; }

		public virtual Single DivEnd10 { get; set; }

		public virtual Double RefEnergy { get; set; }

		public virtual Boolean TestMeasured { get; set; }

		public virtual Boolean TestCollected { get; set; }

		/// <summary>
		/// All reference pulses of a prolonged test (PulsesMaster holds those of its mass-collected
		/// part); kept with the batch in memory, not stored in the database.
		/// </summary>
		public virtual Double TotalPulsesMstr { get; set; }

		#region Values of the test settings and components

		/// <summary>
		/// The test name with its repetition, as the procedure's test instances name it, e.g.
		/// "Q3 (2/3)". Empty while TestData is not set.
		/// </summary>
		public virtual String Name() => TestData != null ? Utils.GetTestName(TestData.Name, TestData.Repeats, RepetitionNr) : String.Empty;

		/// <summary>
		/// These forward to TestData and throw while it is null.
		/// </summary>
		public virtual Int32 Repeats() => TestData.Repeats;

		/// <summary>
		/// MethodAlvovia calls this for tests that are not relative error tests, so that path also
		/// needs TestData.
		/// </summary>
		public virtual String Method() => TestData.Method;

		public virtual Double Qtg() => TestData.Qtg;

		public virtual Double Qfrom() => TestData.Qfrom;

		public virtual Double Qto() => TestData.Qto;

		public virtual Double TargetVolume() => TestData.TargetVolume;

		public virtual Double TargetTime() => TestData.TargetTime;

		public virtual Double ErrLimLo() => TestData.ErrLimLo;

		public virtual Double ErrLimHi() => TestData.ErrLimHi;

		public virtual Double ErrLimMargin() => TestData.ErrLimMargin;

		public virtual Single TempLimLo() => TestData.TempLimLo;

		public virtual Single TempLimHi() => TestData.TempLimHi;

		public virtual Boolean Evaluate() => TestData.Evaluate;

		/// <summary>
		/// Casts the stored number to the Publish enum without checking that it is a defined
		/// member.
		/// </summary>
		public virtual Publish Publish() => (Publish)TestData.Publish;

		/// <summary>
		/// Component names; empty while Components is not set.
		/// </summary>
		public virtual String RefFlowmeter() => Components != null ? Components.Flowmeter : String.Empty;

		public virtual String Scale() => Components != null ? Components.Scale : String.Empty;

		public virtual String Diverter() => Components != null ? Components.Diverter : String.Empty;

		public virtual String RegValve() => Components != null ? Components.RegValve : String.Empty;

		#endregion

		#region Kind of test method

		/// <summary>
		/// The class of the test method that ran the test (its namespace below MELSAVIA.Rig, e.g.
		/// "TestMethods.FlyingStartMassCollection"), or the configured method name while the
		/// class is not set yet.
		/// </summary>
		private String MethodKind() => !String.IsNullOrEmpty(MethodClass) ? MethodClass : (TestData != null && TestData.Method != null ? TestData.Method : String.Empty);

		/// <summary>
		/// Pressure (PMax) tests: the test time is the time the pressure was held.
		/// </summary>
		public virtual Boolean IsPMaxTest() => MethodKind().Contains("PMaxTest");

		/// <summary>
		/// Standing and fixed start methods start and stop the flow with the start valve, so
		/// DiverterStart and DiverterEnd hold the valve's opening and closing times.
		/// </summary>
		public virtual Boolean IsStartStop() => MethodKind().Contains("StandingStart") || MethodKind().Contains("FixedStart");

		/// <summary>
		/// Flying start methods switch the running flow with the diverter, so DiverterStart and
		/// DiverterEnd hold the diverter's switching times.
		/// </summary>
		public virtual Boolean IsDiverter() => MethodKind().Contains("FlyingStart") || MethodKind().Contains("DiverterTest");

		/// <summary>
		/// Tests whose result is a relative error of the meters against a reference volume; the
		/// other methods (pressure, leak, evacuation, communication, camera, counters...) measure
		/// no volume.
		/// </summary>
		public virtual Boolean IsRelErrTest()
		{
			String kind = MethodKind();
			// The match is on substrings and case-sensitive. For example, any kind containing
			// "LeakTest" returns false, while an empty kind matches none of these names and
			// returns true.
			foreach (String other in new[] { "PMaxTest", "LeakTest", "Evacuation", "iPerlCommunication", "S640Communication",
				"GrabImage", "LiveStream", "RoiDetection", "ChangeFlowDirection", "OuterLoop", "Counter", "Q2CorrectionFromHistory" })
			{
				// The order of the names does not matter; the first one found ends the loop.
				if (kind.Contains(other))
					return false;
			}
			// Anything not excluded, including an unknown or empty kind, counts as a relative
			// error test.
			return true;
		}

		/// <summary>
		/// Relative error tests whose reference is the master meter's volume, not a mass or
		/// volume collected in a tank.
		/// </summary>
		public virtual Boolean IsVolumeMethod() => IsRelErrTest() && !MethodKind().Contains("MassColl") && !MethodKind().Contains("TankCollection");

		/// <summary>
		/// The method named the way the Alvovia protocol names them.
		/// </summary>
		public virtual String MethodAlvovia()
		{
			// Checked first because a PMax test is also not a relative error test and would
			// otherwise fall through to Method().
			if (IsPMaxTest())
				return "PMax";
			// Method() reads TestData directly, so this branch throws when TestData is null even
			// if MethodClass is set.
			if (!IsRelErrTest())
				return Method();
			// For example, "TestMethods.FlyingStartMassCollection" contains "MassColl", so the
			// reference is "gravimetric". IsStartStop is false and IsDiverter is true, so the
			// result is "Flying start gravimetric".
			String reference = IsVolumeMethod() ? "volumetric" : "gravimetric";
			// Start-stop is tested before the diverter, so a kind that contains both kinds of name
			// gets the standing start label.
			if (IsStartStop())
				return "Standing start " + reference;
			if (IsDiverter())
				return "Flying start " + reference;
			// A relative error method with neither start kind, such as one containing only
			// "TankCollection", returns just "gravimetric".
			return reference;
		}

		#endregion

		public virtual String ErrorFlagsStr() => Utils.ErrorFlagsStr(ErrorFlags);

		/// <summary>
		/// Info flags are formatted by the same helper as the error flags.
		/// </summary>
		public virtual String InfoFlagsStr() => Utils.ErrorFlagsStr(InfoFlags);

		#region Constructors

		/// <summary>
		/// MethodClass and Remark start empty rather than null; all numeric values keep their
		/// default of zero and the times keep DateTime's default.
		/// </summary>
		public TestRslt()
		{
			MethodClass = String.Empty;

			Remark = String.Empty;

			TestDone = false;
		}

		/// <summary>
		/// Both batch and testData may be null; a null batch makes the start time the current local
		/// time.
		/// </summary>
		public TestRslt(Batch batch, TestData testData, Int32 part, Int32 repetitionNr) : this()
		{
			Batch = batch;

			TestData = testData;

			Part = part;

			RepetitionNr = repetitionNr;

			StartTime = batch != null ? batch.StartTime : DateTime.Now;

			// EndTime starts equal to StartTime, so the run's duration reads as zero until the run
			// sets the times.
			EndTime = StartTime;
		}

		/// <summary>
		/// Copies the measured content, including Components and the unsaved values; Id, Batch,
		/// TestData, Part and RepetitionNr stay as they are. A null source changes nothing.
		/// </summary>
		public virtual void CopyContentFrom(TestRslt src)
		{
			if (src == null)
				return;

			// Copies the reference, so both results then share one Components instance, as
			// UpdateList does for equal sets.
			Components = src.Components;

			MethodClass = src.MethodClass;

			TestDone = src.TestDone;

			Remark = src.Remark;

			// Both times are taken over as they are, so the target gets the source's start time
			// and duration.
			StartTime = src.StartTime;

			EndTime = src.EndTime;

			FlowSetTime = src.FlowSetTime;

			TimeBtwnMassMsrmnts = src.TimeBtwnMassMsrmnts;

			TestTime = src.TestTime;

			TestTimeCorrection = src.TestTimeCorrection;

			PulsesMaster = src.PulsesMaster;

			ConstMasterRaw = src.ConstMasterRaw;

			ConstMasterCorr = src.ConstMasterCorr;

			ConstMaster = src.ConstMaster;

			MassStartRaw = src.MassStartRaw;

			MassStart = src.MassStart;

			MassEndRaw = src.MassEndRaw;

			MassEnd = src.MassEnd;

			DensityIn = src.DensityIn;

			DensityLine = src.DensityLine;

			DensityDiv = src.DensityDiv;

			MassOfEvapWater = src.MassOfEvapWater;

			Qdetected = src.Qdetected;

			Flow = src.Flow;

			VolumeCTV = src.VolumeCTV;

			VolumeMaster = src.VolumeMaster;

			ErrorMaster = src.ErrorMaster;

			DiverterStart = src.DiverterStart;

			DiverterEnd = src.DiverterEnd;

			ErrorFlags = src.ErrorFlags;

			InfoFlags = src.InfoFlags;

			AmbTempMean = src.AmbTempMean;

			AmbTempStart = src.AmbTempStart;

			AmbTempEnd = src.AmbTempEnd;

			AmbTempMin = src.AmbTempMin;

			AmbTempMax = src.AmbTempMax;

			AmbPressMean = src.AmbPressMean;

			AmbPressStart = src.AmbPressStart;

			AmbPressEnd = src.AmbPressEnd;

			AmbPressMin = src.AmbPressMin;

			AmbPressMax = src.AmbPressMax;

			AmbHumiMean = src.AmbHumiMean;

			AmbHumiStart = src.AmbHumiStart;

			AmbHumiEnd = src.AmbHumiEnd;

			AmbHumiMin = src.AmbHumiMin;

			AmbHumiMax = src.AmbHumiMax;

			PressUpMean = src.PressUpMean;

			PressUpStart = src.PressUpStart;

			PressUpEnd = src.PressUpEnd;

			PressUpMin = src.PressUpMin;

			PressUpMax = src.PressUpMax;

			PressDownMean = src.PressDownMean;

			PressDownStart = src.PressDownStart;

			PressDownEnd = src.PressDownEnd;

			PressDownMin = src.PressDownMin;

			PressDownMax = src.PressDownMax;

			PressDeltaMean = src.PressDeltaMean;

			PressDeltaStart = src.PressDeltaStart;

			PressDeltaEnd = src.PressDeltaEnd;

			PressDeltaMin = src.PressDeltaMin;

			PressDeltaMax = src.PressDeltaMax;

			TempUpMean = src.TempUpMean;

			TempUpStart = src.TempUpStart;

			TempUpEnd = src.TempUpEnd;

			TempUpMin = src.TempUpMin;

			TempUpMax = src.TempUpMax;

			TempDownMean = src.TempDownMean;

			TempDownStart = src.TempDownStart;

			TempDownEnd = src.TempDownEnd;

			TempDownMin = src.TempDownMin;

			TempDownMax = src.TempDownMax;

			TempDivMean = src.TempDivMean;

			TempDivStart = src.TempDivStart;

			TempDivEnd = src.TempDivEnd;

			TempDivMin = src.TempDivMin;

			TempDivMax = src.TempDivMax;

			FlowMean = src.FlowMean;

			FlowStart = src.FlowStart;

			FlowEnd = src.FlowEnd;

			FlowMin = src.FlowMin;

			FlowMax = src.FlowMax;

			Uncertnt = src.Uncertnt;

			UncertntScale = src.UncertntScale;

			UncertntDensity = src.UncertntDensity;

			UncertntTemp = src.UncertntTemp;

			UncertntPressure = src.UncertntPressure;

			Custom1 = src.Custom1;

			Custom2 = src.Custom2;

			Custom3 = src.Custom3;

			Custom4 = src.Custom4;

			Custom5 = src.Custom5;

			Custom6 = src.Custom6;

			Custom7 = src.Custom7;

			Custom8 = src.Custom8;

			Counter1 = src.Counter1;

			Counter2 = src.Counter2;

			Counter3 = src.Counter3;

			Counter4 = src.Counter4;

			Counter5 = src.Counter5;

			Custom9 = src.Custom9;

			Custom10 = src.Custom10;

			ConductMean = src.ConductMean;

			ConductStart = src.ConductStart;

			ConductEnd = src.ConductEnd;

			ConductMin = src.ConductMin;

			ConductMax = src.ConductMax;

			DivStart10 = src.DivStart10;

			DivStart50 = src.DivStart50;

			DivStart90 = src.DivStart90;

			DivEnd90 = src.DivEnd90;

			DivEnd50 = src.DivEnd50;

			DivEnd10 = src.DivEnd10;

			RefEnergy = src.RefEnergy;

			TestMeasured = src.TestMeasured;

			TestCollected = src.TestCollected;

			TotalPulsesMstr = src.TotalPulsesMstr;
		}

		#endregion Constructors

		/// <summary>
		/// Plain ToString gives only the name, which is empty while TestData is null.
		/// </summary>
		public override String ToString() => ToString(0);

		/// <summary>
		/// Level 0 gives the name only; higher levels add the run's main values.
		/// </summary>
		public virtual String ToString(Int32 level)
		{
			// Negative levels are treated like level 0.
			if (level <= 0)
				return Name();

			StringBuilder sb = new StringBuilder();
			// The times use the current culture's default DateTime format, because no format
			// provider is passed.
			sb.AppendFormat("Test {0} part {1} rep. {2} ({3}): done={4} {5}..{6}", Name(), Part, RepetitionNr, MethodClass, TestDone, StartTime, EndTime);
			// For example, TestTime 12.3456 shows as t=12.346s, and ErrorMaster 0.1234 shows as
			// errMaster=0.123%; the value is printed as stored, with no scaling to percent.
			sb.AppendFormat(" t={0:F3}s Vctv={1:F4} Vmaster={2:F4} Q={3:F4} errMaster={4:F3}% m={5:F3}..{6:F3} rho={7:F3}",
				TestTime, VolumeCTV, VolumeMaster, Flow, ErrorMaster, MassStart, MassEnd, DensityLine);
			// Level 2 and above add the mean temperatures and pressures, both flag sets and the
			// bench components.
			if (level > 1)
			{
				sb.AppendFormat(" Tup={0:F2} Tdown={1:F2} Pup={2:F3} Pdown={3:F3} E={4} I={5}", TempUpMean, TempDownMean, PressUpMean, PressDownMean, ErrorFlagsStr(), InfoFlagsStr());
				// Components.ToString lists TestBenchName, TestBenchId, Pump, Flowmeter, Scale,
				// RegValve and Diverter, but not the Custom names.
				if (Components != null)
					sb.AppendFormat(" [{0}]", Components);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the values, then the test data and the components (each preceded by whether it
		/// is there); the order must match ReadBinary.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			// Id goes first; ReadBinary restores it through the protected setter, so a result read
			// back carries the stored Id.
			writer.Write(Id);

			writer.Write(Part);

			writer.Write(RepetitionNr);

			// BinaryWriter cannot write a null string, so null text goes out as empty and reads
			// back as empty, not null.
			writer.Write(MethodClass ?? String.Empty);

			writer.Write(TestDone);

			writer.Write(Remark ?? String.Empty);

			// ToBinary keeps the DateTime Kind in the 64-bit value, so ReadBinary gets back a time
			// of the same Kind.
			writer.Write(StartTime.ToBinary());

			writer.Write(EndTime.ToBinary());

			// From here each value is written at the width of its type: 8 bytes for Double and
			// Int64, 4 for Single and Int32, and 1 for Boolean. Changing a property's type
			// therefore changes the layout.
			writer.Write(FlowSetTime);

			writer.Write(TimeBtwnMassMsrmnts);

			writer.Write(TestTime);

			writer.Write(TestTimeCorrection);

			writer.Write(PulsesMaster);

			writer.Write(ConstMasterRaw);

			writer.Write(ConstMasterCorr);

			writer.Write(ConstMaster);

			writer.Write(MassStartRaw);

			writer.Write(MassStart);

			writer.Write(MassEndRaw);

			writer.Write(MassEnd);

			writer.Write(DensityIn);

			writer.Write(DensityLine);

			writer.Write(DensityDiv);

			writer.Write(MassOfEvapWater);

			writer.Write(Qdetected);

			writer.Write(Flow);

			writer.Write(VolumeCTV);

			writer.Write(VolumeMaster);

			writer.Write(ErrorMaster);

			writer.Write(DiverterStart);

			writer.Write(DiverterEnd);

			writer.Write(ErrorFlags);

			writer.Write(InfoFlags);

			writer.Write(AmbTempMean);

			writer.Write(AmbTempStart);

			writer.Write(AmbTempEnd);

			writer.Write(AmbTempMin);

			writer.Write(AmbTempMax);

			writer.Write(AmbPressMean);

			writer.Write(AmbPressStart);

			writer.Write(AmbPressEnd);

			writer.Write(AmbPressMin);

			writer.Write(AmbPressMax);

			writer.Write(AmbHumiMean);

			writer.Write(AmbHumiStart);

			writer.Write(AmbHumiEnd);

			writer.Write(AmbHumiMin);

			writer.Write(AmbHumiMax);

			writer.Write(PressUpMean);

			writer.Write(PressUpStart);

			writer.Write(PressUpEnd);

			writer.Write(PressUpMin);

			writer.Write(PressUpMax);

			writer.Write(PressDownMean);

			writer.Write(PressDownStart);

			writer.Write(PressDownEnd);

			writer.Write(PressDownMin);

			writer.Write(PressDownMax);

			writer.Write(PressDeltaMean);

			writer.Write(PressDeltaStart);

			writer.Write(PressDeltaEnd);

			writer.Write(PressDeltaMin);

			writer.Write(PressDeltaMax);

			writer.Write(TempUpMean);

			writer.Write(TempUpStart);

			writer.Write(TempUpEnd);

			writer.Write(TempUpMin);

			writer.Write(TempUpMax);

			writer.Write(TempDownMean);

			writer.Write(TempDownStart);

			writer.Write(TempDownEnd);

			writer.Write(TempDownMin);

			writer.Write(TempDownMax);

			writer.Write(TempDivMean);

			writer.Write(TempDivStart);

			writer.Write(TempDivEnd);

			writer.Write(TempDivMin);

			writer.Write(TempDivMax);

			writer.Write(FlowMean);

			writer.Write(FlowStart);

			writer.Write(FlowEnd);

			writer.Write(FlowMin);

			writer.Write(FlowMax);

			writer.Write(Uncertnt);

			writer.Write(UncertntScale);

			writer.Write(UncertntDensity);

			writer.Write(UncertntTemp);

			writer.Write(UncertntPressure);

			writer.Write(Custom1);

			writer.Write(Custom2);

			writer.Write(Custom3);

			writer.Write(Custom4);

			writer.Write(Custom5);

			writer.Write(Custom6);

			writer.Write(Custom7);

			writer.Write(Custom8);

			writer.Write(Counter1);

			writer.Write(Counter2);

			writer.Write(Counter3);

			writer.Write(Counter4);

			writer.Write(Counter5);

			// Custom9 through TestCollected are written here although they are not stored in the
			// database.
			writer.Write(Custom9);

			writer.Write(Custom10);

			writer.Write(ConductMean);

			writer.Write(ConductStart);

			writer.Write(ConductEnd);

			writer.Write(ConductMin);

			writer.Write(ConductMax);

			writer.Write(DivStart10);

			writer.Write(DivStart50);

			writer.Write(DivStart90);

			writer.Write(DivEnd90);

			writer.Write(DivEnd50);

			writer.Write(DivEnd10);

			writer.Write(RefEnergy);

			writer.Write(TestMeasured);

			writer.Write(TestCollected);

			// TestData.WriteBinary writes its own fields right after this flag. Their length is
			// set there, so any change to TestData's layout moves the Components block in the
			// stream.
			writer.Write(TestData != null);
			if (TestData != null)
				TestData.WriteBinary(writer);

			// For example, a result without TestData but with Components ends the stream with
			// false, then true, then the Components fields: Id, TestBenchId and nine strings.
			writer.Write(Components != null);
			if (Components != null)
				Components.WriteBinary(writer);
		}

		/// <summary>
		/// Reads back what WriteBinary wrote, field by field. The reads must follow the same order
		/// and types, or every later value is taken from the wrong bytes. Batch is not in the
		/// stream, so it keeps its current value.
		/// </summary>
		public virtual void ReadBinary(System.IO.BinaryReader reader)
		{
			Id = reader.ReadInt32();

			Part = reader.ReadInt32();

			RepetitionNr = reader.ReadInt32();

			MethodClass = reader.ReadString();

			TestDone = reader.ReadBoolean();

			Remark = reader.ReadString();

			// FromBinary turns the 64-bit value back into a DateTime with its Kind.
			StartTime = DateTime.FromBinary(reader.ReadInt64());

			EndTime = DateTime.FromBinary(reader.ReadInt64());

			FlowSetTime = reader.ReadDouble();

			TimeBtwnMassMsrmnts = reader.ReadDouble();

			TestTime = reader.ReadDouble();

			TestTimeCorrection = reader.ReadDouble();

			PulsesMaster = reader.ReadDouble();

			ConstMasterRaw = reader.ReadDouble();

			ConstMasterCorr = reader.ReadDouble();

			ConstMaster = reader.ReadDouble();

			MassStartRaw = reader.ReadDouble();

			MassStart = reader.ReadDouble();

			MassEndRaw = reader.ReadDouble();

			MassEnd = reader.ReadDouble();

			DensityIn = reader.ReadDouble();

			DensityLine = reader.ReadDouble();

			DensityDiv = reader.ReadDouble();

			MassOfEvapWater = reader.ReadDouble();

			Qdetected = reader.ReadDouble();

			Flow = reader.ReadDouble();

			VolumeCTV = reader.ReadDouble();

			VolumeMaster = reader.ReadDouble();

			ErrorMaster = reader.ReadDouble();

			// These two values are read with ReadSingle, 4 bytes each, between Double values.
			DiverterStart = reader.ReadSingle();

			DiverterEnd = reader.ReadSingle();

			ErrorFlags = reader.ReadInt64();

			InfoFlags = reader.ReadInt64();

			AmbTempMean = reader.ReadSingle();

			AmbTempStart = reader.ReadSingle();

			AmbTempEnd = reader.ReadSingle();

			AmbTempMin = reader.ReadSingle();

			AmbTempMax = reader.ReadSingle();

			AmbPressMean = reader.ReadSingle();

			AmbPressStart = reader.ReadSingle();

			AmbPressEnd = reader.ReadSingle();

			AmbPressMin = reader.ReadSingle();

			AmbPressMax = reader.ReadSingle();

			AmbHumiMean = reader.ReadSingle();

			AmbHumiStart = reader.ReadSingle();

			AmbHumiEnd = reader.ReadSingle();

			AmbHumiMin = reader.ReadSingle();

			AmbHumiMax = reader.ReadSingle();

			PressUpMean = reader.ReadSingle();

			PressUpStart = reader.ReadSingle();

			PressUpEnd = reader.ReadSingle();

			PressUpMin = reader.ReadSingle();

			PressUpMax = reader.ReadSingle();

			PressDownMean = reader.ReadSingle();

			PressDownStart = reader.ReadSingle();

			PressDownEnd = reader.ReadSingle();

			PressDownMin = reader.ReadSingle();

			PressDownMax = reader.ReadSingle();

			PressDeltaMean = reader.ReadSingle();

			PressDeltaStart = reader.ReadSingle();

			PressDeltaEnd = reader.ReadSingle();

			PressDeltaMin = reader.ReadSingle();

			PressDeltaMax = reader.ReadSingle();

			TempUpMean = reader.ReadSingle();

			TempUpStart = reader.ReadSingle();

			TempUpEnd = reader.ReadSingle();

			TempUpMin = reader.ReadSingle();

			TempUpMax = reader.ReadSingle();

			TempDownMean = reader.ReadSingle();

			TempDownStart = reader.ReadSingle();

			TempDownEnd = reader.ReadSingle();

			TempDownMin = reader.ReadSingle();

			TempDownMax = reader.ReadSingle();

			TempDivMean = reader.ReadSingle();

			TempDivStart = reader.ReadSingle();

			TempDivEnd = reader.ReadSingle();

			TempDivMin = reader.ReadSingle();

			TempDivMax = reader.ReadSingle();

			FlowMean = reader.ReadSingle();

			FlowStart = reader.ReadSingle();

			FlowEnd = reader.ReadSingle();

			FlowMin = reader.ReadSingle();

			FlowMax = reader.ReadSingle();

			// The uncertainties are Double again, 8 bytes each, between two blocks of Single
			// values.
			Uncertnt = reader.ReadDouble();

			UncertntScale = reader.ReadDouble();

			UncertntDensity = reader.ReadDouble();

			UncertntTemp = reader.ReadDouble();

			UncertntPressure = reader.ReadDouble();

			Custom1 = reader.ReadSingle();

			Custom2 = reader.ReadSingle();

			Custom3 = reader.ReadSingle();

			Custom4 = reader.ReadSingle();

			Custom5 = reader.ReadSingle();

			Custom6 = reader.ReadSingle();

			Custom7 = reader.ReadSingle();

			Custom8 = reader.ReadSingle();

			Counter1 = reader.ReadInt32();

			Counter2 = reader.ReadInt32();

			Counter3 = reader.ReadInt32();

			Counter4 = reader.ReadInt32();

			Counter5 = reader.ReadInt32();

			Custom9 = reader.ReadSingle();

			Custom10 = reader.ReadSingle();

			ConductMean = reader.ReadSingle();

			ConductStart = reader.ReadSingle();

			ConductEnd = reader.ReadSingle();

			ConductMin = reader.ReadSingle();

			ConductMax = reader.ReadSingle();

			DivStart10 = reader.ReadSingle();

			DivStart50 = reader.ReadSingle();

			DivStart90 = reader.ReadSingle();

			DivEnd90 = reader.ReadSingle();

			DivEnd50 = reader.ReadSingle();

			DivEnd10 = reader.ReadSingle();

			RefEnergy = reader.ReadDouble();

			TestMeasured = reader.ReadBoolean();

			TestCollected = reader.ReadBoolean();

			// Cleared first so that a result read without TestData does not keep the object it had
			// before.
			TestData = null;
			if (reader.ReadBoolean())
			{
				// A new instance is filled from the stream; the previous TestData object is not
				// reused.
				TestData = new TestData();
				TestData.ReadBinary(reader);
			}

			// Cleared for the same reason as TestData.
			Components = null;
			if (reader.ReadBoolean())
			{
				// Each read makes its own Components instance, so results read from one stream do
				// not share equal sets until they are merged, for example through
				// Components.UpdateList.
				Components = new Components();
				Components.ReadBinary(reader);
			}
		}
	}
}
