using Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Results.Entities
{
	/// <summary>
	/// Type sheet of the meters of a batch position: product, flows, limits and classes. Equal
	/// sheets are stored once and shared by the meters (see UpdateList).
	/// </summary>
	public class WaterMeterData
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		public virtual String ProductName { get; set; }

		public virtual String Producer { get; set; }

		public virtual Single DN { get; set; }

		public virtual Single L { get; set; }

		public virtual Mounting Mounting { get; set; }

		/// <summary>
		/// A FlowNames value: which names (Q1..Q4 or Qmin, Qt, Qn, Qmax) the flows go by.
		/// </summary>
		public virtual SByte Qnames { get; set; }

		public virtual Double Q4_Qmax { get; set; }

		public virtual Double Q3_Qn { get; set; }

		public virtual Double Q2_Qt { get; set; }

		public virtual Double Q1_Qmin { get; set; }

		public virtual Double ErrLimHiQ { get; set; }

		public virtual Double ErrLimLoQ { get; set; }

		public virtual String MetrologicalClass { get; set; }

		public virtual TemperatureClass TemperatureClass { get; set; }

		public virtual PressureLossClass PressureLossClass { get; set; }

		public virtual MaxAdmissiblePressure MaxAdmissiblePressure { get; set; }

		public virtual FlowProfileSensitivityClass FlowProfileSensitivityClass { get; set; }

		public virtual String ApprovalInfo { get; set; }

		public virtual String Certificate { get; set; }

		public virtual Double PulsesPerLtr { get; set; }

		/// <summary>
		/// The Aux values describe the second meter of a compound meter.
		/// </summary>
		public virtual String ProducerAux { get; set; }

		public virtual Double Q3_Qn_Aux { get; set; }

		public virtual String MetrologicalClassAux { get; set; }

		public virtual String ApprovalInfoAux { get; set; }

		public virtual Double PulsesPerLtrAux { get; set; }

		public virtual Medium Medium { get; set; }

		public virtual String Text1 { get; set; }

		public virtual String Text2 { get; set; }

		public virtual String Text3 { get; set; }

		public virtual String Text4 { get; set; }

		public virtual String Text5 { get; set; }

		public virtual Boolean Compound { get; set; }

		/// <summary>
		/// Not stored in the database: set when the batch is created from a heat meter procedure.
		/// </summary>
		public virtual Boolean HeatMeter { get; set; }

		/// <summary>
		/// Not stored in the database: the meter type id of an outside type register, 0 when
		/// unknown.
		/// </summary>
		public virtual Int32 WMTypeId { get; set; }

		#region Constructors

		/// <summary>
		/// Strings start empty rather than null, so they can be written and compared without null
		/// checks.
		/// </summary>
		public WaterMeterData()
		{
			ProductName = String.Empty;

			Producer = String.Empty;

			MetrologicalClass = String.Empty;

			ApprovalInfo = String.Empty;

			Certificate = String.Empty;

			ProducerAux = String.Empty;

			MetrologicalClassAux = String.Empty;

			ApprovalInfoAux = String.Empty;

			Text1 = String.Empty;

			Text2 = String.Empty;

			Text3 = String.Empty;

			Text4 = String.Empty;

			Text5 = String.Empty;
		}

		#endregion Constructors

		/// <summary>
		/// Compares every stored value but Id, so a saved row and an unsaved sheet with equal
		/// values count as equal.
		/// </summary>
		public virtual Boolean Equals(WaterMeterData d)
		{
			return ProductName == d.ProductName
				&& Producer == d.Producer
				&& DN == d.DN
				&& L == d.L
				&& Mounting == d.Mounting
				&& Qnames == d.Qnames
				&& Q4_Qmax == d.Q4_Qmax
				&& Q3_Qn == d.Q3_Qn
				&& Q2_Qt == d.Q2_Qt
				&& Q1_Qmin == d.Q1_Qmin
				&& ErrLimHiQ == d.ErrLimHiQ
				&& ErrLimLoQ == d.ErrLimLoQ
				&& MetrologicalClass == d.MetrologicalClass
				&& TemperatureClass == d.TemperatureClass
				&& PressureLossClass == d.PressureLossClass
				&& MaxAdmissiblePressure == d.MaxAdmissiblePressure
				&& FlowProfileSensitivityClass == d.FlowProfileSensitivityClass
				&& ApprovalInfo == d.ApprovalInfo
				&& Certificate == d.Certificate
				&& PulsesPerLtr == d.PulsesPerLtr
				&& ProducerAux == d.ProducerAux
				&& Q3_Qn_Aux == d.Q3_Qn_Aux
				&& MetrologicalClassAux == d.MetrologicalClassAux
				&& ApprovalInfoAux == d.ApprovalInfoAux
				&& PulsesPerLtrAux == d.PulsesPerLtrAux
				&& Medium == d.Medium
				&& Text1 == d.Text1
				&& Text2 == d.Text2
				&& Text3 == d.Text3
				&& Text4 == d.Text4
				&& Text5 == d.Text5
				&& Compound == d.Compound;
		}

		/// <summary>
		/// Reuses an existing entry with equal values instead of adding a duplicate, and returns
		/// whichever instance is kept. A null item adds nothing and returns null.
		/// </summary>
		public static WaterMeterData UpdateList(IList<WaterMeterData> list, WaterMeterData item)
		{
			if (item == null)
				return null;

			var d = list.FirstOrDefault(x => x.Equals(item));

			if (d != null)
				return d;
			else
			{
				list.Add(item);

				return item;
			}
		}

		public override String ToString()
		{
			return String.Format("{0} ({1}) Q3={2} class {3}", ProductName, Producer, Q3_Qn, MetrologicalClass);
		}

		/// <summary>
		/// Null strings are written as empty and enums as their numbers; the field order must
		/// match ReadBinary.
		/// </summary>
		public virtual void WriteBinary(System.IO.BinaryWriter writer)
		{
			writer.Write(Id);

			writer.Write(ProductName ?? String.Empty);

			writer.Write(Producer ?? String.Empty);

			writer.Write(DN);

			writer.Write(L);

			writer.Write((Int32)Mounting);

			writer.Write(Qnames);

			writer.Write(Q4_Qmax);

			writer.Write(Q3_Qn);

			writer.Write(Q2_Qt);

			writer.Write(Q1_Qmin);

			writer.Write(ErrLimHiQ);

			writer.Write(ErrLimLoQ);

			writer.Write(MetrologicalClass ?? String.Empty);

			writer.Write((Int32)TemperatureClass);

			writer.Write((Int32)PressureLossClass);

			writer.Write((Int32)MaxAdmissiblePressure);

			writer.Write((Int32)FlowProfileSensitivityClass);

			writer.Write(ApprovalInfo ?? String.Empty);

			writer.Write(Certificate ?? String.Empty);

			writer.Write(PulsesPerLtr);

			writer.Write(ProducerAux ?? String.Empty);

			writer.Write(Q3_Qn_Aux);

			writer.Write(MetrologicalClassAux ?? String.Empty);

			writer.Write(ApprovalInfoAux ?? String.Empty);

			writer.Write(PulsesPerLtrAux);

			writer.Write((Int32)Medium);

			writer.Write(Text1 ?? String.Empty);

			writer.Write(Text2 ?? String.Empty);

			writer.Write(Text3 ?? String.Empty);

			writer.Write(Text4 ?? String.Empty);

			writer.Write(Text5 ?? String.Empty);

			writer.Write(Compound);

			writer.Write(HeatMeter);

			writer.Write(WMTypeId);
		}

		public virtual void ReadBinary(System.IO.BinaryReader reader)
		{
			Id = reader.ReadInt32();

			ProductName = reader.ReadString();

			Producer = reader.ReadString();

			DN = reader.ReadSingle();

			L = reader.ReadSingle();

			Mounting = (Mounting)reader.ReadInt32();

			Qnames = reader.ReadSByte();

			Q4_Qmax = reader.ReadDouble();

			Q3_Qn = reader.ReadDouble();

			Q2_Qt = reader.ReadDouble();

			Q1_Qmin = reader.ReadDouble();

			ErrLimHiQ = reader.ReadDouble();

			ErrLimLoQ = reader.ReadDouble();

			MetrologicalClass = reader.ReadString();

			TemperatureClass = (TemperatureClass)reader.ReadInt32();

			PressureLossClass = (PressureLossClass)reader.ReadInt32();

			MaxAdmissiblePressure = (MaxAdmissiblePressure)reader.ReadInt32();

			FlowProfileSensitivityClass = (FlowProfileSensitivityClass)reader.ReadInt32();

			ApprovalInfo = reader.ReadString();

			Certificate = reader.ReadString();

			PulsesPerLtr = reader.ReadDouble();

			ProducerAux = reader.ReadString();

			Q3_Qn_Aux = reader.ReadDouble();

			MetrologicalClassAux = reader.ReadString();

			ApprovalInfoAux = reader.ReadString();

			PulsesPerLtrAux = reader.ReadDouble();

			Medium = (Medium)reader.ReadInt32();

			Text1 = reader.ReadString();

			Text2 = reader.ReadString();

			Text3 = reader.ReadString();

			Text4 = reader.ReadString();

			Text5 = reader.ReadString();

			Compound = reader.ReadBoolean();

			HeatMeter = reader.ReadBoolean();

			WMTypeId = reader.ReadInt32();
		}
	}
}
