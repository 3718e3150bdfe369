/*
 * Holds one procedure value, pulses per litre, which starts at 1. It is read and written by index
 * through name, text, validate and update methods that handle only index 0. The value is loaded
 * from the XML parameters of a database procedure entity; a clone carries the value but not the
 * entity, component name or procedure.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence
{
    public class ProcedureParams : ProcedureParamsBase, IParamsProvider, Generic.IProcedureParams
    {
        /// <summary>
        /// Array position is the parameter index that every index-based method below relies on.
        /// </summary>
        private string[] paramNames = new string[] { Strings.PulsesPerLtr };

        public double PulsesPerLtr;

        public ProcedureParams() : base() { }

        /// <param name="initialize"></param>
        public ProcedureParams(bool initialize) { if (initialize) InitializeAll(); }

        /// <param name="procedureParamsEntity"></param>
        /// <param name="componentName"></param>
        /// <param name="procedure"></param>
        public ProcedureParams(ComponentProcedure procedureParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procedureParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ProcedureParams) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll()
        {
            PulsesPerLtr = 1;
        }

        /// <param name="i"></param>
        public override string ParamName(int i)
        {
            // Indices beyond the array throw instead of giving an empty name.
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        /// <param name="i"></param>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return PulsesPerLtr.ToString();
            }
            return string.Empty;
        }

        /// <param name="i"></param>
        /// <param name="strValue"></param>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // NONE is returned whatever happens, and indices other than 0 change nothing.
                    PulsesPerLtr = Utils.ParseUDouble(strValue);
                    return CfgUpdateFlags.NONE;
            }
            return CfgUpdateFlags.NONE;
        }

        /// <param name="i"></param>
        /// <param name="strValue"></param>
        /// <param name="message"></param>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            // Index 0 is valid only when the text parses; other indices report "Invalid index",
            // and bad text reports "<name> is invalid".
            message = string.Empty;
            switch (i)
            {
                case 0:
                    if (Utils.TryParseUDouble(strValue, out var _))
                        return true;
                    break;
                default: message = "Invalid index"; return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(ProcedureParams prms)
        {
            prms.PulsesPerLtr = PulsesPerLtr;
        }

        public IParamsProvider Clone()
        {
            // Only the value is copied; the new object has no entity, component name or procedure.
            ProcedureParams p = new ProcedureParams();
            CopyContentTo(p);
            return p;
        }

        /// <param name="dbEntity"></param>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
                return;
            try
            {
                // A thrown deserialization leaves the object untouched through the empty catch. A
                // non-matching result still takes the entity fields but keeps the current value.
                var rp = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcedureParams;
                procedureParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                procedure = dbEntity.Procedure;
                rp?.CopyContentTo(this);
            }
            catch
            {
            }
        }
    }
}
