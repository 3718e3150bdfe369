/*
 * Holds the five tunable values of the Roi detection procedure and exposes them by index to a
 * generic parameter editor: ParamName and ToString give labels and text, ValidateParam checks
 * input, and UpdateParam stores it. Indices 0 to 4 map to PulsesPerLtr, DetectionImagesCount,
 * DetectionPeriod1, DetectionPeriod2 and RoiParams, in the same order in every switch and in
 * paramNames, so a new parameter has to be added to all of them. Values persist as XML through the
 * shared Serializer, and UpdateFromDbEntity reloads them from a stored procedure entity.
 */
using System;
using MELSAVIA.Resources;
using System.Xml.Serialization;
using Config.Entities;
using Common;
using MELSAVIA.Rig.Generic;
using System.IO;

namespace MELSAVIA.Rig.Network.Camera.Roi
{
    public class ProcedureParams : ProcedureParamsBase, IProcedureParams, IParamsProvider
    {
        /// <summary>
        /// Built once for the type and shared; GetSerializer returns it and UpdateFromDbEntity
        /// deserializes with it.
        /// </summary>
        static public XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ProcedureParams) })[0];

        #region (IParamsProvider impl)

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            PulsesPerLtr = 1;
            DetectionImagesCount = 10;
            DetectionPeriod1 = 1;
            DetectionPeriod2 = 19;
            // A space-separated numeric list kept as one string; it is stored and edited as text
            // and never parsed here.
            RoiParams = "160 160 79 79 20 79 0 0 360 360 1 50 0 0 50 0";
        }

        /// <summary>
        /// The order of this array defines the parameter indices used by ToString, UpdateParam and
        /// ValidateParam, and ParamsCount is its length.
        /// </summary>
        private string[] paramNames =
            {
                Strings.PulsesPerLtr,
                "Images count",
                "Period1",
                "Period2",
                "Parameters"
            };

        public override string ParamName(int i)
        {
            // An index outside 0..4 throws IndexOutOfRangeException, while ToString and
            // UpdateParam fall back to an empty string or CfgUpdateFlags.None.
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
                case 0: return PulsesPerLtr.ToString();
                case 1: return DetectionImagesCount.ToString();
                case 2: return DetectionPeriod1.ToString();
                case 3: return DetectionPeriod2.ToString();
                case 4: return RoiParams;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// int.Parse throws FormatException on non-numeric text, so input should pass ValidateParam
        /// first. Every branch returns CfgUpdateFlags.None.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: PulsesPerLtr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.None;
                case 1: DetectionImagesCount = int.Parse(strValue); return CfgUpdateFlags.None;
                case 2: DetectionPeriod1 = int.Parse(strValue); return CfgUpdateFlags.None;
                case 3: DetectionPeriod2 = int.Parse(strValue); return CfgUpdateFlags.None;
                case 4: RoiParams = strValue; return CfgUpdateFlags.None;
                default: return CfgUpdateFlags.None;
            }
        }

        /// <summary>
        /// Indices 1 to 3 share one range check of 1 to 50 inclusive, so "50" passes while "0" or
        /// "51" fail with "&lt;name&gt; is invalid". PulsesPerLtr only has to parse through
        /// Utils.TryParseUDouble, and RoiParams text is accepted as is.
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    double x;
                    if (Utils.TryParseUDouble(strValue, out x))
                        return true;
                    break;

                case 1:
                case 2:
                case 3:
                    int n;
                    if (int.TryParse(strValue, out n) && n >= 1 && n <= 50)
                        return true;
                    break;

                case 4:
                    return true;

                // Returns before the shared message at the end, which would call ParamName with
                // the bad index and throw.
                default:
                    message = "Invalid index";
                    return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
        }

        #endregion

        #region Copnstructors

        public ProcedureParams() { }

        public ProcedureParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        /// <summary>
        /// Only records the entity, component name and procedure; the parameter fields keep their
        /// defaults (zero, null) until UpdateFromDbEntity or InitializeAll runs.
        /// </summary>
        public ProcedureParams(ComponentProcedure procedureParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procedureParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
        #endregion

        #region Implementation of IProcedure<ParamsForAllProcedures>
        
        public double PulsesPerLtr;
        public int DetectionImagesCount;
        public int DetectionPeriod1;
        public int DetectionPeriod2;
        public string RoiParams;

        private void CopyContentTo(ProcedureParams prms)
        {
            prms.PulsesPerLtr = PulsesPerLtr;
            prms.DetectionImagesCount = DetectionImagesCount;
            prms.DetectionPeriod1 = DetectionPeriod1;
            prms.DetectionPeriod2 = DetectionPeriod2;
            prms.RoiParams = RoiParams;
        }

        /// <summary>
        /// CopyContentTo copies only the five values; the clone does not get the entity, component
        /// name or procedure references.
        /// </summary>
        public IParamsProvider Clone()
        {
            ProcedureParams clone = new ProcedureParams();
            CopyContentTo(clone);
            return clone;
        }

        /// <summary>
        /// Deserializes dbEntity.Parameters as XML, and if that yields a ProcedureParams its values
        /// overwrite this instance. Any exception, such as from malformed XML or null text, is
        /// swallowed. In that case the fields stay unchanged, and the entity references do too,
        /// because they are assigned only after deserialization returns.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
                return;

            try
            {
                ProcedureParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcedureParams;
                procedureParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                procedure = dbEntity.Procedure;

                if (prms != null)
                    prms.CopyContentTo(this);
            }
            catch
            {
                return;
            }
        }

        #endregion
    }
}
