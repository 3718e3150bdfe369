/*
 * Holds the fixed layout of a serial frame: its length and rate, and where the volume and time
 * fields sit, how they are encoded and how they are scaled. All fields are readonly and set once
 * by the constructor. For a field in HexadecimalWindow format, the constructor also works out
 * three values from the field's digit count, at 4 bits per digit: a mask of the bits above the
 * field, the step one past the field's largest value, and half of that step. ToString packs the
 * layout into one short line.
 */
using System;
using System.IO.Ports;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.SerialStream {
	public class FrameFormat {
		public readonly int FrameLength;
		public readonly double FrameFrequency;

		public readonly Unit VolumeUnits;
		public readonly double VolumeScaleFactor;
		public readonly int VolumeFieldStart, VolumeFieldEnd;
		public readonly FieldFormat VolumeFieldFormat;

		public readonly Unit TimeUnits;
		public readonly double TimeScaleFactor;
		public readonly int TimeFieldStart, TimeFieldEnd;
		public readonly FieldFormat TimeFieldFormat;

		public readonly int VolumeFieldLength;
		public readonly UInt64 VolumeWindowMask;
		public readonly Int64 VolumeWrapIncrement, VolumeWrapThreshold;

		public readonly int TimeFieldLength;
		public readonly UInt64 TimeWindowMask;
		public readonly Int64 TimeWrapIncrement, TimeWrapThreshold;

		public readonly Int64 RawTimeIncrementPerFrame;

		public FrameFormat(int frameLength, double frameFrequency,
				Unit volumeUnits, double volumeScaleFactor,
				int volumeFieldStart, int volumeFieldEnd, FieldFormat volumeFieldFormat,
				Unit timeUnits, double timeScaleFactor,
				int timeFieldStart, int timeFieldEnd, FieldFormat timeFieldFormat) {
			FrameLength = frameLength;
			FrameFrequency = frameFrequency;

			VolumeUnits = volumeUnits;
			VolumeScaleFactor = volumeScaleFactor;
			VolumeFieldStart = volumeFieldStart;
			VolumeFieldEnd = volumeFieldEnd;
			VolumeFieldFormat = volumeFieldFormat;

			TimeUnits = timeUnits;
			TimeScaleFactor = timeScaleFactor;
			TimeFieldStart = timeFieldStart;
			TimeFieldEnd = timeFieldEnd;
			TimeFieldFormat = timeFieldFormat;

			// The raw time step per frame is the time scale factor divided by the frame frequency,
			// rounded. For example, 1000 and 10 give 100. A zero frequency falls back to 1 rather
			// than dividing by zero.
			RawTimeIncrementPerFrame = FrameFrequency != 0 ? (Int64)Math.Round(TimeScaleFactor / FrameFrequency) : 1;

			// Start and end are both inclusive, so start 2 and end 5 give a length of 4.
			VolumeFieldLength = VolumeFieldEnd - VolumeFieldStart + 1;
			// The window values are only computed for 1 to 8 digits with a non-negative start,
			// which keeps every shift below 64 bits; otherwise they stay 0. For example, 4 digits
			// give a mask of 0xFFFFFFFFFFFF0000, an increment of 65536 and a threshold of 32768.
			if (volumeFieldFormat == FieldFormat.HexadecimalWindow && volumeFieldStart >= 0 && VolumeFieldLength >= 1 && VolumeFieldLength <= 8) {
				VolumeWindowMask = UInt64.MaxValue << 4 * VolumeFieldLength;
				VolumeWrapIncrement = 1L << 4 * VolumeFieldLength;
				VolumeWrapThreshold = 1L << (4 * VolumeFieldLength - 1);
			}

			TimeFieldLength = TimeFieldEnd - TimeFieldStart + 1;
			// The time field follows the same rule and arithmetic as the volume field above.
			if (timeFieldFormat == FieldFormat.HexadecimalWindow && timeFieldStart >= 0 && TimeFieldLength >= 1 && TimeFieldLength <= 8) {
				TimeWindowMask = UInt64.MaxValue << 4 * TimeFieldLength;
				TimeWrapIncrement = 1L << 4 * TimeFieldLength;
				TimeWrapThreshold = 1L << (4 * TimeFieldLength - 1);
			}
		}

		public override string ToString() {
			return $"L={FrameLength} V={VolumeUnits}-{VolumeScaleFactor}-{VolumeFieldStart}-{VolumeFieldEnd}-{VolumeFieldFormat} T={TimeUnits}-{TimeScaleFactor}-{TimeFieldStart}-{TimeFieldEnd}-{TimeFieldFormat}";
		}
	}
}
