/*
 * Holds one telegram from the serial stream and turns it into physical values. UpdateFromString
 * checks the CR LF ending and keeps the raw text. It parses the hexadecimal volume and time fields
 * and widens each into a 64-bit counter, using a reference that the caller holds by ref between
 * frames. Volume and TimestampDec divide these counters by the FrameFormat scale factors, and
 * TimeDelta measures from a static start time shared by every frame. FIRFilterFlow smooths RefFlow
 * in place across a finished recording.
 */
using System;
using System.Text;
using System.Globalization;

namespace MELSAVIA.Rig.RegisterReaders.SerialStream
{
	public class DatastreamFrame
	{
		public FrameFlags Flags;
		public DateTime DateTime;			//timestamp
		public float RefFlow;
		
		public int Counter;		//counter
		
		//data
		private const int MaxDataLength = 512;
		private char[] data = new char[MaxDataLength];
		private int dataLength;
		
		//checksum
		public byte CheckSum;
		
		/// <summary>
		/// The plain fields hold the value as read from the telegram window. The Ext fields hold it
		/// widened across wraps, and only those feed Volume and TimestampDec.
		/// </summary>
		public uint VolumeRaw;
		public long VolumeRawExt;
		public uint Timestamp;
		public long TimestampExt;


		public double Volume(FrameFormat ff)
		{
			return (double)VolumeRawExt / ff.VolumeScaleFactor;
		}

		/// <summary>
		/// SerialStream.Stop sets this from the frame it marks as test start; because it is static,
		/// it serves every frame.
		/// </summary>
		public static decimal TestStartTimestampDec = 0;
		
		public decimal TimestampDec(FrameFormat ff)
		{
			return (decimal)TimestampExt / (decimal)ff.TimeScaleFactor;
		}


		public double VolumeDelta(FrameFormat ff, DatastreamFrame previous)
		{
			if (previous != null)
				return Volume(ff) - previous.Volume(ff);
			return 0;
		}

		public decimal TimeDelta(FrameFormat ff)
		{
			return TimestampDec(ff) - TestStartTimestampDec;
		}

		public string Label()
		{
			if (Flags == FrameFlags.OK_TestStart) {
				return "#### start test ####";
			} else if (Flags == FrameFlags.OK_TestEnd) {
				return "#### end of test ####";
			} else {
				return string.Empty;
			}
		}

		public DatastreamFrame()
		{
		}
		
