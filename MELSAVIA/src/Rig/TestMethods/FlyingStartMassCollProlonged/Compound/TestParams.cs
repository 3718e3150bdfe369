/*
 * Holds the two settings of this test, the volume to tank in litres and the suppress-trills flag,
 * and exposes them as indexed string parameters for editing. Index 0 means the volume and 1 the
 * flag in ParamName, ToString, ValidateParam and UpdateParam alike. ValidateParam checks a string
 * before UpdateParam stores it. Stored values arrive by XML-deserializing an entity's Parameters
 * text into a temporary instance and copying its fields here.
 */
using Common;
using Config.Entities;
using System;
using System.IO;
using System.Xml.Serialization;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound
{
    public class TestParams : TestParamsBase, IParamsProvider, MELSAVIA.Rig.Generic.ITestParams
    {
        /// <summary>
        /// Built once and shared by every instance; GetSerializer returns this same object.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[1]
        {
      typeof (MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams)
        })[0];
        public float VolumeToTank;
        public bool SupressTrills;
        /// <summary>
        /// The array order fixes the index meaning, and its length of 2 is what ParamsCount
        /// reports.
        /// </summary>
        private string[] paramNames = new string[2]
        {
      string.Format("{0} [l]", Strings.Volume_to_tank),
      Strings.SupressWMTrills
        };

        public TestParams()
        {
        }

        /// <summary>
        /// With false the fields keep their defaults of 0 and false; with true, InitializeAll sets
        /// 10 and false.
        /// </summary>
        public TestParams(bool initialize)
        {
            if (!initialize)
                return;
            this.InitializeAll();
        }

        public TestParams(
          ComponentTest testParamsEntity,
          string componentName,
          Config.Entities.Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override XmlSerializer GetSerializer()
        {
            return MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams.Serializer;
        }

        public override void InitializeAll()
        {
            this.VolumeToTank = 10f;
            this.SupressTrills = false;
        }

        public override string ParamName(int i)
        {
            // The array is indexed directly, so an index outside 0..1 throws rather than returning
            // a blank name.
            return this.paramNames[i];
        }

        public override int ParamsCount()
        {
            return this.paramNames.Length;
        }

        public override string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return this.VolumeToTank.ToString();
                case 1:
                    // Uses the same localized yes and no strings that ValidateParam accepts and
                    // UpdateParam compares against.
                    return !this.SupressTrills ? Strings.no : Strings.yes;
                default:
                    return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // No validation happens here, an unknown index changes nothing, and the method
                    // returns None in every case.
                    this.VolumeToTank = Utils.ParseUFloat(strValue);
                    break;
                case 1:
                    // Only an exact match with the localized yes sets true; any other text sets
                    // false.
                    this.SupressTrills = strValue.Equals(Strings.yes);
                    break;
            }
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            float result;
            switch (i)
            {
                case 0:
                    // The value must parse and be at least 0.1, so "0.05" fails while "0.1"
                    // passes.
                    if (Utils.TryParseUFloat(strValue, out result) && (double)result >= 0.100000001490116)
                        return true;
                    break;
                case 1:
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no))
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached only for a known index whose value failed, so the message carries that
            // parameter's display name.
            message = this.ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(
          MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams prms)
        {
            prms.VolumeToTank = this.VolumeToTank;
            prms.SupressTrills = this.SupressTrills;
        }

        public IParamsProvider Clone()
        {
            // Only the two values are copied; the entity, component name and test are not set on
            // the clone here.
            MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams prms = new MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams();
            this.CopyContentTo(prms);
            return (IParamsProvider)prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;
            try
            {
                MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams testParams = MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams.Serializer.Deserialize((TextReader)new StringReader(dbEntity.Parameters)) as MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams;
                // These assignments follow a successful Deserialize. If it throws, the empty catch
                // leaves this instance wholly unchanged. If the cast yields null, the references
                // change but the values stay.
                this.testParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.test = dbEntity.Test;
                if (testParams == null)
                    return;
                testParams.CopyContentTo(this);
            }
            catch
            {
            }
        }
    }
}
