/*
 * Snapshot of one test's settings, copied from a configuration Test so that results keep the
 * settings they ran with. It covers flow points, target volume and time, error and temperature
 * limits, and the publish and evaluate flags. Equals compares every setting except Id, and
 * UpdateList uses it to share one instance among equal snapshots in a list. WriteBinary and
 * ReadBinary persist all fields in one fixed order.
 */
using Config.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Results.Entities
{
	public class TestData
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		public virtual String Name { get; set; }

		public virtual Int32 Repeats { get; set; }

		public virtual Double Qtg { get; set; }

		public virtual Double Qfrom { get; set; }

		public virtual Double Qto { get; set; }

		public virtual Boolean IsFromToInPct { get; set; }

		public virtual Double TargetVolume { get; set; }

		public virtual Double TargetTime { get; set; }

		public virtual String Method { get; set; }

		public virtual Double ErrLimLo { get; set; }

		public virtual Double ErrLimHi { get; set; }

		public virtual Double ErrLimMargin { get; set; }

		public virtual Single TempLimLo { get; set; }

		public virtual Single TempLimHi { get; set; }

		public virtual String TempControl { get; set; }

		public virtual SByte Publish { get; set; }

		public virtual Boolean Evaluate { get; set; }

		#region Constructors

		/// <summary>
		/// Name and Method start empty rather than null, while TempControl is left null.
		/// </summary>
		public TestData()
		{
			Name = String.Empty;

			Method = String.Empty;
		}

		/// <summary>
		/// Several config fields are renamed here: Volume becomes TargetVolume, TestTime becomes
		/// TargetTime, Uncertainty becomes ErrLimMargin and DoEvaluate becomes Evaluate.
		/// </summary>
		public TestData(Test test) : this()
		{
			Name = test.Name;

			Repeats = test.Repeats;

			Qtg = test.Qtg;

			Qfrom = test.Qfrom;

			Qto = test.Qto;

			IsFromToInPct = test.IsFromToInPct;

			TargetVolume = test.Volume;

			TargetTime = test.TestTime;

			Method = test.Method;

			ErrLimLo = test.ErrLimLo;

			ErrLimHi = test.ErrLimHi;

			ErrLimMargin = test.Uncertainty;

			TempLimLo = test.TempLimLo;

			TempLimHi = test.TempLimHi;

			TempControl = test.TempControl;

			Publish = test.Publish;

			Evaluate = test.DoEvaluate;
		}

		/// <summary>
		/// Copies every setting except Id, so the copy keeps the default Id.
		/// </summary>
		public TestData(TestData oriTestData)
		{
			Name = oriTestData.Name;

			Repeats = oriTestData.Repeats;

			Qtg = oriTestData.Qtg;

			Qfrom = oriTestData.Qfrom;

			Qto = oriTestData.Qto;

			IsFromToInPct = oriTestData.IsFromToInPct;

			TargetVolume = oriTestData.TargetVolume;

			TargetTime = oriTestData.TargetTime;

			Method = oriTestData.Method;

			ErrLimLo = oriTestData.ErrLimLo;

			ErrLimHi = oriTestData.ErrLimHi;

			ErrLimMargin = oriTestData.ErrLimMargin;

			TempLimLo = oriTestData.TempLimLo;

			TempLimHi = oriTestData.TempLimHi;

			TempControl = oriTestData.TempControl;

			Publish = oriTestData.Publish;

			Evaluate = oriTestData.Evaluate;
		}

		#endregion Constructors

		/// <summary>
		/// Compares all settings field by field except Id, using exact equality for doubles and
		/// ordinal comparison for strings; the first mismatch returns false.
		/// </summary>
		public virtual Boolean Equals(TestData td)
		{
			if (Name != td.Name)
				return false;

			else if (Repeats != td.Repeats)
				return false;

			else if (Qtg != td.Qtg)
				return false;

			else if (Qfrom != td.Qfrom)
				return false;

			else if (Qto != td.Qto)
				return false;

			else if (IsFromToInPct != td.IsFromToInPct)
				return false;

			else if (TargetVolume != td.TargetVolume)
				return false;

			else if (TargetTime != td.TargetTime)
				return false;

			else if (Method != td.Method)
				return false;

			else if (ErrLimLo != td.ErrLimLo)
				return false;

			else if (ErrLimHi != td.ErrLimHi)
				return false;

			else if (ErrLimMargin != td.ErrLimMargin)
				return false;

			else if (TempLimLo != td.TempLimLo)
				return false;

			else if (TempLimHi != td.TempLimHi)
				return false;

			else if (TempControl != td.TempControl)
				return false;

			else if (Publish != td.Publish)
				return false;

			else if (Evaluate != td.Evaluate)
				return false;

			else
				return true;
		}

		/// <summary>
		/// Deduplicates settings: returns an existing equal entry if the list has one, otherwise
		/// appends item and returns it. A null item returns null without touching the list. For
		/// example, if the list holds A and item matches A in every setting, A is returned and the
		/// list keeps one entry.
		/// </summary>
		public static TestData UpdateList(IList<TestData> list, TestData item)
		{
			if (item == null)
				return null;

			// Linear scan in which the first equal entry wins.
			var td = list.FirstOrDefault(x => x.Equals(item));

			if (td != null)
				return td;
			else
			{
				list.Add(item);

				return item;
			}
		}

		/// <summary>
		/// Order and types must match ReadBinary. Null strings are written as empty, so after a
		/// round trip they come back as empty strings, not null.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			writer.Write(Id);

			writer.Write(Name != null ? Name : String.Empty);

			writer.Write(Repeats);

			writer.Write(Qtg);

			writer.Write(Qfrom);

			writer.Write(Qto);

			writer.Write(IsFromToInPct);

			writer.Write(TargetVolume);

			writer.Write(TargetTime);

			writer.Write(Method != null ? Method : String.Empty);

			writer.Write(ErrLimLo);

			writer.Write(ErrLimHi);

			writer.Write(ErrLimMargin);

			// Temperature limits are Single, four bytes each, unlike the Double fields around
			// them.
			writer.Write(TempLimLo);

			writer.Write(TempLimHi);

			writer.Write(TempControl != null ? TempControl : string.Empty);
			// Publish is written as a single signed byte.
			writer.Write(Publish);
			writer.Write(Evaluate);
		}

		/// <summary>
		/// Reads fields back in WriteBinary's order; any mismatch in order or type shifts every
		/// later value.
		/// </summary>
		public virtual void ReadBinary(System.IO.BinaryReader reader)
		{
			Id = reader.ReadInt32();

			Name = reader.ReadString();

			Repeats = reader.ReadInt32();

			Qtg = reader.ReadDouble();

			Qfrom = reader.ReadDouble();

			Qto = reader.ReadDouble();

			IsFromToInPct = reader.ReadBoolean();

			TargetVolume = reader.ReadDouble();

			TargetTime = reader.ReadDouble();

			Method = reader.ReadString();

			ErrLimLo = reader.ReadDouble();

			ErrLimHi = reader.ReadDouble();

			ErrLimMargin = reader.ReadDouble();

			TempLimLo = reader.ReadSingle();

			TempLimHi = reader.ReadSingle();

			TempControl = reader.ReadString();
			Publish = reader.ReadSByte();
			Evaluate = reader.ReadBoolean();
		}

	}
}
