using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Results.Entities
{
	/// <summary>
	/// One run of a procedure on a bench: who ran it, where and when, with its test results
	/// (TestRslts, one per test instance) and its water meters (one per position, each with its
	/// MeterTestRslts). Saving or deleting a batch does the same to both lists.
	/// </summary>
	public class Batch
	{
		// Object ID must match with database
		public virtual Int32 Id { get; protected set; }

		public virtual Int32 BatchNr { get; set; }

		public virtual Int32 TestBenchId { get; set; }

		public virtual String ProgramVersion { get; set; }

		/// <summary>
		/// The operator as CurrentUser encodes it (see Utils.EncodedStrToUserName).
		/// </summary>
		public virtual String UserName { get; set; }

		public virtual Int32 UserNumber { get; set; }

		public virtual String ProcedureName { get; set; }

		public virtual Int32 ProcedureRevision { get; set; }

		public virtual String Remark { get; set; }

		public virtual Double SampleDensity { get; set; }

		public virtual Double SampleTemp { get; set; }

		public virtual Double Buoyancy { get; set; }

		public virtual Int32 Counter6 { get; set; }

		public virtual Int32 Counter7 { get; set; }

		public virtual Int32 Counter8 { get; set; }

		public virtual Int32 Counter9 { get; set; }

		public virtual Int32 Counter10 { get; set; }

		public virtual DateTime StartTime { get; set; }

		public virtual DateTime EndTime { get; set; }

		public virtual DateTime SaveTime { get; set; }

		public virtual Boolean Dirty { get; set; }

		public virtual Boolean RsltsSent { get; set; }

		public virtual Boolean RsltsPrinted { get; set; }

		public virtual IList<TestData> Tests { get; set; }

		public virtual IList<WaterMeter> WaterMeters { get; set; }

		public virtual IList<TestRslt> TestRslts { get; set; }

		/// <summary>
		/// Values below describe the run while it is shown, printed or exported, but are not
		/// stored in the database.
		/// </summary>
		public virtual String TestBenchName { get; set; }

		public virtual String Address1 { get; set; }

		public virtual String Address2 { get; set; }

		public virtual String Address3 { get; set; }

		public virtual String Address4 { get; set; }

		public virtual String Address5 { get; set; }

		public virtual String ProcedureDescription { get; set; }

		/// <summary>
		/// The meters' variant as entered for the batch.
		/// </summary>
		public virtual String WatermetersStr { get; set; }

		public virtual String PurchaseOrder { get; set; }

		public virtual String Workflow { get; set; }

		public virtual Boolean Compound { get; set; }

		public virtual Boolean HeatMeter { get; set; }

		/// <summary>
		/// The procedure of the batch came from the remote (heat) database. Kept while the batch
		/// runs; not stored.
		/// </summary>
		public virtual Boolean IsRemoteProcedure { get; set; }

		/// <summary>
		/// Ambient conditions of the batch: those of its first test result that has been done.
		/// </summary>
		public virtual Single AmbTempMean() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbTempMean : 0;

		public virtual Single AmbTempStart() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbTempStart : 0;

		public virtual Single AmbTempEnd() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbTempEnd : 0;

		public virtual Single AmbPressMean() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbPressMean : 0;

		public virtual Single AmbPressStart() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbPressStart : 0;

		public virtual Single AmbPressEnd() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbPressEnd : 0;

		public virtual Single AmbHumiMean() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbHumiMean : 0;

		public virtual Single AmbHumiStart() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbHumiStart : 0;

		public virtual Single AmbHumiEnd() => FirstDoneTestRslt() != null ? FirstDoneTestRslt().AmbHumiEnd : 0;

		#region Constructors

		/// <summary>
		/// Strings start empty and the lists start empty rather than null.
		/// </summary>
		public Batch()
		{
			ProgramVersion = String.Empty;
			UserName = String.Empty;
			ProcedureName = String.Empty;
			Remark = String.Empty;
			TestBenchName = String.Empty;
			Address1 = String.Empty;
			Address2 = String.Empty;
			Address3 = String.Empty;
			Address4 = String.Empty;
			Address5 = String.Empty;
			ProcedureDescription = String.Empty;
			WatermetersStr = String.Empty;
			PurchaseOrder = String.Empty;
			Workflow = String.Empty;
			StartTime = DateTime.Now;
			EndTime = StartTime;
			SaveTime = StartTime;
			Tests = new List<TestData>();
			WaterMeters = new List<WaterMeter>();
			TestRslts = new List<TestRslt>();
		}

		#endregion Constructors

		/// <summary>
		/// The first result in list order with the given test name (as TestRslt.Name() gives it)
		/// and part, or null.
		/// </summary>
		public virtual TestRslt GetTestRslt(String name, Int32 part)
		{
			if (TestRslts == null)
				return null;
			foreach (TestRslt x in TestRslts)
			{
				if (x.Part == part && x.Name() == name)
					return x;
			}
			return null;
		}

		/// <summary>
		/// Results of the regular tests, leaving out the automatic ones named "[param]...".
		/// </summary>
		public virtual IList<TestRslt> RegularTestRslts()
		{
			IList<TestRslt> list = new List<TestRslt>();
			foreach (TestRslt x in TestRslts)
			{
				string name = x.Name();
				if (name.Length == 0 || name[0] != '[' || !name.Contains("]"))
					list.Add(x);
			}
			return list;
		}

		private TestRslt FirstDoneTestRslt()
		{
			if (TestRslts != null)
			{
				foreach (TestRslt x in TestRslts)
				{
					if (x.TestDone)
						return x;
				}
			}
			return null;
		}

		/// <summary>
		/// Counts the meters of enabled positions by their Passed state.
		/// </summary>
		public virtual Int32 PassedMetersCount()
		{
			int n = 0;
			foreach (WaterMeter wm in WaterMeters)
			{
				if (!wm.Disabled && wm.Passed)
					n++;
			}
			return n;
		}

		public virtual Int32 FailedMetersCount()
		{
			int n = 0;
			foreach (WaterMeter wm in WaterMeters)
			{
				if (!wm.Disabled && !wm.Passed)
					n++;
			}
			return n;
		}

		/// <summary>
		/// Error flags of all enabled meters and their evaluated, done tests, or-ed together.
		/// </summary>
		public virtual Int64 ErrorFlags()
		{
			long flags = 0;
			foreach (WaterMeter wm in WaterMeters)
			{
				if (!wm.Disabled)
					flags |= wm.ErrorFlagsFromTestsAndWM();
			}
			return flags;
		}

		public virtual Int64 InfoFlags()
		{
			long flags = 0;
			foreach (WaterMeter wm in WaterMeters)
			{
				if (!wm.Disabled)
					flags |= wm.InfoFlagsFromTestsAndWM();
			}
			return flags;
		}

		public override String ToString() => ToString(0);

		/// <summary>
		/// Level 0 gives the number and procedure; higher levels add bench, operator, times and
		/// counts.
		/// </summary>
		public virtual String ToString(Int32 level)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Batch #{0} {1} rev.{2}", BatchNr, ProcedureName, ProcedureRevision);
			if (level > 0)
			{
				sb.AppendFormat(" bench {0}({1}) ver.{2} user {3}({4}) {5}..{6} meters={7} tests={8} passed={9} failed={10}",
					TestBenchName, TestBenchId, ProgramVersion, UserName, UserNumber, StartTime, EndTime,
					WaterMeters != null ? WaterMeters.Count : 0, TestRslts != null ? TestRslts.Count : 0,
					WaterMeters != null ? PassedMetersCount() : 0, WaterMeters != null ? FailedMetersCount() : 0);
				if (!String.IsNullOrEmpty(Remark))
					sb.AppendFormat(" remark: {0}", Remark);
			}
			return sb.ToString();
		}

		#region Backup/restore

		/// <summary>
		/// Writes the batch values, then the test results and then the water meters, which refer
		/// to the results by name and part; ReadBinary reads them back in the same order.
		/// </summary>
		public virtual void WriteBinary(BinaryWriter writer)
		{
			writer.Write(Id);
			writer.Write(BatchNr);
			writer.Write(TestBenchId);
			writer.Write(ProgramVersion ?? String.Empty);
			writer.Write(UserName ?? String.Empty);
			writer.Write(UserNumber);
			writer.Write(ProcedureName ?? String.Empty);
			writer.Write(ProcedureRevision);
			writer.Write(Remark ?? String.Empty);
			writer.Write(SampleDensity);
			writer.Write(SampleTemp);
			writer.Write(Buoyancy);
			writer.Write(Counter6);
			writer.Write(Counter7);
			writer.Write(Counter8);
			writer.Write(Counter9);
			writer.Write(Counter10);
			writer.Write(StartTime.ToBinary());
			writer.Write(EndTime.ToBinary());
			writer.Write(SaveTime.ToBinary());
			writer.Write(Dirty);
			writer.Write(RsltsSent);
			writer.Write(RsltsPrinted);
			writer.Write(TestBenchName ?? String.Empty);
			writer.Write(Address1 ?? String.Empty);
			writer.Write(Address2 ?? String.Empty);
			writer.Write(Address3 ?? String.Empty);
			writer.Write(Address4 ?? String.Empty);
			writer.Write(Address5 ?? String.Empty);
			writer.Write(ProcedureDescription ?? String.Empty);
			writer.Write(WatermetersStr ?? String.Empty);
			writer.Write(PurchaseOrder ?? String.Empty);
			writer.Write(Workflow ?? String.Empty);
			writer.Write(Compound);
			writer.Write(HeatMeter);

			int count = TestRslts != null ? TestRslts.Count : 0;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				TestRslts[i].WriteBinary(writer);

			IList<WaterMeterData> savedWMDatas = new List<WaterMeterData>();
			count = WaterMeters != null ? WaterMeters.Count : 0;
			writer.Write(count);
			for (int i = 0; i < count; i++)
			{
				writer.Write(WaterMeters[i].Disabled);
				WaterMeters[i].WriteBinary(writer, savedWMDatas);
			}
		}

		public virtual void ReadBinary(BinaryReader reader)
		{
			Id = reader.ReadInt32();
			BatchNr = reader.ReadInt32();
			TestBenchId = reader.ReadInt32();
			ProgramVersion = reader.ReadString();
			UserName = reader.ReadString();
			UserNumber = reader.ReadInt32();
			ProcedureName = reader.ReadString();
			ProcedureRevision = reader.ReadInt32();
			Remark = reader.ReadString();
			SampleDensity = reader.ReadDouble();
			SampleTemp = reader.ReadDouble();
			Buoyancy = reader.ReadDouble();
			Counter6 = reader.ReadInt32();
			Counter7 = reader.ReadInt32();
			Counter8 = reader.ReadInt32();
			Counter9 = reader.ReadInt32();
			Counter10 = reader.ReadInt32();
			StartTime = DateTime.FromBinary(reader.ReadInt64());
			EndTime = DateTime.FromBinary(reader.ReadInt64());
			SaveTime = DateTime.FromBinary(reader.ReadInt64());
			Dirty = reader.ReadBoolean();
			RsltsSent = reader.ReadBoolean();
			RsltsPrinted = reader.ReadBoolean();
			TestBenchName = reader.ReadString();
			Address1 = reader.ReadString();
			Address2 = reader.ReadString();
			Address3 = reader.ReadString();
			Address4 = reader.ReadString();
			Address5 = reader.ReadString();
			ProcedureDescription = reader.ReadString();
			WatermetersStr = reader.ReadString();
			PurchaseOrder = reader.ReadString();
			Workflow = reader.ReadString();
			Compound = reader.ReadBoolean();
			HeatMeter = reader.ReadBoolean();

			int count = reader.ReadInt32();
			TestRslts = new List<TestRslt>();
			for (int i = 0; i < count; i++)
			{
				TestRslt x = new TestRslt { Batch = this };
				x.ReadBinary(reader);
				TestRslts.Add(x);
			}

			IList<WaterMeterData> wmDatas = new List<WaterMeterData>();
			count = reader.ReadInt32();
			WaterMeters = new List<WaterMeter>();
			for (int i = 0; i < count; i++)
			{
				WaterMeter wm = new WaterMeter { Batch = this };
				wm.Disabled = reader.ReadBoolean();
				wm.ReadBinary(reader, wmDatas, TestRslts);
				WaterMeters.Add(wm);
			}
		}

		#endregion
	}
}
