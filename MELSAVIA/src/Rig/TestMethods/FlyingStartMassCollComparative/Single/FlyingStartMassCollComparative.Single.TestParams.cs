/*
 * Holds the Single variant's three test parameters, valve name, reference mass and stability time,
 * and exposes them by index for editing. ValidateParam checks entered text and UpdateParam stores
 * it. paramNames, the switches and CopyContentTo share indices 0 to 2. Values go to and from XML
 * through the shared Serializer, and UpdateFromDbEntity reloads them from a stored entity.
 */
using System;
using Common;
using System.IO;
using System.Xml.Serialization;
using Config.Entities;
using Results;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Single
{
	public class TestParams : TestParamsBase, IParamsProvider
	{

		public string ValveName;
		public double RefMass;
		public int StabTime;
		/// <summary>
		/// ParamsCount is this array's length, 3. ParamName throws IndexOutOfRangeException for any
		/// index outside 0 to 2.
		/// </summary>
		string[] paramNames =
		{
			"Valve name",
			"Reference mass",
			"Stability time"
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
					// int.Parse throws on text that is not an integer. ValidateParam also rejects
					// values below 1, such as "0".
					StabTime = int.Parse(strValue);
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



				// Unknown indices return here, before ParamName is reached, because ParamName
				// would throw for them.
				default:
					message = "Invalid index";
					return false;
			}

			message = ParamName(i) + " is invalid";
			return false;
		}

		void CopyContentTo(TestParams prms)
		{
			prms.ValveName = ValveName;
			prms.RefMass = RefMass;
			prms.StabTime = StabTime;

		}


		public IParamsProvider Clone()
		{
			// Only the three parameter fields reach the clone. The entity, component name and test
			// are left unset.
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
				// unchanged. If the XML holds another type, no values are copied, but the entity
				// fields are still assigned.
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
