/*
 * Converts a 32-byte device configuration record between typed fields, raw byte arrays and binary
 * streams, and provides a factory that gives the rig IperlHead components and their configuration
 * objects. Multi-byte fields are stored low byte first in every path. ToByteArray, FromByteArray,
 * the full-length branch of Update, WriteBinary and ReadBinary therefore all share one byte
 * layout. Update also accepts a few partial reads that patch only the fields they cover. The
 * factory builds components with no configuration, with a given configuration, with a default
 * configuration, or from a database entity.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

using Config.Entities;

using DataStreamInterface;

using Dirichlet.Numerics;

using NHibernate;
using NHibernate.Transform;


using MELSAVIA.Rig.Generic;

using Results;


using Common;
using System.IO;


namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
	public class ConfigStruct
	{
		/// <summary>
		/// Sum of the field widths: 1+1+4+4+4+2+5+1+4+2+2+2 = 32, the size every full-record path
		/// expects.
		/// </summary>
		public const int Length = 32;

		public byte Version;
		public MeterState MeterState;
		public uint TargetTimeVeryLowBatt;
		public uint TargetTimeLowBatt;
		public uint TestModeTime;
		public ushort EmptyPipeThreshold;
		public byte[] PCBNumber;
		public byte TestModeConfig;
		public uint RadioAddress;
		public ushort TempCalibration;
		public ushort AlarmMask;
		public ushort ConfigCheckSum;

		public ConfigStruct()
		{
			// ToByteArray and WriteBinary index PCBNumber[0..4], so replacing this array with a
			// shorter one makes them throw IndexOutOfRangeException.
			PCBNumber = new byte[5];
		}

		public byte[] ToByteArray()
		{
			// Byte offsets: 0 version, 1 state, 2–5, 6–9 and 10–13 the three times, 14–15
			// threshold, 16–20 PCB number, 21 test-mode config, 22–25 radio address, 26–27
			// temperature calibration, 28–29 alarm mask, 30–31 checksum; each multi-byte value is
			// written low byte first.
			var data = new byte[]
			{
				Version, (byte) MeterState,
				(byte) (TargetTimeVeryLowBatt & 0xff), (byte) ((TargetTimeVeryLowBatt >> 8) & 0xff),
				(byte) ((TargetTimeVeryLowBatt >> 16) & 0xff), (byte) ((TargetTimeVeryLowBatt >> 24) & 0xff),
				(byte) (TargetTimeLowBatt & 0xff), (byte) ((TargetTimeLowBatt >> 8) & 0xff),
				(byte) ((TargetTimeLowBatt >> 16) & 0xff), (byte) ((TargetTimeLowBatt >> 24) & 0xff),
				(byte) (TestModeTime & 0xff), (byte) ((TestModeTime >> 8) & 0xff),
				(byte) ((TestModeTime >> 16) & 0xff), (byte) ((TestModeTime >> 24) & 0xff),
				(byte) (EmptyPipeThreshold & 0xff), (byte) ((EmptyPipeThreshold >> 8) & 0xff),
				PCBNumber[0], PCBNumber[1], PCBNumber[2], PCBNumber[3], PCBNumber[4],
				TestModeConfig,
				(byte) (RadioAddress & 0xff), (byte) ((RadioAddress >> 8) & 0xff),
				(byte) ((RadioAddress >> 16) & 0xff), (byte) ((RadioAddress >> 24) & 0xff),
				(byte) (TempCalibration & 0xff), (byte) ((TempCalibration >> 8) & 0xff),
				(byte) (AlarmMask & 0xff), (byte) ((AlarmMask >> 8) & 0xff),
				(byte) (ConfigCheckSum & 0xff), (byte) ((ConfigCheckSum >> 8) & 0xff),
			};
			return data;
		}

		public static ConfigStruct FromByteArray(byte[] data)
		{
			// Any length other than 32 gives null instead of a partly filled object, so callers
			// must check the result.
			if (data.Length != Length)
			{
				return null;
			}

			var config = new ConfigStruct();

			config.Version = data[0];
			config.MeterState = (MeterState)data[1];
			// The highest byte is folded in first and the value is multiplied by 256 per step; for
			// example, bytes 2..5 = 0x10,0x0E,0x00,0x00 give 0x0E10 = 3600.
			config.TargetTimeVeryLowBatt = ((((uint)data[5] * 256u) + data[4]) * 256u + (uint)data[3]) * 256u + data[2];
			config.TargetTimeLowBatt = (((((uint)data[9] * 256u) + (uint)data[8]) * 256u) + data[7]) * 256u + data[6];
			config.TestModeTime = (((((uint)data[13] * 256u) + data[12]) * 256u) + data[11]) * 256u + (uint)data[10];
			// Shifting by 8 has the same effect as multiplying by 256, so the 16-bit fields use
			// the same low-byte-first order as the 32-bit ones.
			config.EmptyPipeThreshold = (ushort)((((ushort)data[15]) << 8) + data[14]);
			config.PCBNumber[0] = data[16];
			config.PCBNumber[1] = data[17];
			config.PCBNumber[2] = data[18];
			config.PCBNumber[3] = data[19];
			config.PCBNumber[4] = data[20];
			config.TestModeConfig = data[21];
			config.RadioAddress = ((((uint)data[25] * 256u) + data[24]) * 256u + data[23]) * 256u + (uint)data[22];
			config.TempCalibration = (ushort)((((ushort)data[27]) << 8) + data[26]);
			config.AlarmMask = (ushort)((((ushort)data[29]) << 8) + data[28]);
			config.ConfigCheckSum = (ushort)((((ushort)data[31]) << 8) + data[30]);

			return config;
		}

		/// <summary>
		/// Patches this object in place from a block read at a given record offset; only the offset
		/// and length pairs tested below are recognised.
		/// </summary>
		public bool Update(int offset, byte[] data)
		{
			if (offset == 0 && data.Length == 2)
			{
				Version = data[0];
				MeterState = (MeterState)data[1];

				return true;
			}

			// For a 4-byte read at offset 0, only the first two bytes are applied and bytes 2–3
			// are not decoded.
			if (offset == 0 && data.Length == 4)
			{
				Version = data[0];
				MeterState = (MeterState)data[1];

				return true;
			}

			if (offset == 21 && data.Length == 1)
			{
				// Here 21 - offset is 0, so this reads the single supplied byte.
				TestModeConfig = data[21 - offset];
				return true;
			}

			// Decodes exactly as FromByteArray does, but into this instance, so PCBNumber keeps
			// its existing array.
			if (offset == 0 && data.Length == Length)
			{
				Version = data[0];
				MeterState = (MeterState)data[1];
				TargetTimeVeryLowBatt =
					((((uint)data[5] * 256u) + data[4]) * 256u + (uint)data[3]) * 256u + data[2];
				TargetTimeLowBatt = (((((uint)data[9] * 256u) + (uint)data[8]) * 256u) + data[7]) * 256u + data[6];
				TestModeTime = (((((uint)data[13] * 256u) + data[12]) * 256u) + data[11]) * 256u + (uint)data[10];
				EmptyPipeThreshold = (ushort)((((ushort)data[15]) << 8) + data[14]);
				PCBNumber[0] = data[16];
				PCBNumber[1] = data[17];
				PCBNumber[2] = data[18];
				PCBNumber[3] = data[19];
				PCBNumber[4] = data[20];
				TestModeConfig = data[21];
				RadioAddress = ((((uint)data[25] * 256u) + data[24]) * 256u + data[23]) * 256u + (uint)data[22];
				TempCalibration = (ushort)((((ushort)data[27]) << 8) + data[26]);
				AlarmMask = (ushort)((((ushort)data[29]) << 8) + data[28]);
				ConfigCheckSum = (ushort)((((ushort)data[31]) << 8) + data[30]);
				return true;
			}
			// For any other combination, no field is touched and the caller learns that the block
			// was not applied.
			return false;
		}

		public string GetPcbNrString()
		{
			return PCBNumber2String(PCBNumber);
		}

		public static string PCBNumber2String(byte[] pcbNumber)
		{
			// A wrong-length array gives an empty string rather than throwing.
			if (pcbNumber.Length != 5)
				return string.Empty;
			long v = 0;

			// Treats the five bytes as one little-endian integer of up to 40 bits, which fits in a
			// long; for example, {0x39,0x30,0,0,0} gives 0x3039, shown as "12345".
			for (int i = 4; i >= 0; i--)
			{
				v = v * 256 + pcbNumber[i];
			}

			return v.ToString();
		}

		public override string ToString()
		{
			// The test-mode config, alarm mask and checksum are shown in hex, and the three times
			// carry an "s" suffix.
			return string.Format(
				"Config: V{0} State={1} VLoBattT={2}s LoBattT={3}s TestModeT={4}s EPThld={5} PCB#={6} TMCfg={7} RadioAddr={8} TempCalib={9} AlarmMask={10} CfgCheckSum={11}",
				Version, MeterState, TargetTimeVeryLowBatt, TargetTimeLowBatt, TestModeTime, EmptyPipeThreshold,
				GetPcbNrString(), TestModeConfig.ToString("X2"), RadioAddress, TempCalibration, AlarmMask.ToString("X4"),
				ConfigCheckSum.ToString("X4"));
		}

		public string ToString(int sel)
		{
			// The format string uses only arguments 1, 6 and 7, so the output holds just the
			// state, PCB number and test-mode config.
			return
				string.Format(
					"{1} PCB#={6} TMCfg={7}",
					Version, MeterState, TargetTimeVeryLowBatt, TargetTimeLowBatt, TestModeTime, EmptyPipeThreshold,
					GetPcbNrString(), TestModeConfig.ToString("X2"), RadioAddress, TempCalibration, AlarmMask.ToString("X4"),
					ConfigCheckSum.ToString("X4"));
		}

		/// <summary>
		/// BinaryWriter writes integers little-endian, so with the same field order and widths the
		/// stream receives the same 32 bytes that ToByteArray returns.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			writer.Write(Version);
			writer.Write((byte)MeterState);
			writer.Write(TargetTimeVeryLowBatt);
			writer.Write(TargetTimeLowBatt);
			writer.Write(TestModeTime);
			writer.Write(EmptyPipeThreshold);
			writer.Write(PCBNumber[0]);
			writer.Write(PCBNumber[1]);
			writer.Write(PCBNumber[2]);
			writer.Write(PCBNumber[3]);
			writer.Write(PCBNumber[4]);
			writer.Write(TestModeConfig);
			writer.Write(RadioAddress);
			writer.Write(TempCalibration);
			writer.Write(AlarmMask);
			writer.Write(ConfigCheckSum);
		}

		/// <summary>
		/// Reads exactly 32 bytes in the WriteBinary order; a short stream throws
		/// EndOfStreamException after the fields before it have already been overwritten.
		/// </summary>
		public virtual void ReadBinary(System.IO.BinaryReader reader)
		{
			Version = reader.ReadByte();
			MeterState = (MeterState)reader.ReadByte();
			TargetTimeVeryLowBatt = reader.ReadUInt32();
			TargetTimeLowBatt = reader.ReadUInt32();
			TestModeTime = reader.ReadUInt32();
			EmptyPipeThreshold = reader.ReadUInt16();
			PCBNumber[0] = reader.ReadByte();
			PCBNumber[1] = reader.ReadByte();
			PCBNumber[2] = reader.ReadByte();
			PCBNumber[3] = reader.ReadByte();
			PCBNumber[4] = reader.ReadByte();
			TestModeConfig = reader.ReadByte();
			RadioAddress = reader.ReadUInt32();
			TempCalibration = reader.ReadUInt16();
			AlarmMask = reader.ReadUInt16();
			ConfigCheckSum = reader.ReadUInt16();
		}
	}


	public class Factory : IComponentFactory
	{
		#region IComponentFactory Members

		/// <summary>
		/// This should return the list of valid class names that can be instantiated
		/// to create objects that match the TestComponent interface.
		/// </summary>
		public string ClassName
		{
			// ToString also returns this text, so it is the label shown wherever the factory is
			// listed.
			get { return "RegisterReader for iPerl"; }
		}

		public override string ToString()
		{
			return ClassName;
		}

		/// <summary>
		/// Produces an instance of IComponent whose reference can be used to
		/// access non-instance-specific elements
		/// </summary>
		/// <returns>Reference to an IComponent-derived class instance</returns>
		public IComponent DummyComponent()
		{
			// The returned component has no configuration.
			return new IperlHead();
		}

		/// <summary>
		/// Produces an instance of TestComponent that is configured based on IComponentCfg object
		/// </summary>
		/// <param name="cfg">An instance of IPerlHeadCfg</param>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new IperlHead(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			return new IperlHeadCfg(this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			// Rebuilds an IperlHeadCfg from a stored component entity, using that type's
			// serializer, with this factory as its owner.
			return ComponentCfgBase.CreateFromDbEntity(IperlHeadCfg.Serializer, component, this);
		}

		#endregion
	}
}
