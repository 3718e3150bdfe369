/*
 * Per-procedure settings for the radio register reader; there is just one value, the meter's
 * pulses per litre. The generic parameter editor uses them through the IParamsProvider index
 * methods. UpdateFromDbEntity fills them from XML stored in a component-procedure entity. RRCfg
 * keeps a runtime instance and creates fresh ones through the boolean constructor.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MELSAVIA.Resources;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader
{
	public class ProcedureParams : ProcedureParamsBase, MELSAVIA.Rig.Generic.IProcedureParams, IParamsProvider
	{
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcedureParams) })[0];

		/// <summary>
		/// There is a single entry, so index 0 is the only valid parameter index.
		/// </summary>
		string[] paramNames = {
								Strings.PulsesPerLtr
								};


        public ProcedureParams()
		{ }


        /// <summary>
        /// Passing false leaves PulsesPerLtr at 0.0.
        /// </summary>
        public ProcedureParams(bool initialize) 
        {
            if (initialize)
            {
                InitializeAll();
            }
        }


        public ProcedureParams(Config.Entities.ComponentProcedure procedureParamsEntity, string componentName, Config.Entities.Procedure procedure)
        {
            this.procedureParamsEntity = procedureParamsEntity;
            this.componentName = componentName;
        }
		
		public double PulsesPerLtr;



		// IConfig

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}



		// IParamsProvider

		public override void InitializeAll()
		{
			// 1.0 is the default, so a new instance converts one pulse to one litre.
			PulsesPerLtr = 1.0;
        }

		public override String ParamName(int i)
		{
			return paramNames[i];
		}
		
		public override int ParamsCount()
		{
			return paramNames.Length;
		}
		
		public override String ToString(int i)
		{
            if (i == 0)
            {
                return PulsesPerLtr.ToString();
            }

			return String.Empty;
		}
		
		/// <summary>
		/// UpdateParam returns None even on success, unlike RadioCfg, which returns UiApply.
		/// </summary>
		public CfgUpdateFlags UpdateParam( int i, string strValue )
		{
            if (i == 0)
            {
                PulsesPerLtr = Utils.ParseUDouble( strValue );
                return CfgUpdateFlags.None;
            }

			return CfgUpdateFlags.None;
		}

		/// <summary>
		/// Any non-zero index is reported as "Invalid index". Index 0 passes only when
		/// Utils.TryParseUDouble accepts the text.
		/// </summary>
		public bool ValidateParam( int i, string strValue, out string message )
		{
            message = string.Empty;

            if (i == 0)
            {

                double val;
                if( Utils.TryParseUDouble(strValue, out val) )
                    return true;

            }
            else
            {
                message = "Invalid index";
                return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
		}

        void CopyContentTo( ProcedureParams prms )
		{
			prms.PulsesPerLtr = PulsesPerLtr;
		}

		/// <summary>
		/// Only PulsesPerLtr is copied; the entity, component name and procedure are not carried
		/// over.
		/// </summary>
		public Common.IParamsProvider Clone()
		{
			var prms = new ProcedureParams();
			CopyContentTo( prms );
			return prms;
		}

		/// <summary>
		/// Deserialization runs before any field is assigned. If it throws, the catch leaves this
		/// object unchanged. If it returns a different type, the entity links are updated but the
		/// values are kept.
		/// </summary>
		public override void UpdateFromDbEntity( Config.Entities.ComponentProcedure dbEntity )
		{
			if( dbEntity == null )
				return;

			try
			{
                ProcedureParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcedureParams;
                this.procedureParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.procedure = dbEntity.Procedure;
				if( prms != null )
					prms.CopyContentTo( this );
			}
			catch
			{
			}
		}

    }

}
