/*
 * Holds this data-entry component's two procedure parameters, the OCR workspace file and the OCR
 * stream, and exposes them by index for display, editing and validation. The values travel as XML
 * through the static serializer. UpdateFromDbEntity reads them from a procedure entity, and Clone
 * copies them into a fresh instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Uni {
	public class ProcParams : ProcedureParamsBase, IParamsProvider {
		/// <summary>
		/// The index order here is the one ToString, UpdateParam and ValidateParam use: 0 is the
		/// workspace and 1 is the stream.
		/// </summary>
		private string[] paramNames = new string[] {
            "OCR workspace file",
			"OCR stream"
		};
		public string OcrWorkspace;
		public string OcrStream;
		public ProcParams() { }
        public ProcParams(bool initialize) {
            if(initialize) InitializeAll();
        }
		public ProcParams(Config.Entities.ComponentProcedure procParamsEntity, string componentName, Config.Entities.Procedure procedure) {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ProcParams) })[0];
        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll() {
            OcrWorkspace = string.Empty;
            // The stream default is non-empty, so it passes ValidateParam, while an empty
            // workspace means no OCR is loaded.
            OcrStream = "default";
        }
		public override string ParamName(int i) { return paramNames[i]; }
        public override int ParamsCount() { return paramNames.Length; }
		public override string ToString(int i) {
			switch(i) {
                case 0: return OcrWorkspace;
				case 1: return OcrStream;
                default: return string.Empty;
			}
		}
		/// <summary>
		/// Every index, valid or not, returns CfgUpdateFlags.None.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str) {
			switch(i) {
                case 0: OcrWorkspace = str; return CfgUpdateFlags.None;
                case 1: OcrStream = str; return CfgUpdateFlags.None;
                default: return CfgUpdateFlags.None;
			}
		}
		/// <summary>
		/// Any workspace value is accepted, including empty. The stream must be non-empty, and any
		/// other index fails with "Invalid index".
		/// </summary>
		public bool ValidateParam(int i, string str, out string message) {
			message = string.Empty;
			switch(i) {
                case 0: return true;
				case 1: if(!string.IsNullOrEmpty(str)) return true;  break;
				default: message = "Invalid index"; return false;
			}
			message = ParamName(i) + " is invalid";
			return false;
		}
		private void CopyContentTo(ProcParams prms) {
            prms.OcrWorkspace = OcrWorkspace;
			prms.OcrStream = OcrStream;
		}
		// IParamsProvider
		public IParamsProvider Clone() { ProcParams config = new ProcParams(); CopyContentTo(config); return config; }

        /// <summary>
        /// Deserializes the entity's XML into a temporary object and copies only the two values
        /// into this one. Any exception is swallowed, which leaves the current values in place.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentProcedure dbEntity){
            if(dbEntity == null){ return;  }
            try{
                ProcParams c2 = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as ProcParams;
                this.procedureParamsEntity = dbEntity;                // fill again due to hiding
                this.componentName = dbEntity.CmpntName;           // fill again due to hiding
                this.procedure = dbEntity.Procedure;                // fill again due to hiding
                if(c2!=null){ c2.CopyContentTo(this); }
            }catch{}
        }
	}
}