		public bool UpdateFromString(string frame, FrameFormat ff, int counter, ref long volumeRawExtLast, ref long timestampExtLast)
		{
			DateTime = DateTime.Now;
			Counter = counter;
			// Time, counter and reference flow are recorded before validation, so an invalid frame
			// still carries them.
			RefFlow = (float)MELSAVIA.Rig.Sequences.ProcessData.RefFlow.Val;
			
			if ((frame == null) || (frame.Length < ff.FrameLength) || frame[ff.FrameLength-2] != '\r' || frame[ff.FrameLength-1] != '\n') {
				Flags = FrameFlags.InvalidFrame;
				return false;
			}
			
			// dataLength can exceed the 512-character buffer; both loops over data clamp it with
			// Math.Min.
			dataLength = frame.Length - 2;
			for (int ii = 0; ii < Math.Min(MaxDataLength, dataLength); ii++)
				data[ii] = frame[ii];

			
			
			bool volumeParsed = true;
			bool timeParsed = true;
			bool checkSumParsed = true;
			
			if (ff.VolumeFieldFormat == FieldFormat.HexadecimalWindow) {
				volumeParsed = UInt32.TryParse(frame.Substring(ff.VolumeFieldStart, ff.VolumeFieldLength), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out VolumeRaw);
				// The high bits of the last widened value are kept and the new reading goes into
				// the low bits. One wrap is then added or subtracted when that lands within the
				// threshold of the last value. With a 16-bit window, increment 0x10000, threshold
				// 0x8000 and last 0x1FFF0, a reading of 0x0010 gives 0x10010, which is too far
				// off, so 0x20010 is used.
				long tmpExt = (volumeRawExtLast & (long)ff.VolumeWindowMask) | VolumeRaw;
				if (Math.Abs(tmpExt - volumeRawExtLast) <= ff.VolumeWrapThreshold)
					VolumeRawExt = tmpExt;
				else if (Math.Abs(tmpExt + ff.VolumeWrapIncrement - volumeRawExtLast) <= ff.VolumeWrapThreshold)
					VolumeRawExt = tmpExt + ff.VolumeWrapIncrement;
				else if (Math.Abs(tmpExt - ff.VolumeWrapIncrement - volumeRawExtLast) <= ff.VolumeWrapThreshold)
					VolumeRawExt = tmpExt - ff.VolumeWrapIncrement;
				else
					VolumeRawExt = tmpExt;
				// The reference moves only on a successful parse, so a garbled field does not
				// shift the unwrapping of later frames.
				if (volumeParsed)
					volumeRawExtLast = VolumeRawExt;
			}
            if (ff.TimeFieldFormat == FieldFormat.HexadecimalWindow)
            {
				timeParsed = UInt32.TryParse(frame.Substring(ff.TimeFieldStart, ff.TimeFieldLength), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out Timestamp);
				long tmpExt = (timestampExtLast & (long)ff.TimeWindowMask) | Timestamp;
				if (Math.Abs(tmpExt - timestampExtLast) <= ff.TimeWrapThreshold)
					TimestampExt = tmpExt;
				else if (Math.Abs(tmpExt + ff.TimeWrapIncrement - timestampExtLast) <= ff.TimeWrapThreshold)
					TimestampExt = tmpExt + ff.TimeWrapIncrement;
				else if (Math.Abs(tmpExt - ff.TimeWrapIncrement - timestampExtLast) <= ff.TimeWrapThreshold)
					TimestampExt = tmpExt - ff.TimeWrapIncrement;
				else
					TimestampExt = tmpExt;
				if (timeParsed)
					timestampExtLast = TimestampExt;
			} else if (ff.TimeFieldFormat == FieldFormat.None) {
				// Without a time field, time comes from the frame index: 10 raw units per frame at
				// counter 5 gives 50.
				TimestampExt = ff.RawTimeIncrementPerFrame * counter;
				timestampExtLast = TimestampExt;
			}

			// The checksum is the two hex digits just before CR LF; only whether they parse
			// affects the result.
			checkSumParsed = byte.TryParse(frame.Substring(ff.FrameLength-4, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out CheckSum);
			bool result = volumeParsed & timeParsed & checkSumParsed;
			Flags = (result) ? FrameFlags.OK : FrameFlags.InvalidFrame;
			return result;
		}

		public bool UpdateFromStringDummy(string frame, FrameFormat ff)
		{
			DateTime = DateTime.Now;
			RefFlow = (float)MELSAVIA.Rig.Sequences.ProcessData.RefFlow.Val;

			if ((frame == null) || (frame.Length < ff.FrameLength) || frame[ff.FrameLength - 2] != '\r' || frame[ff.FrameLength - 1] != '\n') {
				Flags = FrameFlags.InvalidFrame;
				return false;
			}

			dataLength = 0;
			return true;
		}

		public void SetFlags(FrameFlags flags)
		{
			Flags = flags;
		}
		
		public string ToString(FrameFormat ff, DatastreamFrame previous)
		{
			if (Flags == FrameFlags.SyncError)
				return "Sychronization error";
			
			if (Flags == FrameFlags.InvalidFrame)
				return "Invalid telegram";
			
			StringBuilder sb = new StringBuilder(MaxDataLength);
			for (int ii = 0; ii < Math.Min(MaxDataLength, dataLength); ii++)
				sb.Append(data[ii]);
			return string.Format("{0}:{1}:{2}.{3} #{4} : {5} Volume={6} Time={7} {8}", 
			                     DateTime.Hour.ToString("D2"), 
			                     DateTime.Minute.ToString("D2"), 
			                     DateTime.Second.ToString("D2"), 
			                     DateTime.Millisecond.ToString("D3"), 
			                     Counter.ToString("D6"), 
			                     sb.ToString(), 
			                     Volume(ff), 
			                     TimestampDec(ff), 
			                     Label());
		}
		
		/// <summary>
		/// Applies a 5-tap filter whose weights sum to 1 to RefFlow, in place. Each result waits in
		/// the ring buffer last and is written back five frames later, when no later tap still
		/// needs the original value. For example, at counter 7 frame 2 receives the value computed
		/// at counter 2. The first and last two frames are copied unchanged.
		/// </summary>
		public static void FIRFilterFlow(DatastreamFrame[] optoData, int optoDataCount) 
		{
	        float[] coeffs = new float[] { 0.1f, 0.2f, 0.4f, 0.2f, 0.1f };
			int ftapsCount = coeffs.Length;
			int ftaps2Count = coeffs.Length/2;
			float[] last = new float[ftapsCount];
			for (int counter = 0; counter < optoDataCount; counter++) {
				int mustBeFlushed = counter-ftapsCount;
				if (mustBeFlushed >= 0)
					optoData[mustBeFlushed].RefFlow = last[counter%ftapsCount];
				//first and last samples
				if (counter < ftaps2Count || counter >= (optoDataCount-ftaps2Count)) {
					last[counter%ftapsCount] = optoData[counter].RefFlow;
				} else {
					//calculate FIR
					float calculated = 0;
					for (int jj=-ftaps2Count ; jj<=ftaps2Count ; ++jj)
						calculated += optoData[counter+jj].RefFlow * coeffs[jj+ftaps2Count];
					last[counter%ftapsCount] = calculated;
				}
			}
			// Writes back the last five pending results; the counter >= 0 test skips missing slots
			// when fewer than five frames exist.
			for (int counter = optoDataCount-ftapsCount; counter < optoDataCount; counter++)  {
				if (counter >= 0)
					optoData[counter].RefFlow = last[counter%ftapsCount];
			}
		}
	}
}
