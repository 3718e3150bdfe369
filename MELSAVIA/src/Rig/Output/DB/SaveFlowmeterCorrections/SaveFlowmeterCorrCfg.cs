/*
 * Holds an XML-serializable setup for seven flowmeter slots, each with a name and five boolean
 * range flags, plus a certificate format string and a validity period in days. Flowmeters are
 * addressed 1 to 7 and ranges 1 to 5. Range 0 is a derived value that is true only when none of
 * that flowmeter's five flags is set. All instances share one static serializer, and the public
 * constructor chains to the parameterless one so the default names are in place before Name and
 * Factory are set.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
	public class SaveFlowmeterCorrCfg : ComponentCfgBase, IComponentCfg
	{
		public string Flowmeter1, Flowmeter2, Flowmeter3, Flowmeter4, Flowmeter5, Flowmeter6, Flowmeter7;
		public bool Flowm1Rng1, Flowm1Rng2, Flowm1Rng3, Flowm1Rng4, Flowm1Rng5;
		public bool Flowm2Rng1, Flowm2Rng2, Flowm2Rng3, Flowm2Rng4, Flowm2Rng5;
		public bool Flowm3Rng1, Flowm3Rng2, Flowm3Rng3, Flowm3Rng4, Flowm3Rng5;
		public bool Flowm4Rng1, Flowm4Rng2, Flowm4Rng3, Flowm4Rng4, Flowm4Rng5;
		public bool Flowm5Rng1, Flowm5Rng2, Flowm5Rng3, Flowm5Rng4, Flowm5Rng5;
		public bool Flowm6Rng1, Flowm6Rng2, Flowm6Rng3, Flowm6Rng4, Flowm6Rng5;
		public bool Flowm7Rng1, Flowm7Rng2, Flowm7Rng3, Flowm7Rng4, Flowm7Rng5;
		public string CertificateFmt;
		public int ValidityDays;

		/// <summary>
		/// Built once per type through FromTypes and taken from index 0 of the returned array, then
		/// reused by every instance through GetSerializer.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(SaveFlowmeterCorrCfg) })[0];
		public override XmlSerializer GetSerializer() { return Serializer; }
		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) { return new SaveFlowmeterCorrCfgCtrl(); }


		/// <summary>
		/// These fixed counts must stay in step with the numbered fields and with the switch cases
		/// in the two lookup methods below.
		/// </summary>
		public int FlowmetersCount() { return 7; }
		public int RangesCount() { return 5; }
		/// <summary>
		/// The index is 1-based. Any value outside 1 to 7 returns null, which callers cannot tell
		/// apart from an unnamed slot such as the defaults for 4 to 7.
		/// </summary>
		public string GetFlowmeterName(int f)
		{
			switch(f)
			{
				case 1:return Flowmeter1;
				case 2:return Flowmeter2;
				case 3:return Flowmeter3;
				case 4:return Flowmeter4;
				case 5:return Flowmeter5;
				case 6:return Flowmeter6;
				case 7:return Flowmeter7;
				default: return null;
			};
		}

		/// <summary>
		/// Example: f=2, r=0 with every Flowm2 flag false returns true, while f=2, r=3 returns
		/// Flowm2Rng3. An f outside 1 to 7 or an r outside 0 to 5 leaves every switch unmatched and
		/// reaches the final false.
		/// </summary>
		public bool FlowmtrRangeEnabled(int f, int r)
		{
			if(f==1)
			{
				switch(r)
				{
					case 0:return !Flowm1Rng1 && !Flowm1Rng2 && !Flowm1Rng3 && !Flowm1Rng4 && !Flowm1Rng5;
					case 1:return Flowm1Rng1;
					case 2:return Flowm1Rng2;
					case 3:return Flowm1Rng3;
					case 4:return Flowm1Rng4;
					case 5:return Flowm1Rng5;
				}
			}
			else if(f==2)
			{
				switch(r)
				{
					case 0:return !Flowm2Rng1 && !Flowm2Rng2 && !Flowm2Rng3 && !Flowm2Rng4 && !Flowm2Rng5;
					case 1:return Flowm2Rng1;
					case 2:return Flowm2Rng2;
					case 3:return Flowm2Rng3;
					case 4:return Flowm2Rng4;
					case 5:return Flowm2Rng5;
				}
			}
			else if(f==3)
			{
				switch(r)
				{
					case 0:return !Flowm3Rng1 && !Flowm3Rng2 && !Flowm3Rng3 && !Flowm3Rng4 && !Flowm3Rng5;
					case 1:return Flowm3Rng1;
					case 2:return Flowm3Rng2;
					case 3:return Flowm3Rng3;
					case 4:return Flowm3Rng4;
					case 5:return Flowm3Rng5;
				}
			}
			else if(f==4)
			{
				switch(r)
				{
					case 0:return !Flowm4Rng1 && !Flowm4Rng2 && !Flowm4Rng3 && !Flowm4Rng4 && !Flowm4Rng5;
					case 1:return Flowm4Rng1;
					case 2:return Flowm4Rng2;
					case 3:return Flowm4Rng3;
					case 4:return Flowm4Rng4;
					case 5:return Flowm4Rng5;
				}
			}
			else if(f==5)
			{
				switch(r)
				{
					case 0:return !Flowm5Rng1 && !Flowm5Rng2 && !Flowm5Rng3 && !Flowm5Rng4 && !Flowm5Rng5;
					case 1:return Flowm5Rng1;
					case 2:return Flowm5Rng2;
					case 3:return Flowm5Rng3;
					case 4:return Flowm5Rng4;
					case 5:return Flowm5Rng5;
				}
			}
			else if(f==6)
			{
				switch(r)
				{
					case 0:return !Flowm6Rng1 && !Flowm6Rng2 && !Flowm6Rng3 && !Flowm6Rng4 && !Flowm6Rng5;
					case 1:return Flowm6Rng1;
					case 2:return Flowm6Rng2;
					case 3:return Flowm6Rng3;
					case 4:return Flowm6Rng4;
					case 5:return Flowm6Rng5;
				}
			}
			else if(f==7)
			{
				switch(r)
				{
					case 0:return !Flowm7Rng1 && !Flowm7Rng2 && !Flowm7Rng3 && !Flowm7Rng4 && !Flowm7Rng5;
					case 1:return Flowm7Rng1;
					case 2:return Flowm7Rng2;
					case 3:return Flowm7Rng3;
					case 4:return Flowm7Rng4;
					case 5:return Flowm7Rng5;
				}
			}
			return false;
		}

		/// <summary>
		/// Names only the first three flowmeters by default and leaves the rest null. All range
		/// flags keep their default false, so range 0 reads as true for every flowmeter.
		/// </summary>
		SaveFlowmeterCorrCfg()
		{
			ParentName = string.Empty;
			Flowmeter1 = "I1";
			Flowmeter2 = "I2";
			Flowmeter3 = "I3";
			Flowmeter4 = null;
			Flowmeter5 = null;
			Flowmeter6 = null;
			Flowmeter7 = null;
		}
		public SaveFlowmeterCorrCfg(string name, IComponentFactory factory) : this()
		{
			Name = name;
			Factory = factory;
		}
		/// <summary>
		/// Null or empty names are shown as "---", so the default slots 4 to 7 print that way.
		/// </summary>
		public string ToString(int i) {return string.Format("Name={0}, Flowmtr1={1}, Flowmtr2={2}, Flowmtr3={3}, Flowmtr4={4}, Flowmtr5={5}, Flowmtr6={6}, Flowmtr7={7}", Name, string.IsNullOrEmpty(Flowmeter1)?"---":Flowmeter1, string.IsNullOrEmpty(Flowmeter2)?"---":Flowmeter2, string.IsNullOrEmpty(Flowmeter3)?"---":Flowmeter3, string.IsNullOrEmpty(Flowmeter4)?"---":Flowmeter4, string.IsNullOrEmpty(Flowmeter5)?"---":Flowmeter5, string.IsNullOrEmpty(Flowmeter6)?"---":Flowmeter6, string.IsNullOrEmpty(Flowmeter7)?"---":Flowmeter7);}
	}
}
