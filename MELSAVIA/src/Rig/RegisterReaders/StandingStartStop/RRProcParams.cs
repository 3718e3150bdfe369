/*
 * Per-procedure parameters of a StandingStartStop register reader, with a single indexed
 * parameter: pulses per litre at index 0. Values go to XML and are loaded back from a
 * ComponentProcedure database entity. Clone and UpdateFromDbEntity both move values through
 * CopyContentTo.
 */
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.StandingStartStop {
	public class RRProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams {
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RRProcParams) })[0];
		public override XmlSerializer GetSerializer() {
			return Serializer;
		}


		public double PulsesPerLtr;
		private string[] paramNames = new[] {
		MELSAVIA.Resources.Strings.PulsesPerLtr,
	};


		/// <summary>
		/// This constructor leaves PulsesPerLtr at 0; the bool overload with true sets it to 1
		/// through InitializeAll.
		/// </summary>
		public RRProcParams() : base() { }
		public RRProcParams(bool initialize) : this() {
			if (initialize)
				InitializeAll();
		}
		/// <summary>
		/// Stores the entity and component name but reads no values from the entity. PulsesPerLtr
		/// stays 0 until UpdateFromDbEntity or InitializeAll runs.
		/// </summary>
		public RRProcParams(ComponentProcedure procedureParamsEntity, string componentName, Procedure procedure)
				: this() {
			this.procedureParamsEntity = procedureParamsEntity;
			this.componentName = componentName;
		}


		public override void InitializeAll() {
			PulsesPerLtr = 1;
		}
		public override string ParamName(int i) {
			return paramNames[i];
		}
		public override int ParamsCount() {
			return paramNames.Length;
		}
		public override string ToString(int i) {

			switch (i) {
				case 0:
					return PulsesPerLtr.ToString();
			}

			return string.Empty;
		}
		/// <summary>
		/// Returns None for every index, including after a change. Run ValidateParam first so that
		/// the text is known to parse.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string strValue) {
			switch (i) {
				case 0:
					PulsesPerLtr = Utils.ParseUDouble(strValue);
					return CfgUpdateFlags.None;
			}

			return CfgUpdateFlags.None;
		}
		/// <summary>
		/// Index 0 is valid when Utils.TryParseUDouble accepts the text. Any other index reports
		/// "Invalid index".
		/// </summary>
		public bool ValidateParam(int i, string strValue, out string message) {
			message = string.Empty;

			if (i == 0) {
				if (Utils.TryParseUDouble(strValue, out double v))
					return true;
			}
			else {
				message = "Invalid index";
				return false;
			}

			message = ParamName(i) + " is invalid";
			return false;
		}



		private void CopyContentTo(RRProcParams prms) {
			prms.PulsesPerLtr = this.PulsesPerLtr;
		}


		public IParamsProvider Clone() {
			var r = new RRProcParams();
			CopyContentTo(r);
			return r;
		}



		/// <summary>
		/// A null entity changes nothing. Otherwise the stored XML is read into a temporary
		/// instance and only PulsesPerLtr is copied. The entity, component name and procedure are
		/// recorded even when the XML is not an RRProcParams. If deserializing throws, for example
		/// on malformed XML, the exception is swallowed before anything is recorded and all values
		/// stay as they were.
		/// </summary>
		public override void UpdateFromDbEntity(ComponentProcedure dbEntity) {
			if (dbEntity == null)
				return;

			try {
				var prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as RRProcParams;
				procedureParamsEntity = dbEntity;
				componentName = dbEntity.CmpntName;
				procedure = dbEntity.Procedure;
				if (prms != null)
					prms.CopyContentTo(this);
			}
			catch { }
		}

	}
}
