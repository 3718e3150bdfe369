/*
 * Holds the per-procedure iPerl parameters and exposes them to a generic parameter editor by
 * index: meter type, calibration targets, factor limits, counting mode and water meter type ID.
 * The same index 0..6 runs through paramNames, ParamName, ParamValues, ToString, ValidateParam and
 * UpdateParam, so these seven entries must keep one order. ValidateParam is meant to run before
 * UpdateParam, since UpdateParam parses without range checks. Values go to the database as XML
 * through the shared Serializer and come back in UpdateFromDbEntity, which deserializes into a
 * temporary object and copies its fields over this one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams
    {
        public MeterType MeterType;
        public float CalibTarget;
        public float CalibTargetQ2;
        public int FactorLimitLo;
        public int FactorLimitHi;
        public Counting Counting;
        public int WMType_ID;

        /// <summary>
        /// The order here sets the index for every per-parameter method: 0 meter type, 1 and 2
        /// targets, 3 and 4 factor limits, 5 counting, 6 type ID.
        /// </summary>
        private string[] paramNames = new[] { "iPerl type", "Calib. target [%]", "Calib. target at Q2 [%]", "Calib. factor Lo", "Calib. factor Hi", "Counting", "WM type ID" };

        /// <summary>
        /// Leaves all fields at their type defaults; Clone uses it and then copies every parameter
        /// field in.
        /// </summary>
        public ProcParams() :
            base()
        {

        }

        public ProcParams(bool initialize) :
            base()
        {
            if (initialize)
                InitializeAll();
        }
        /// <summary>
        /// Stores only the entity and its context and reads no values from it, so the fields keep
        /// their defaults until UpdateFromDbEntity runs.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }



        public override void InitializeAll()
        {
            MeterType = MeterType.AutoDetect;
            CalibTarget = 0;
            CalibTargetQ2 = 0;
            FactorLimitLo = 1000;
            FactorLimitHi = 8000;
            Counting = Counting.Both;
            // The factor limits 1000 and 8000 are also the bounds ValidateParam accepts for
            // indices 3 and 4.
            WMType_ID = 2; //set as iPerl
        }

        public override string ParamName(int i)
        {
            // An index outside 0..6 throws IndexOutOfRangeException from the array.
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override System.Collections.Generic.ICollection<string> ParamValues(int i)
        {
            // Indices 0 and 5 are choice lists, built by stepping the enum from DN15 or Both up
            // to, but not including, the Count member, so they follow the enum's numeric order.
            // Null marks every other index as free text.
            if (i == 0)
            {
                List<string> values = new List<string>();
                for (MeterType meterType = MeterType.DN15; meterType < MeterType.Count; meterType++)
                    values.Add(meterType.ToString());
                return values;
            }
            if (i == 5)
            {
                List<string> values = new List<string>();
                for (Counting counting = Counting.Both; counting < Counting.Count; counting++)
                    values.Add(counting.ToString());
                return values;

            }

            return null;
        }

        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return MeterType.ToString();
                case 1: return CalibTarget.ToString();
                case 2: return CalibTargetQ2.ToString();
                case 3: return FactorLimitLo.ToString();
                case 4: return FactorLimitHi.ToString();
                case 5: return Counting.ToString();
                case 6: return WMType_ID.ToString();
                default:
                    return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            // Every path returns None. A meter type or counting name that matches no enum value
            // falls through and leaves the field unchanged; the numeric cases throw on text that
            // does not parse.
            switch (i)
            {
                case 0:
                    for (MeterType meterType = MeterType.DN15; meterType < MeterType.Count; meterType++)
                    {
                        if (meterType.ToString().Equals(strValue))
                        {
                            MeterType = meterType;
                            return CfgUpdateFlags.None;
                        }
                    }
                    break;
                case 1: CalibTarget = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 2: CalibTargetQ2 = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 3: FactorLimitLo = int.Parse(strValue); return CfgUpdateFlags.None;
                case 4: FactorLimitHi = int.Parse(strValue); return CfgUpdateFlags.None;
                case 5:
                    for (Counting counting = Counting.Both; counting < Counting.Count; counting++)
                    {
                        if (counting.ToString().Equals(strValue))
                        {
                            Counting = counting;
                            return CfgUpdateFlags.None;
                        }
                    }
                    break;
                case 6: WMType_ID = int.Parse(strValue); return CfgUpdateFlags.None;
            }
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            int iValue;
            float fValue;
            switch (i)
            {
                case 0:
                    for (MeterType meterType = MeterType.DN15; meterType < MeterType.Count; meterType++)
                    {
                        if (meterType.ToString().Equals(strValue))
                            return true;
                    }
                    break;
                case 1:
                case 2:
                    // Targets accept -10 to 10 inclusive; for example, "10" passes and "10.5"
                    // fails.
                    if (Utils.TryParseSFloat(strValue, out fValue) && fValue >= -10 && fValue <= 10)
                        return true;
                    break;
                case 3:
                case 4:
                    if (int.TryParse(strValue, out iValue) && iValue >= 1000 && iValue <= 8000)
                        return true;
                    break;
                case 5:
                    for (Counting counting = Counting.Both; counting < Counting.Count; counting++)
                    {
                        if (counting.ToString().Equals(strValue))
                            return true;
                    }
                    break;
                case 6:
                    // Any integer is accepted for the type ID.
                    if (int.TryParse(strValue, out iValue))
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached when a case's check fails; for example, index 3 with "900" gives "Calib.
            // factor Lo is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(ProcParams prms)
        {
            prms.MeterType = MeterType;
            prms.CalibTarget = CalibTarget;
            prms.CalibTargetQ2 = CalibTargetQ2;
            prms.FactorLimitLo = FactorLimitLo;
            prms.FactorLimitHi = FactorLimitHi;
            prms.Counting = Counting;
            prms.WMType_ID = WMType_ID;
        }

        public IParamsProvider Clone()
        {
            // Only the seven parameter fields are copied, not the entity, component name or
            // procedure set on the base.
            ProcParams prms = new ProcParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null) return;
            try
            {
                // If deserialization throws, including when StringReader rejects a null Parameters
                // string, nothing below runs and this object stays unchanged.
                var params1 = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcParams;
                this.procedureParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.procedure = dbEntity.Procedure;
                // A result that is not a ProcParams still updates the entity references but keeps
                // the current parameter values.
                if (params1 != null) params1.CopyContentTo(this);
            }
            catch
            {
                // could not load, do nothing
            }
        }

        /// <summary>
        /// Created once for the type and shared by all instances; UpdateFromDbEntity reads the
        /// stored XML with it.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcParams) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
    }

}
