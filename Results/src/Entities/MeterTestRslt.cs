/*
 * Holds one meter's measured result for one test run: pulse counts, volumes, timestamps, computed
 * error, indicator bit sets and pass state. Test settings and meter or batch details are not
 * stored here but read through the linked TestRslt, its TestData and the WaterMeter, so most
 * accessor methods need those links set. WriteBinary and ReadBinary persist the measured fields in
 * one fixed order. The TestRslt is stored only as its name and part, and ReadBinary resolves those
 * against a list of already loaded test results.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Results.Entities
{
	public class MeterTestRslt
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		/// <summary>
		/// Stored as the byte value of Common.CompoundMeterId and compared against its members in
		/// SerialNr and IsPilotRslt.
		/// </summary>
		public virtual Byte CompoundMeterId { get; set; }

		/// <summary>
		/// Holds a Common.RegReaderType value as Int32, which the Is... checks below classify.
		/// </summary>
		public virtual Int32 RegReaderType { get; set; }

		public virtual Double PulsesMeter { get; set; }

		public virtual Double PulsesMaster { get; set; }

		public virtual Double PulsesPerLiter { get; set; }

		public virtual Double VolumeStart { get; set; }

		public virtual Double VolumeEnd { get; set; }

		public virtual Double VolumeMeter { get; set; }

		public virtual Double VolumeRef { get; set; }

		public virtual Double TimestampStart { get; set; }

		public virtual Double TimestampEnd { get; set; }

		public virtual Double TestTime { get; set; }

		public virtual Double Error { get; set; }

		/// <summary>
		/// Bit set rendered by Utils.ErrorFlagsStr in PassedOrErrorFlagsStr; an empty rendering
		/// means the pass state is shown instead.
		/// </summary>
		public virtual Int64 ErrorIndicators { get; set; }

		public virtual Int64 InfoIndicators { get; set; }

		public virtual Boolean TestDone { get; set; }

		public virtual Boolean Passed { get; set; }

		public virtual WaterMeter WaterMeter { get; set; }

		public virtual TestRslt TestRslt { get; set; }

		/// <summary>
		/// This accessor and the ones after it up to Uncertainty read through TestRslt, so they
		/// throw NullReferenceException while TestRslt is null.
		/// </summary>
		public virtual String Name() => TestRslt.Name();

		public virtual DateTime StartTime() => TestRslt.StartTime;

		public virtual DateTime EndTime() => TestRslt.EndTime;

		public virtual Double FlowSetTime() => TestRslt.FlowSetTime;

		public virtual Double Flow() => TestRslt.Flow;

		public virtual Double ErrorMaster() => TestRslt.ErrorMaster;

		public virtual Double DensityLine() => TestRslt.DensityLine;

		public virtual Components Components() => TestRslt.Components;

		public virtual TestData TestData() => TestRslt.TestData;

		/// <summary>
		/// Test settings come from the TestData attached to TestRslt, not from this object.
		/// </summary>
		public virtual Int32 Repeats() => TestData().Repeats;

		public virtual Double Qtg() => TestData().Qtg;

		public virtual Double Qfrom() => TestData().Qfrom;

		public virtual Double Qto() => TestData().Qto;

		public virtual Double TargetVolume() => TestData().TargetVolume;

		public virtual Double TargetTime() => TestData().TargetTime;

		public virtual String Method() => TestData().Method;

		public virtual Double ErrLimLo() => TestData().ErrLimLo;

		public virtual Double ErrLimHi() => TestData().ErrLimHi;

		/// <summary>
		/// Returns the test's ErrLimMargin under another name.
		/// </summary>
		public virtual Double Uncertainty() => TestData().ErrLimMargin;

		/// <summary>
		/// Batch and meter details come through WaterMeter, which must be set for these accessors.
		/// </summary>
		public virtual String ProcedureName() => WaterMeter.Batch.ProcedureName;

		public virtual Int32 BatchNr() => WaterMeter.Batch.BatchNr;

		/// <summary>
		/// Only the Aux compound id selects SerialNrAux; every other id, including Main and Pilot,
		/// gives SerialNr.
		/// </summary>
		public virtual String SerialNr() => CompoundMeterId == (Byte)Common.CompoundMeterId.Aux ? WaterMeter.SerialNrAux : WaterMeter.SerialNr;

		public virtual String EndState() => WaterMeter.EndState;

		public virtual Double QRise() => WaterMeter.QRise;

		public virtual Double QFall() => WaterMeter.QFall;

		public virtual Boolean Evaluate() => TestData().Evaluate;

		/// <summary>
		/// TestData stores Publish as a signed byte, which is cast straight to the Publish enum
		/// here.
		/// </summary>
		public virtual Publish Publish() => (Publish)TestData().Publish;

		public virtual WaterMeterData WaterMeterData() => WaterMeter.WaterMeterData;

		public virtual Batch Batch() => WaterMeter.Batch;

		/// <summary>
		/// True for the Main, Pilot and HcNc compound ids; false for Aux and any other value.
		/// </summary>
		public virtual Boolean IsPilotRslt() => CompoundMeterId == (Byte)Common.CompoundMeterId.Main || CompoundMeterId == (Byte)Common.CompoundMeterId.Pilot || CompoundMeterId == (Byte)Common.CompoundMeterId.HcNc;

		/// <summary>
		/// Both the Quadrature and the Pulses reader types count as pulse-based.
		/// </summary>
		public virtual Boolean IsPulses() => RegReaderType == (Int32)Common.RegReaderType.Quadrature || RegReaderType == (Int32)Common.RegReaderType.Pulses;

		public virtual Boolean IsCamera() => RegReaderType == (Int32)Common.RegReaderType.Camera;

		public virtual Boolean IsDataStream() => RegReaderType == (Int32)Common.RegReaderType.DataStream;

		public virtual Boolean IsManual() => RegReaderType == (Int32)Common.RegReaderType.Manual;

		/// <summary>
		/// Error flags take priority: when Utils.ErrorFlagsStr returns null or empty, the default
		/// pass/fail text from PassedColorStr(null) is returned instead.
		/// </summary>
		public virtual String PassedOrErrorFlagsStr()
		{
			String errorFlagsStr = Utils.ErrorFlagsStr(ErrorIndicators);

			return String.IsNullOrEmpty(errorFlagsStr) ? PassedColorStr(null) : errorFlagsStr;
		}

		/// <summary>
		/// With no format, delegates to Utils.PassedColorStr with Passed and the test's Evaluate
		/// flag, which needs TestRslt set. Otherwise the format holds yes and no texts split at
		/// '~': "OK~Bad" gives "OK" when passed and "Bad" when not, while "OK" alone gives
		/// Resources.Strings.No when not passed.
		/// </summary>
		public virtual String PassedColorStr(String yesNoFormatOrEmpty)
		{
			if (String.IsNullOrEmpty(yesNoFormatOrEmpty))
				return Utils.PassedColorStr(Passed, Evaluate());
			else
			{
				String[] strings = yesNoFormatOrEmpty.Split('~');

				return Passed ? strings[0] : strings.Length >= 2 ? strings[1] : Resources.Strings.No;
			}
		}

		#region Constructors

		/// <summary>
		/// Starts every result as not done and not passed.
		/// </summary>
		public MeterTestRslt()
		{
			TestDone = false;
			Passed = false;
		}

		/// <summary>
		/// Links the result to its meter and test run and stores the compound id as its byte value.
		/// </summary>
		public MeterTestRslt(WaterMeter waterMeterRslt, TestRslt testRslt, CompoundMeterId compoundMeterId) : this()
		{
			WaterMeter = waterMeterRslt;
			TestRslt = testRslt;
			CompoundMeterId = (Byte)compoundMeterId;
		}

		/// <summary>
		/// Copies only the measured values and flags; WaterMeter, TestRslt and Id stay unset, and a
		/// null source leaves everything at its defaults.
		/// </summary>
		public MeterTestRslt(MeterTestRslt oriMTR)
		{
			CopyContentFrom(oriMTR);
		}

		/// <summary>
		/// Returns early on null, leaving current values unchanged; Id and the WaterMeter and
		/// TestRslt links are not copied.
		/// </summary>
		public virtual void CopyContentFrom(MeterTestRslt src)
		{
			if (src == null)
				return;

			CompoundMeterId = src.CompoundMeterId;

			RegReaderType = src.RegReaderType;

			PulsesMeter = src.PulsesMeter;

			PulsesMaster = src.PulsesMaster;

			PulsesPerLiter = src.PulsesPerLiter;

			VolumeStart = src.VolumeStart;

			VolumeEnd = src.VolumeEnd;

			VolumeMeter = src.VolumeMeter;

			VolumeRef = src.VolumeRef;

			TimestampStart = src.TimestampStart;

			TimestampEnd = src.TimestampEnd;

			TestTime = src.TestTime;

			Error = src.Error;

			ErrorIndicators = src.ErrorIndicators;

			InfoIndicators = src.InfoIndicators;

			TestDone = src.TestDone;

			Passed = src.Passed;
		}

		#endregion Constructors

		/// <summary>
		/// Falls back to the default type name when no test run is linked, so it works on a
		/// detached result.
		/// </summary>
		public override String ToString() => TestRslt != null ? Name() : base.ToString();

		/// <summary>
		/// Field order and types here must match ReadBinary exactly. WaterMeter is not written, and
		/// the test run is written only as its name and part.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			writer.Write(Id);

			writer.Write(CompoundMeterId);

			writer.Write(RegReaderType);

			writer.Write(PulsesMeter);

			writer.Write(PulsesMaster);

			writer.Write(PulsesPerLiter);

			writer.Write(VolumeStart);

			writer.Write(VolumeEnd);

			writer.Write(VolumeMeter);

			writer.Write(VolumeRef);

			writer.Write(TimestampStart);

			writer.Write(TimestampEnd);

			writer.Write(TestTime);

			writer.Write(Error);

			writer.Write(ErrorIndicators);

			writer.Write(InfoIndicators);

			writer.Write(TestDone);

			writer.Write(Passed);

			// A missing test run or a null name is written as an empty string, and the part then
			// as 0.
			writer.Write(TestRslt != null && TestRslt.Name() != null ? TestRslt.Name() : String.Empty);
			writer.Write(TestRslt != null ? TestRslt.Part : 0);
		}

		/// <summary>
		/// Reads fields in the order WriteBinary wrote them, then re-links TestRslt by name and
		/// part.
		/// </summary>
		public virtual void ReadBinary(System.IO.BinaryReader reader, IList<TestRslt> testResults)
		{
			Id = reader.ReadInt32();

			CompoundMeterId = reader.ReadByte();

			RegReaderType = reader.ReadInt32();

			PulsesMeter = reader.ReadDouble();

			PulsesMaster = reader.ReadDouble();

			PulsesPerLiter = reader.ReadDouble();

			VolumeStart = reader.ReadDouble();

			VolumeEnd = reader.ReadDouble();

			VolumeMeter = reader.ReadDouble();

			VolumeRef = reader.ReadDouble();

			TimestampStart = reader.ReadDouble();

			TimestampEnd = reader.ReadDouble();

			TestTime = reader.ReadDouble();

			Error = reader.ReadDouble();

			ErrorIndicators = reader.ReadInt64();

			InfoIndicators = reader.ReadInt64();

			TestDone = reader.ReadBoolean();

			Passed = reader.ReadBoolean();

			// Retrieve testrslt from already loaded list
			TestRslt = null;

			String nameStr = reader.ReadString();

			int part = reader.ReadInt32();

			// An empty name, as written for a missing test run, or a null list leaves TestRslt
			// null. Otherwise the first entry with equal Name() and Part wins, and when no entry
			// matches TestRslt also stays null.
			if (testResults != null && !string.IsNullOrEmpty(nameStr))
			{
				foreach (var tr in testResults)
				{
					if (tr.Name() == nameStr && tr.Part == part)
					{
						TestRslt = tr;

						break;
					}
				}
			}
		}

	}
}
