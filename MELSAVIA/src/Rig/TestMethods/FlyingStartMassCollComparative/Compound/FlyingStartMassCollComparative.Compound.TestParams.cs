/*
 * Holds the Compound variant's four test parameters and exposes them by index for editing.
 * ParamName and ParamsCount describe them, ToString formats one, ValidateParam checks entered text
 * and UpdateParam stores it. One index order runs through paramNames, every switch and
 * CopyContentTo, so a new parameter has to be added to each of them. Values go to and from XML
 * through the shared Serializer, and UpdateFromDbEntity reloads them from a stored entity.
 */
using System;
using Common;
using System.IO;
using System.Xml.Serialization;
using Config.Entities;
using Results;
using Results.Entities;
using static MELSAVIA.Resources.Strings;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound
{
	public class TestParams : TestParamsBase, IParamsProvider
	{
		public string ValveName;
		public double RefMass;
		public int StabTime;
		public bool SupressTrills;
		/// <summary>
		/// Display names for indices 0 to 3. ParamsCount is the array length, and ParamName throws
		/// IndexOutOfRangeException for any index outside it.
		/// </summary>
		string[] paramNames =
		{
			"Valve name",
			"Reference mass",
			"Stability time",
			SupressWMTrills
		};


		public TestParams() { }

		public TestParams( bool initialize)
		{
			if (initialize)
				InitializeAll();
		}


		public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
		{
			this.testParamsEntity = testParamsEntity;
			this.componentName = componentName;
			this.test = test;
		}


		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public override void InitializeAll()
		{
			ValveName = "M1";
			RefMass = 10.0;
			StabTime = 10;
			SupressTrills = false;


		}

		public override string ParamName(int i)
		{
			return paramNames[i];
		}

		public override int ParamsCount()
		{
			return paramNames.Length;
		}

		public override string ToString(int i)
		{
			switch (i)
			{
				case 0:
					return ValveName;
				case 1:
					return RefMass.ToString();
				case 2:
					return StabTime.ToString();
				case 3:
					return SupressTrills ? yes : no;
				default:
					return string.Empty;
			}
		}

		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			switch (i)
			{
				case 0:
					ValveName = strValue;
					return CfgUpdateFlags.NoChange;
				case 1:
					RefMass = Utils.ParseUDouble(strValue);
					return CfgUpdateFlags.NoChange;
				case 2:
					// int.Parse throws on text that is not an integer. ValidateParam checks the
					// same index and also rejects values below 1, such as "0" or "-5".
					StabTime = int.Parse(strValue);
					return CfgUpdateFlags.NoChange;
				case 3:
					// True only on an exact, case-sensitive match with the yes resource string.
					// Any other text, including no, gives false.
					SupressTrills = strValue.Equals(yes);
					return CfgUpdateFlags.NoChange;
				default:
					return CfgUpdateFlags.NoChange;
			}
		}

		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			switch (i)
			{

				case 0:
					return true;

				case 1:
					if (Utils.TryParseUDouble(strValue, out _))
						return true;
					break;

				case 2:
					if (int.TryParse(strValue, out int k) && k > 0)
						return true;
					break;

				case 3:
					if (strValue.Equals(yes) || strValue.Equals(no))
						return true;
					break;

				// Unknown indices return here, before ParamName is reached, because ParamName
				// would throw for them.
				default:
					message = "Invalid index";
					return false;
			}

			// For index 2 with "abc", the message reads "Stability time is invalid".
			message = ParamName(i) + " is invalid";
			return false;
		}

		void CopyContentTo(TestParams prms)
		{
			prms.ValveName = ValveName;
			prms.RefMass = RefMass;
			prms.StabTime = StabTime;
			prms.SupressTrills = SupressTrills;
		}


		public IParamsProvider Clone()
		{
			// Starts from an uninitialized instance. Only the four parameter fields are copied;
			// the entity, component name and test are not.
			var clone = new TestParams();
			CopyContentTo(clone);
			return clone;
		}


		public override void UpdateFromDbEntity(ComponentTest dbEntity)
		{
			if (dbEntity == null)
				return;
			try
			{
				// A parse failure, or a null Parameters string rejected by StringReader, jumps to
				// the empty catch before the entity fields are set, so this instance is left
				// unchanged. If the XML holds another type, as yields null and no values are
				// copied, but the entity fields are still assigned.
				var testParams = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
				testParamsEntity = dbEntity;
				componentName = dbEntity.CmpntName;
				test = dbEntity.Test;
				testParams?.CopyContentTo(this);
			}
			catch { }
		}

	}

}
