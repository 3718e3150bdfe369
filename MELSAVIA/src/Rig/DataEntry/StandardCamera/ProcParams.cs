/*
 * Holds the per-procedure OCR settings of the camera data-entry component: the workspace file and
 * the stream name. They are exposed as an indexed list of two named parameters, with index 0 as
 * the workspace and index 1 as the stream in ParamName, ToString, UpdateParam and ValidateParam
 * alike. They are stored as XML in the procedure entity's Parameters text.
 */
using System.Xml.Serialization;
using Config.Entities;
using Common;
using MELSAVIA.Rig.Generic;
using System.IO;


namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams
    {
        private readonly string[] paramNames = { "OCR workspace file", "OCR stream" };

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcParams) })[0];

        public string OcrWorkspace;
        public string OcrStream;

        #region Constructors
        public ProcParams(): base()
        {           
        }

        public ProcParams(bool initialize) : this()
        {
            if (initialize)
                InitializeAll();
        }

        /// <summary>
        /// Binds to a stored entity without reading its XML; OcrWorkspace and OcrStream stay null
        /// until UpdateFromDbEntity or InitializeAll sets them.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
        #endregion

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            OcrWorkspace = string.Empty;
            // Defaults: an empty workspace, for which EntryForm loads no OCR engine, and the
            // stream "default".
            OcrStream = "default";
        }

        public override string ParamName(int i)
        {
            // An index outside 0..1 throws IndexOutOfRangeException here, while ToString and
            // ValidateParam handle it.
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
                case 0: return OcrWorkspace;
                case 1: return OcrStream;
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // Values are stored without checks; validation happens only in ValidateParam.
                case 0: OcrWorkspace = str; return CfgUpdateFlags.Nothing;
                case 1: OcrStream = str; return CfgUpdateFlags.Nothing;
                default: return CfgUpdateFlags.Nothing;
            }
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;

            switch (i)
            {
                // Any workspace text, even empty, is accepted; an empty stream fails with the
                // message "OCR stream is invalid".
                case 0: return true;
                case 1:  if (!string.IsNullOrEmpty(str)) return true; break;
                default: message = "Invalid index"; return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(ProcParams prms)
        {
            prms.OcrWorkspace = OcrWorkspace;
            prms.OcrStream = OcrStream;
        }

        #region IParamsProvider Members

        /// <summary>
        /// Only the two values are copied, not the entity, the component name or the procedure.
        /// </summary>
        public IParamsProvider Clone()
        {
            ProcParams newParams = new ProcParams();
            CopyContentTo(newParams);
            return newParams;
        }

        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            // A null entity changes nothing. If the XML cannot be read, the exception is swallowed
            // before any field is assigned, so the old values and entity stay.
            if (dbEntity == null)
                return;

            try
            {
                ProcParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcParams;
                this.procedureParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.procedure = dbEntity.Procedure;

                if (prms != null)
                    prms.CopyContentTo(this);
            }
            catch
            {
            }
        }

        #endregion
    }
}
