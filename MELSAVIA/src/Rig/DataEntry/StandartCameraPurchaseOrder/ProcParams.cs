/*
 * Holds the two procedure parameters of the data-entry component, the OCR workspace file and the
 * OCR stream, and exposes them by index 0 and 1 for naming, display, validation and update. The
 * values are kept as XML in a database entity and restored by UpdateFromDbEntity. EntryForm reads
 * them to find and load the OCR workspace.
 */
using System.Xml.Serialization;
using Common;
using Config.Entities;
using System.IO;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams
    {
        #region --- members ---

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcParams) })[0];

        public string OcrWorkspace;
        public string OcrStream;

        #endregion

        #region --- procedure params ---

        #region - XML serialization -

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        
        #endregion

        #region - initialization -

        /// <summary>
        /// An empty workspace means GetOcr loads no reader; the stream defaults to "default".
        /// </summary>
        public override void InitializeAll()
        {
            OcrWorkspace = string.Empty;
            OcrStream = "default";
        }

        #endregion
        
        #region - validate and update procparams -

        /// <summary>
        /// The order fixes the indices used by every index-based method below.
        /// </summary>
        private string[] paramNames = 
        {
            "OCR workspace file",
            "OCR stream",
        };

        /// <summary>
        /// Indexes the array directly, so an index other than 0 or 1 throws.
        /// </summary>
        public override string ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        /// <summary>
        /// Indices other than 0 and 1 give an empty string.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return OcrWorkspace;
                case 1: return OcrStream;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Index 0 or 1 replaces the value without validating it; other indices change nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    OcrWorkspace = str;
                    return CfgUpdateFlags.NoChanges;
                case 1:
                    OcrStream = str;
                    return CfgUpdateFlags.NoChanges;
                default:
                    return CfgUpdateFlags.NoChanges;
            }
        }

        /// <summary>
        /// Any workspace text passes, including empty. The stream must be non-empty, so
        /// ValidateParam(1, "") returns false with "OCR stream is invalid".
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0: return true;
                case 1: if (!string.IsNullOrEmpty(str)) return true; break;
                default: message = "Invalid index"; return false;
            }

            message = this.ParamName(i) + " is invalid";
            return false;
        }

        #endregion

        #region - copy to -

        private void CopyContentTo(ProcParams prms)
        {
            prms.OcrWorkspace = OcrWorkspace;
            prms.OcrStream = OcrStream;
        }

        #endregion

        #region - IParamsProvider implementation: Clone -

        /// <summary>
        /// The clone starts from the parameterless constructor and receives only the two values;
        /// the entity, component name and procedure are not copied.
        /// </summary>
        public IParamsProvider Clone()
        {
            ProcParams cloned = new ProcParams();
            CopyContentTo(cloned);
            return cloned;
        }
        #endregion

        #region - update the cfg based on a procparams -

        /// <summary>
        /// Deserializes the entity's Parameters XML; only after that succeeds are the entity,
        /// component name and procedure recorded and the values copied in. Any exception, such as
        /// malformed XML or null Parameters, is swallowed and leaves this object unchanged.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
                return;

            try
            {
                ProcParams prms = ProcParams.Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcParams;
                procedureParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                procedure = dbEntity.Procedure;

                if (prms != null)
                    prms.CopyContentTo(this);
            }
            catch
            {
            }
        }

        #endregion

        #endregion

        #region --- life cycle ---

        /// <summary>
        /// Leaves both values null; used by the serializer and by Clone.
        /// </summary>
        public ProcParams() { }

        public ProcParams(bool initialize)
        {
            if (initialize) this.InitializeAll();
        }

        /// <summary>
        /// Binds the entity links only; the values stay null until they are set or loaded.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        #endregion
    }
}
