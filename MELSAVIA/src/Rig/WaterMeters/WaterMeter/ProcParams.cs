/*
 * Holds a water meter's test parameters and shows them as an indexed table of 26 rows. ParamName
 * gives a row's label and ToString(i) its display text. ParamValues lists the choices for enum
 * rows, ValidateParam checks candidate text and UpdateParam writes it into a field. The row index
 * is the key shared by all of these methods. The order of paramNames, every switch and the field
 * each case touches must stay aligned. Values persist as XML through the static Serializer:
 * UpdateFromDbEntity deserializes stored text into a temporary instance and copies it in with
 * CopyContentTo, which Clone also uses.
 */
namespace MELSAVIA.Rig.WaterMeters.WaterMeter
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Common;

    using Config.Entities;

    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Resources;
    using Utils = MELSAVIA.Utils;

    /// <summary>
    /// Parameters for watermeter procedures.
    /// </summary>
    public class ProcParams : ProcedureParamsBase, IParamsProvider
    {
        /// <summary>
        /// FromTypes returns one serializer per type given, so [0] is the one for ProcParams. It is
        /// static, so it is built once and shared by GetSerializer and UpdateFromDbEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcParams) })[0];

        public string ProductName;

        public string Producer;

        /// <summary>
        /// Row 2. UpdateParam parses it with Utils.ParseUFloat.
        /// </summary>
        public float DN;

        public float L;

        public Mounting Mounting;

        /// <summary>
        /// Row 5. It changes only the labels ParamName shows for rows 6–9, never the stored flow
        /// values.
        /// </summary>
        public FlowNames Qnames;

        /// <summary>
        /// Row 6. It is labelled "Q4", "Qmax" or "N/A" depending on Qnames, but the value is the
        /// same in each case.
        /// </summary>
        public double Qmax;

        public double Qn;

        public double Qt;

        public double Qmin;

        /// <summary>
        /// Row 10. UpdateParam has no case for rows 10 and 11, so only InitializeAll, CopyContentTo
        /// and deserialization assign these two limits.
        /// </summary>
        public double ErrLimHiQ;

        public double ErrLimLoQ;

        public string MetrologicalClass;

        public TemperatureClass TemperatureClass;

        public PressureLossClass PressureLossClass;

        public MaxAdmissiblePressure MaxAdmissiblePressure;

        public FlowProfileSensitivityClass FlowProfileSensitivityClass;

        public string ApprovalInfo;

        public string Certificate;

        /// <summary>
        /// Row 19. This is the one row UpdateParam parses with ParseUDouble rather than
        /// ParseUFloat.
        /// </summary>
        public double PulsesPerLtr;

        public string Text1;

        public string Text2;

        public string Text3;

        public string Text4;

        public string Text5;

        /// <summary>
        /// Row 25, labelled with Strings.Water.
        /// </summary>
        public Medium WaterTemp;

        /// <summary>
        /// Row labels by index; the array length is what ParamsCount reports. The field initializer
        /// reads the localized Strings values when each instance is constructed. Entries 6–9 are
        /// returned only when Qnames matches none of the three cases in ParamName.
        /// </summary>
        private string[] paramNames = {
                                           Strings.Product_name, Strings.Producer, "DN",
                                           Strings.L, Strings.Mounting, "Q desig.", "Q4", "Q3", "Q2", "Q1",
                                           "Err.lim. Hi Q", "Err.lim. Lo Q", Strings.Metrological_class,
                                           Strings.Temperature_class, Strings.Pressure_loss_class,
                                           Strings.Maximum_admissible_pressure,
                                           Strings.Flow_profile_sensitivity_class,
                                           Strings.Approval_info, Strings.Certificate,
                                           Strings.PulsesPerLtr, "Text1", "Text2", 
                                           "Text3", "Text4", "Text5", Strings.Water,
                                      };

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcParams"/> class.
        /// </summary>
        public ProcParams()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcParams"/> class.
        /// </summary>
        /// <param name="initialize">if true override constructor with initialization</param>
        public ProcParams(bool initialize)
        {
            // With false, every field keeps its CLR default (null strings, zero numbers, enum
            // value 0), the same as the parameterless constructor.
            if (initialize)
            {
                // Override by default value
                this.InitializeAll();
            }
        }

        /// <summary>
        /// Binds this instance to a stored procedure record but does not read its XML. Field values
        /// stay at their CLR defaults until UpdateFromDbEntity copies deserialized values in.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Default values, with the four flows ordered Qmax &gt; Qn &gt; Qt &gt; Qmin (3.125 &gt;
        /// 2.5 &gt; 0.005 &gt; 0.003125).
        /// </summary>
        public override void InitializeAll()
        {
            this.ProductName = string.Empty;
            this.Producer = string.Empty;
            this.DN = 0f;
            this.L = 0f;
            this.Mounting = Mounting.Midle;
            this.Qnames = FlowNames.Italic;
            this.Qmax = 3.125;
            this.Qn = 2.5;
            this.Qt = 0.005;
            this.Qmin = 0.003125;
            this.ErrLimHiQ = 2;
            this.ErrLimLoQ = 5;
            this.MetrologicalClass = "A";
            this.TemperatureClass = TemperatureClass.T30;
            this.PressureLossClass = PressureLossClass.Q30;
            this.MaxAdmissiblePressure = MaxAdmissiblePressure.P10;
            this.FlowProfileSensitivityClass = FlowProfileSensitivityClass.U0D0;
            this.ApprovalInfo = string.Empty;
            this.Certificate = string.Empty;
            this.PulsesPerLtr = 1.0;
            this.Text1 = string.Empty;
            this.Text2 = string.Empty;
            this.Text3 = string.Empty;
            this.Text4 = string.Empty;
            this.Text5 = string.Empty;
            // forWaterType4 is also what ToString shows for row 25 whenever WaterTemp is not
            // forWaterType5.
            this.WaterTemp = Medium.forWaterType4;
        }

        /// <summary>
        /// Rows 6–9 get a unit-suffixed label chosen by Qnames; every other row comes from
        /// paramNames. For example, with Qnames English, i = 7 gives "Qn [m3/h]", while i = 3 gives
        /// paramNames[3].
        /// </summary>
        public override string ParamName(int i)
        {
            // Inside each case, an index outside 6–9 reaches break and falls through to the array
            // lookup below.
            switch (this.Qnames)
            {
                case FlowNames.Italic:
                    if (i == 6)
                    {
                        return "Q4 [m3/h]";
                    }
                    if (i == 7)
                    {
                        return "Q3 [m3/h]";
                    }
                    if (i == 8)
                    {
                        return "Q2 [m3/h]";
                    }
                    if (i == 9)
                    {
                        return "Q1 [m3/h]";
                    }

                    break;
                case FlowNames.English:
                    if (i == 6)
                    {
                        return "Qmax [m3/h]";
                    }
                    if (i == 7)
                    {
                        return "Qn [m3/h]";
                    }
                    if (i == 8)
                    {
                        return "Qt [m3/h]";
                    }
                    if (i == 9)
                    {
                        return "Qmin [m3/h]";
                    }

                    break;
                // Under this naming, rows 6 and 9 are labelled "N/A", yet Qmax and Qmin are still
                // stored and shown by ToString.
                case FlowNames.AccofROMApproach:
                    if (i == 6)
                    {
                        return "N/A";
                    }
                    if (i == 7)
                    {
                        return "Qp [m3/h]";
                    }
                    if (i == 8)
                    {
                        return "Qi [m3/h]";
                    }
                    if (i == 9)
                    {
                        return "N/A";
                    }

                    break;
            }
            // An index below 0 or above 25 throws IndexOutOfRangeException here.
            return this.paramNames[i];
        }

        public override int ParamsCount()
        {
            return this.paramNames.Length;
        }

        /// <summary>
        /// Returns the allowed display strings for enum-backed rows (4, 5, 13–16 and 25) and null
        /// for free-text or numeric rows. Each loop counts from enum value 0 up to a hard-coded
        /// bound, so the bound must equal the number of members, and members must be numbered 0, 1,
        /// 2 and so on.
        /// </summary>
        public ICollection<string> ParamValues(int ix)
        {
            List<string> cellValues = new List<string>();
           
            switch (ix)
            {
                case 4:
                    // Six Mounting values, listed by their description text. UpdateParam and
                    // ValidateParam use the same text to match user input.
                    for (Mounting m = 0; (int)m < 6; m++)
                    {
                        cellValues.Add(GetDescription.ToDescription(m));
                    }

                    return cellValues;
                case 5:
                    // Row 5 lists the enum names from ToString(). ValidateParam compares against
                    // these same names.
                    for (FlowNames fn = 0; (int)fn < 3; fn++)
                    {
                        cellValues.Add(fn.ToString());
                    }

                    return cellValues;
                case 13:
                    for (TemperatureClass Tc = 0; (int)Tc < 17; Tc++)
                    {
                        cellValues.Add(GetDescription.ToDescription(Tc));
                    }

                    return cellValues;
                case 14:
                    for (PressureLossClass plc = 0; (int)plc < 6; plc++)
                    {
                        cellValues.Add(GetDescription.ToDescription(plc));
                    }

                    return cellValues;
                case 15:
                    for (MaxAdmissiblePressure Map = 0; (int)Map < 6; Map++)
                    {
                        cellValues.Add(GetDescription.ToDescription(Map));
                    }

                    return cellValues;
                case 16:
                    for (FlowProfileSensitivityClass fpsc = 0; (int)fpsc < 3; fpsc++)
                    {
                        cellValues.Add(GetDescription.ToDescription(fpsc));
                    }

                    return cellValues;
                case 25:
                    // Three Medium values are listed, although ValidateParam accepts only the
                    // forWaterType4 and forWaterType5 descriptions.
                    for (Medium mdm = 0; (int)mdm < 3; mdm++)
                    {
                        cellValues.Add(GetDescription.ToDescription(mdm));
                    }

                    return cellValues;              
                default:
                    return null;
            }
        }

        /// <summary>
        /// Display text for row i. Numbers use the default ToString, so they follow the current
        /// culture. Indices without a case return an empty string rather than throwing.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return this.ProductName;
                case 1:
                    return this.Producer;
                case 2:
                    return this.DN.ToString();
                case 3:
                    return this.L.ToString();
                case 4:
                    return this.Mounting.ToDescription();
                case 5:
                    return this.Qnames.ToString();
                case 6:
                    return this.Qmax.ToString();
                case 7:
                    return this.Qn.ToString();
                case 8:
                    return this.Qt.ToString();
                case 9:
                    return this.Qmin.ToString();
                case 10:
                    return this.ErrLimHiQ.ToString();
                case 11:
                    return this.ErrLimLoQ.ToString();
                case 12:
                    return this.MetrologicalClass;
                case 13:
                    return GetDescription.ToDescription(this.TemperatureClass);
                case 14:
                    return GetDescription.ToDescription(this.PressureLossClass);
                case 15:
                    return GetDescription.ToDescription(this.MaxAdmissiblePressure);
                case 16:
                    return GetDescription.ToDescription(this.FlowProfileSensitivityClass);
                case 17:
                    return this.ApprovalInfo;
                case 18:
                    return this.Certificate;
                case 19:
                    return this.PulsesPerLtr.ToString();
                case 20:
                    return this.Text1;
                case 21:
                    return this.Text2;
                case 22:
                    return this.Text3;
                case 23:
                    return this.Text4;
                case 24:
                    return this.Text5;
                case 25:
                    // Every WaterTemp value other than forWaterType5, including a third Medium
                    // member, is shown as forWaterType4.
                    if(this.WaterTemp != Medium.forWaterType5)
                    {
                        return GetDescription.ToDescription(Medium.forWaterType4);
                    }
                    else
                    {
                        return GetDescription.ToDescription(Medium.forWaterType5);
                    }
                   
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Writes the text for row i into its field and returns NoAction on every path. Unmatched
        /// enum text, rows 10 and 11, and out-of-range indices all change nothing and report
        /// nothing; rejecting bad text is ValidateParam's job.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    this.ProductName = strValue;
                    return CfgUpdateFlags.NoAction;
                case 1:
                    this.Producer = strValue;
                    return CfgUpdateFlags.NoAction;
                case 2:
                    // DN, L and the four flow rows are parsed with ParseUFloat, although
                    // ValidateParam checks them with TryParseUDouble.
                    this.DN = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 3:
                    this.L = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 4:
                    // The first Mounting whose description equals strValue wins. If none matches,
                    // control reaches break and Mounting is left as it was.
                    for (Mounting m = 0; (int)m < 6; m++)
                    {
                        if (m.ToDescription().Equals(strValue))
                        {
                            this.Mounting = m;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 5:
                    // Row 5 is matched here against each FlowNames ToDescription() text. A string
                    // that matches none leaves Qnames unchanged.
                    for (FlowNames fn = 0; (int)fn < 3; fn++)
                    {
                        if (fn.ToDescription().Equals(strValue))
                        {
                            this.Qnames = fn;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 6:
                    this.Qmax = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 7:
                    this.Qn = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 8:
                    this.Qt = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 9:
                    this.Qmin = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.NoAction;
                case 12:
                    this.MetrologicalClass = strValue;
                    return CfgUpdateFlags.NoAction;
                case 13:
                    for (TemperatureClass Tc = 0; (int)Tc < 17; Tc++)
                    {
                        if (GetDescription.ToDescription(Tc).Equals(strValue))
                        {
                            this.TemperatureClass = Tc;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 14:
                    for (PressureLossClass plc = 0; (int)plc < 6; plc++)
                    {
                        if (GetDescription.ToDescription(plc).Equals(strValue))
                        {
                            this.PressureLossClass = plc;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 15:
                    for (MaxAdmissiblePressure Map = 0; (int)Map < 6; Map++)
                    {
                        if (GetDescription.ToDescription(Map).Equals(strValue))
                        {
                            this.MaxAdmissiblePressure = Map;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 16:
                    for (FlowProfileSensitivityClass fpsc = 0; (int)fpsc < 3; fpsc++)
                    {
                        if (GetDescription.ToDescription(fpsc).Equals(strValue))
                        {
                            this.FlowProfileSensitivityClass = fpsc;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
                case 17:
                    this.ApprovalInfo = strValue;
                    return CfgUpdateFlags.NoAction;
                case 18:
                    this.Certificate = strValue;
                    return CfgUpdateFlags.NoAction;
                case 19:
                    this.PulsesPerLtr = Utils.ParseUDouble(strValue);
                    return CfgUpdateFlags.NoAction;
                case 20:
                    this.Text1 = strValue;
                    return CfgUpdateFlags.NoAction;
                case 21:
                    this.Text2 = strValue;
                    return CfgUpdateFlags.NoAction;
                case 22:
                    this.Text3 = strValue;
                    return CfgUpdateFlags.NoAction;
                case 23:
                    this.Text4 = strValue;
                    return CfgUpdateFlags.NoAction;
                case 24:
                    this.Text5 = strValue;
                    return CfgUpdateFlags.NoAction;
                case 25:
                    // All three Medium descriptions are accepted here and stored in WaterTemp.
                    for (Medium mdm = 0; (int)mdm < 3; mdm++)
                    {
                        if (GetDescription.ToDescription(mdm).Equals(strValue))
                        {
                            this.WaterTemp = mdm;
                            return CfgUpdateFlags.NoAction;
                        }
                    }

                    break;
            }

            // Reached after an enum loop finds no match, or for an index without a case.
            return CfgUpdateFlags.NoAction;
        }

        /// <summary>
        /// Returns true when strValue is acceptable for row i, and leaves message empty in that
        /// case. Free-text rows accept any text, including an empty string. Rows 10 and 11 and
        /// out-of-range indices go to the default case, which returns "Invalid index". Every other
        /// rejection builds "&lt;label&gt; is invalid" from ParamName, so the label follows the
        /// current Qnames.
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                case 1:
                case 12:
                case 17:
                case 18:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                    return true;
                case 5:
                    // If strValue is null, strValue.Equals throws NullReferenceException here and
                    // in row 25.
                    if (strValue.Equals(FlowNames.Italic.ToString()) || strValue.Equals(FlowNames.English.ToString())
                        || strValue.Equals(FlowNames.AccofROMApproach.ToString()))
                    {
                        return true;
                    }

                    break;
                case 2:
                case 3:
                case 6:
                case 7:
                case 8:
                case 9:
                case 19:
                    // All numeric rows share one check; a successful parse is discarded, because
                    // only the result matters.
                    double ud;
                    if (Utils.TryParseUDouble(strValue, out ud))
                    {
                        return true;
                    }

                    break;
                case 4:
                    for (Mounting m = 0; (int)m < 6; m++)
                    {
                        if (m.ToDescription().Equals(strValue))
                        {
                            return true;
                        }
                    }

                    break;
                case 13:
                    for (TemperatureClass Tc = 0; (int)Tc < 17; Tc++)
                    {
                        if (GetDescription.ToDescription(Tc).Equals(strValue))
                        {
                            return true;
                        }
                    }

                    break;
                case 14:
                    for (PressureLossClass plc = 0; (int)plc < 6; plc++)
                    {
                        if (GetDescription.ToDescription(plc).Equals(strValue))
                        {
                            return true;
                        }
                    }

                    break;
                case 15:
                    for (MaxAdmissiblePressure Map = 0; (int)Map < 6; Map++)
                    {
                        if (GetDescription.ToDescription(Map).Equals(strValue))
                        {
                            return true;
                        }
                    }

                    break;
                case 16:
                    for (FlowProfileSensitivityClass fpsc = 0; (int)fpsc < 3; fpsc++)
                    {
                        if (GetDescription.ToDescription(fpsc).Equals(strValue))
                        {
                            return true;
                        }
                    }

                    break;
                case 25:
                    if (strValue.Equals(GetDescription.ToDescription(Medium.forWaterType4)) ||
                        strValue.Equals(GetDescription.ToDescription(Medium.forWaterType5)))
                    {
                        return true;
                    }

                    break;
                default:
                    message = "Invalid index";
                    return false;
            }

            // For example, with Qnames English, i = 7 and strValue "abc", message becomes "Qn
            // [m3/h] is invalid".
            message = this.ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies all 26 parameter fields, but not the entity, component name or procedure binding.
        /// Any new field must be added here, or Clone and UpdateFromDbEntity will silently drop it.
        /// </summary>
        private void CopyContentTo(ProcParams prms)
        {
            prms.ProductName = this.ProductName;
            prms.Producer = this.Producer;
            prms.DN = this.DN;
            prms.L = this.L;
            prms.Mounting = this.Mounting;
            prms.Qnames = this.Qnames;
            prms.Qmax = this.Qmax;
            prms.Qn = this.Qn;
            prms.Qt = this.Qt;
            prms.Qmin = this.Qmin;
            prms.ErrLimHiQ = this.ErrLimHiQ;
            prms.ErrLimLoQ = this.ErrLimLoQ;
            prms.MetrologicalClass = this.MetrologicalClass;
            prms.TemperatureClass = this.TemperatureClass;
            prms.PressureLossClass = this.PressureLossClass;
            prms.MaxAdmissiblePressure = this.MaxAdmissiblePressure;
            prms.FlowProfileSensitivityClass = this.FlowProfileSensitivityClass;
            prms.ApprovalInfo = this.ApprovalInfo;
            prms.Certificate = this.Certificate;
            prms.PulsesPerLtr = this.PulsesPerLtr;
            prms.Text1 = this.Text1;
            prms.Text2 = this.Text2;
            prms.Text3 = this.Text3;
            prms.Text4 = this.Text4;
            prms.Text5 = this.Text5;
            prms.WaterTemp = this.WaterTemp;
        }

        /// <summary>
        /// The clone is built with the parameterless constructor, so it gets the values but none of
        /// the binding that the three-argument constructor sets.
        /// </summary>
        public IParamsProvider Clone()
        {
            var clone = new ProcParams();
            this.CopyContentTo(clone);
            return clone;
        }

        /// <summary>
        /// A null entity is ignored. Otherwise the stored XML in Parameters is deserialized into a
        /// separate instance and copied over this one. Any exception is swallowed, so failed input
        /// leaves every field and the previous binding as they were.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }
            try
            {
                // StringReader throws ArgumentNullException when Parameters is null; the empty
                // catch below absorbs it.
                using (var stringReader = new System.IO.StringReader(dbEntity.Parameters))
                {
                    var deserialized = Serializer.Deserialize(stringReader) as ProcParams;
                    // The binding is updated only after Deserialize returns. If the result is not
                    // a ProcParams, the binding still changes but the field values stay.
                    this.procedureParamsEntity = dbEntity;
                    this.componentName = dbEntity.CmpntName;
                    this.procedure = dbEntity.Procedure;
                    if (deserialized != null)
                    {
                        deserialized.CopyContentTo(this);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
