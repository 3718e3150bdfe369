/*
 * Per-procedure settings for the pulse register reader: pulses per litre and an integer filter
 * value. The generic parameter editor reaches them through the IParamsProvider index methods.
 * Index 0 is PulsesPerLtr and index 1 is Filter, and every switch here follows that order.
 * UpdateFromDbEntity reloads both values from XML stored in a component-procedure entity. Clone
 * and CopyContentTo copy only the two values, not the entity links.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;


namespace MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB
{
    public class RRProcParams : ProcedureParamsBase, MELSAVIA.Rig.Generic.IProcedureParams, IParamsProvider
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RRProcParams) })[0];

        /// <summary>
        /// The order of the names sets the indices: 0 for PulsesPerLtr and 1 for Filter.
        /// ParamsCount returns 2.
        /// </summary>
        string[] paramNames = {
                                 Strings.PulsesPerLtr,
                                 Strings.Filter
                             };


        public RRProcParams() 
        { }


        /// <summary>
        /// Passing false leaves both values at zero.
        /// </summary>
        public RRProcParams(bool initialize) 
        {
            if (initialize)
            {
                InitializeAll();
            }
        }


        /// <summary>
        /// This records the entity, the component name and the procedure, but not the parameter
        /// values; UpdateFromDbEntity loads those.
        /// </summary>
        public RRProcParams(Config.Entities.ComponentProcedure procedureParamsEntity, string componentName, Config.Entities.Procedure procedure)
        {
            this.procedureParamsEntity = procedureParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        public double PulsesPerLtr;

        /// <summary>
        /// Filter is only stored, edited and copied here. ValidateParam accepts only values of zero
        /// or more.
        /// </summary>
        public int Filter;



        // IConfig

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }



        // IParamsProvider

        public override void InitializeAll()
        {
            // With the defaults, one pulse counts as one litre and Filter is 0.
            PulsesPerLtr = 1.0;
            Filter = 0;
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
            switch (i)
            {
                case  0: return PulsesPerLtr.ToString();
                case  1: return Filter.ToString();

                default: return String.Empty;
            }
        }

        /// <summary>
        /// UpdateParam returns None for every index. The Filter case uses int.Parse, which throws
        /// on non-numeric text, so ValidateParam should run first.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: PulsesPerLtr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.None;
                case 1: Filter = int.Parse(strValue); return CfgUpdateFlags.None;

                default: return CfgUpdateFlags.None;
            }
        }

        /// <summary>
        /// Index 0 must pass Utils.TryParseUDouble. Index 1 must be a whole number of zero or more,
        /// so "-1" fails and "0" passes. Any other index gives "Invalid index".
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                {
                    double val;
                    if (Utils.TryParseUDouble(strValue, out val))
                        return true;
                    break;
                }
                case 1:
                {
                    int val;
                    if (int.TryParse(strValue, out val) && val >= 0)
                        return true;
                    break;
                }
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        void CopyContentTo(RRProcParams prms)
        {
            prms.PulsesPerLtr = PulsesPerLtr;
            prms.Filter = Filter;
        }

        public Common.IParamsProvider Clone()
        {
            // The parameterless constructor is used here, so the entity, component name and
            // procedure remain unset on the copy.
            var prms = new RRProcParams();
            CopyContentTo(prms);
            return prms;
        }

        /// <summary>
        /// Deserialization comes first, so if it throws, the catch leaves every field unchanged.
        /// After a successful parse the entity links are always updated. The values are copied only
        /// if the result is an RRProcParams.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
                return;

            try
            {
                RRProcParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as RRProcParams;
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

    }
}
