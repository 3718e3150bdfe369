using System;
using System.Collections.Generic;
using System.Linq;

namespace Results.Entities
{
	/// <summary>
	/// Names of the bench components a test result was measured with. Equal sets are stored once
	/// and shared by the results that used them (see UpdateList).
	/// </summary>
	public class Components
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		public virtual Int32 TestBenchId { get; set; }

		public virtual String TestBenchName { get; set; }

		public virtual String Pump { get; set; }

		public virtual String RegValve { get; set; }

		public virtual String Flowmeter { get; set; }

		public virtual String Diverter { get; set; }

		public virtual String Scale { get; set; }

		public virtual String Custom1 { get; set; }

		public virtual String Custom2 { get; set; }

		public virtual String Custom3 { get; set; }

		#region Constructors

		public Components()
		{
			TestBenchName = String.Empty;

			Pump = String.Empty;

			RegValve = String.Empty;

			Flowmeter = String.Empty;

			Diverter = String.Empty;

			Scale = String.Empty;

			Custom1 = String.Empty;

			Custom2 = String.Empty;

			Custom3 = String.Empty;
		}

		public Components(Int32 testBenchId, String testBenchName, String pump, String flowmeter, String scale, String regValve, String diverter) : this()
		{
			TestBenchId = testBenchId;

			TestBenchName = testBenchName;

			Pump = pump;

			Flowmeter = flowmeter;

			Scale = scale;

			RegValve = regValve;

			Diverter = diverter;
		}

		#endregion Constructors

		/// <summary>
		/// Compares every name but Id, so a saved row and an unsaved set with equal names count as
		/// equal.
		/// </summary>
		public virtual Boolean Equals(Components c)
		{
			return TestBenchId == c.TestBenchId
				&& TestBenchName == c.TestBenchName
				&& Pump == c.Pump
				&& RegValve == c.RegValve
				&& Flowmeter == c.Flowmeter
				&& Diverter == c.Diverter
				&& Scale == c.Scale
				&& Custom1 == c.Custom1
				&& Custom2 == c.Custom2
				&& Custom3 == c.Custom3;
		}

		/// <summary>
		/// Reuses an existing entry with equal names instead of adding a duplicate, and returns
		/// whichever instance is kept. A null item adds nothing and returns null.
		/// </summary>
		public static Components UpdateList(IList<Components> list, Components item)
		{
			if (item == null)
				return null;

			var c = list.FirstOrDefault(x => x.Equals(item));

			if (c != null)
				return c;
			else
			{
				list.Add(item);

				return item;
			}
		}

		public override String ToString()
		{
			return String.Format("{0}({1}) pump={2} flowmeter={3} scale={4} reg.valve={5} diverter={6}",
				TestBenchName, TestBenchId, Pump, Flowmeter, Scale, RegValve, Diverter);
		}

		/// <summary>
		/// Null strings are written as empty; the field order must match ReadBinary.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			writer.Write(Id);

			writer.Write(TestBenchId);

			writer.Write(TestBenchName ?? String.Empty);

			writer.Write(Pump ?? String.Empty);

			writer.Write(RegValve ?? String.Empty);

			writer.Write(Flowmeter ?? String.Empty);

			writer.Write(Diverter ?? String.Empty);

			writer.Write(Scale ?? String.Empty);

			writer.Write(Custom1 ?? String.Empty);

			writer.Write(Custom2 ?? String.Empty);

			writer.Write(Custom3 ?? String.Empty);
		}

		public virtual void ReadBinary(System.IO.BinaryReader reader)
		{
			Id = reader.ReadInt32();

			TestBenchId = reader.ReadInt32();

			TestBenchName = reader.ReadString();

			Pump = reader.ReadString();

			RegValve = reader.ReadString();

			Flowmeter = reader.ReadString();

			Diverter = reader.ReadString();

			Scale = reader.ReadString();

			Custom1 = reader.ReadString();

			Custom2 = reader.ReadString();

			Custom3 = reader.ReadString();
		}
	}
}
