/*
 * Holds the four sensitivity test parameters and exposes them by index: 0 target flow, 1 rate of
 * change, 2 detection threshold, 3 trill suppression. ToString, ValidateParam and UpdateParam
 * convert between the stored values and their displayed strings. UpdateFromDbEntity loads stored
 * values from the Parameters XML of a ComponentTest.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Common;
using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest
{
	public class TestParams : TestParamsBase, IParamsProvider, ITestParams
	{
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(SensitivityTest.TestParams) })[0];

		public float TargetQ;			        //[m3/h] 
		/// <summary>
		/// RateOfChange and DetectionThreshold are kept as fractions but shown as percent: 0.05 is
		/// displayed as 5, and an entry of 25 is stored as 0.25.
		/// </summary>
		public float RateOfChange;
		public float DetectionThreshold;
		public bool SupressTrills;

		/// <summary>
		/// The order of these names must match the indices used in ToString, UpdateParam and
		/// ValidateParam.
		/// </summary>
		string[] paramNames = new string[] 
			{
                string.Format(Resources.Strings.Target_0, "Q [m3/h]"),
				Resources.Strings.RateOfChangePct,
				Resources.Strings.DetectionThresholdPct,
				Resources.Strings.SupressWMTrills
            };


		public TestParams() { }
		public TestParams(bool initialize)
		{
			if (initialize) InitializeAll();
		}

		public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
		{
			this.testParamsEntity = testParamsEntity;
			this.componentName = componentName;
			this.test = test;
		}


		public override XmlSerializer GetSerializer() { return SensitivityTest.TestParams.Serializer; }

		public override void InitializeAll()
		{
			TargetQ = 3.0F;
			RateOfChange = 0.05F;
			DetectionThreshold = 0.25F;
			SupressTrills = false;
		}

		/// <summary>
		/// An index outside 0 to 3 throws IndexOutOfRangeException here, while ToString returns an
		/// empty string for the same index.
		/// </summary>
		public override string ParamName(int i) { return paramNames[i]; }

		public override int ParamsCount() { return paramNames.Length; }

		public override string ToString(int i)
		{
			switch (i)
			{
				case 0: return TargetQ.ToString();
				case 1: return (100.0F * RateOfChange).ToString();
				case 2: return (100.0F * DetectionThreshold).ToString();
				case 3: return SupressTrills ? Resources.Strings.yes : Resources.Strings.no;
				default: return string.Empty;
			}
		}

		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			switch (i)
			{
				case 0: TargetQ = Utils.ParseUFloat(strValue);
					break;

				case 1:
					RateOfChange = Utils.ParseUFloat(strValue) / 100.0F;
					break;

				case 2:
					DetectionThreshold = Utils.ParseUFloat(strValue) / 100.0F; ;
					break;

				case 3:
					// Any text other than the exact yes string sets false.
					SupressTrills = strValue.Equals(Resources.Strings.yes);
					break;

				default: break;
			}

			// NONE is returned whatever the index or value, and an unknown index changes nothing.
			return CfgUpdateFlags.NONE;

		}


		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			float v;
			switch (i)
			{
				case 0:
				case 1:
				case 2:
					// Indices 0 to 2 pass if Utils.TryParseUFloat accepts the text; no further
					// range is checked here.
					if (Utils.TryParseUFloat(strValue, out v)) return true;
					break;

				case 3:
					if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no)) return true;
					break;

				default: message = "Invalid index"; return false;
			}
			message = ParamName(i) + " is invalid";
			return false;

		}

		void CopyContentTo(TestParams prms)
		{
			prms.TargetQ = this.TargetQ;
			prms.RateOfChange = this.RateOfChange;
			prms.DetectionThreshold = this.DetectionThreshold;
			prms.SupressTrills = this.SupressTrills;
		}

		/// <summary>
		/// The copy carries only the four values, not the entity, component name or test it was
		/// loaded for.
		/// </summary>
		public IParamsProvider Clone()
		{
			TestParams prms = new TestParams();
			CopyContentTo(prms);
			return prms;
		}

		public override void UpdateFromDbEntity(ComponentTest dbEntity)
		{
			if (dbEntity == null) return;
			try
			{
				// If deserializing throws, the catch below leaves every field unchanged. Otherwise
				// the entity, component name and test are updated even when the result is not a
				// TestParams.
				TestParams fromDb = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
				testParamsEntity = dbEntity;
				componentName = dbEntity.CmpntName;
				test = dbEntity.Test;
				if (fromDb != null) fromDb.CopyContentTo(this);
			}
			catch { }
		}
	}
}
