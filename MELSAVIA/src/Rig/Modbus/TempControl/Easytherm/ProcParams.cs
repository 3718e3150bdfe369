/*
 * Holds five temperature parameters for an Easytherm procedure and shows them to the parameter
 * editor by index 0 to 4. Entered values pass through Units.ConvertFrom and displayed values
 * through Units.ConvertTo, both using Sequences.ProcessData.TempUnit. The value 0 means empty and
 * is shown as '---'. ValidateParam and UpdateParam accept the same empty markers. The parameters
 * are loaded from a stored procedure entity by XML deserialization.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using MELSAVIA.Rig.Sequences;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider
    {
        #region IParamsProvider implementation 

        public double Temp_A;
        public double Temp_B;
        public double Temp_C;
        public double Temp_D;
        public double Temp_E;
      


        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The defaults, 10 to 50, are assigned without unit conversion; an instance built without
        /// initialization keeps all five at 0 until this runs.
        /// </summary>
        public override void InitializeAll()
        {
            Temp_A = 10.0;
            Temp_B = 20.0;
            Temp_C = 30.0;
            Temp_D = 40.0;
            Temp_E = 50.0;
  

        }

        /// <summary>
        /// There is no bounds check; an index outside 0 to ParamsCount() - 1 throws from the array
        /// access.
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
        /// Zero prints as '---', the same marker that UpdateParam turns back into 0; other values
        /// are converted to the current TempUnit. An index past 4 returns an empty string.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return Temp_A != 0 ? Units.ConvertTo(Sequences.ProcessData.TempUnit, Temp_A).ToString() : "---";
                case 1:
                    return Temp_B != 0 ? Units.ConvertTo(Sequences.ProcessData.TempUnit, Temp_B).ToString() : "---";
                case 2:
                    return Temp_C != 0 ? Units.ConvertTo(Sequences.ProcessData.TempUnit, Temp_C).ToString() : "---";
                case 3:
                    return Temp_D != 0 ? Units.ConvertTo(Sequences.ProcessData.TempUnit, Temp_D).ToString() : "---";
                case 4:
                   return Temp_E != 0 ? Units.ConvertTo(Sequences.ProcessData.TempUnit, Temp_E).ToString() : "---";
            }
            return string.Empty;
        }

        /// <summary>
        /// The markers '-', '--' and '---' clear a value to 0; any other text is parsed and
        /// converted from the current TempUnit. An out-of-range index changes nothing, and the
        /// result is always CfgUpdateFlags.Nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            var emptyVal = (str == "-" || str == "--" || str == "---");
            switch (i)
            {
                case 0:
                    Temp_A = emptyVal ? 0 : Units.ConvertFrom(Sequences.ProcessData.TempUnit, Utils.ParseUDouble(str));
                    break;
                case 1:
                    Temp_B = emptyVal ? 0 : Units.ConvertFrom(Sequences.ProcessData.TempUnit, Utils.ParseUDouble(str));
                    break;
                case 2:
                    Temp_C = emptyVal ? 0 : Units.ConvertFrom(Sequences.ProcessData.TempUnit, Utils.ParseUDouble(str));
                    break;
                case 3:
                    Temp_D = emptyVal ? 0 : Units.ConvertFrom(Sequences.ProcessData.TempUnit, Utils.ParseUDouble(str));
                    break;
                case 4:
                    Temp_E = emptyVal ? 0 : Units.ConvertFrom(Sequences.ProcessData.TempUnit, Utils.ParseUDouble(str));
                    break;
        
            }
            return CfgUpdateFlags.Nothing;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                // Only Temp_A has a range: 0, or 5 to 95 in the displayed unit, checked before any
                // conversion. Example: '4' fails, while '0' and '5' pass.
                case 0:
                    {
                        double value;
                        if (str == "-" || str == "--" || str == "---" || (Utils.TryParseUDouble(str, out value) && (value == 0 || (value >= 5 && value <= 95))))
                        {
                            return true;
                        }
                        break;
                    }


                // The other four accept any value that Utils.TryParseUDouble accepts.
                case 1:
                case 2:
                case 3:
                case 4:
                    {
                        double value;
                        if (str == "-" || str == "--" || str == "---" || Utils.TryParseUDouble(str, out value))
                        {
                            return true;
                        }
                        break;
                    }

                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached when parsing fails, or when index 0 fails the range check.
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies only the five temperatures; the target keeps its own entity, component name and
        /// procedure.
        /// </summary>
        private void CopyContentTo(ProcParams prms)
        {
            prms.Temp_A = Temp_A;
            prms.Temp_B = Temp_B;
            prms.Temp_C = Temp_C;
            prms.Temp_D = Temp_D;
            prms.Temp_E = Temp_E;
        
        }

        /// <summary>
        /// The clone comes from the parameterless constructor, so no entity, component name or
        /// procedure is set on it.
        /// </summary>
        public IParamsProvider Clone()
        {
            var clone = new ProcParams();
            CopyContentTo(clone);
            return clone;
        }

        /// <summary>
        /// A null entity leaves everything unchanged. If deserialization throws, the exception is
        /// swallowed and nothing changes, because the bookkeeping fields are assigned after it. If
        /// it yields no ProcParams, only those bookkeeping fields change.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }

            try
            {
                var deserialized = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcParams;

                procedureParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                procedure = dbEntity.Procedure;

                if (deserialized != null)
                {
                    deserialized.CopyContentTo(this);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Built once per instance, so each label shows the TempUnit in force when the instance was
        /// created, while ToString converts with the unit current at call time.
        /// </summary>
        string[] paramNames = {MELSAVIA.Resources.Strings.Temperature + " A [" + global::Common.GetDescription.ToDescription(Sequences.ProcessData.TempUnit) + "]", 
                                MELSAVIA.Resources.Strings.Temperature  + " B [" +  global::Common.GetDescription.ToDescription(Sequences.ProcessData.TempUnit) + "]",
                                MELSAVIA.Resources.Strings.Temperature  + " C [" +  global::Common.GetDescription.ToDescription(Sequences.ProcessData.TempUnit) + "]",
                                MELSAVIA.Resources.Strings.Temperature  + " D [" +  global::Common.GetDescription.ToDescription(Sequences.ProcessData.TempUnit) + "]",
                                MELSAVIA.Resources.Strings.Temperature  + " E [" +  global::Common.GetDescription.ToDescription(Sequences.ProcessData.TempUnit) + "]",
                               
                              };



        #endregion

        #region XML serializable structures	

        /// <summary>
        /// Element 0 of FromTypes is the serializer for ProcParams, which GetSerializer and
        /// UpdateFromDbEntity share.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] 
                    { 
                        typeof(ProcParams)
                    })[0];

        public ProcParams()
        {
        }

        /// <summary>
        /// With false this matches the parameterless constructor: all five temperatures stay 0.
        /// </summary>
        public ProcParams(bool initialize)
        {
            if (initialize)
            {
                InitializeAll();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets only the bookkeeping fields; the temperatures stay 0 until UpdateFromDbEntity or
        /// InitializeAll fills them.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Config.Entities.Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        #endregion




    }
}
