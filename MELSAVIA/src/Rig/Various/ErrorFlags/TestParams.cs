/*
 * Holds the error-flag parameter set for one component test and presents it as an indexed list of
 * 35 text-editable values. The 18 flag fields store ErrorFlagsMode values as sbyte, and the double
 * fields hold tolerances, limits, coefficients and offsets. One index links paramNames,
 * ToString(i), UpdateParam(i, ...) and ValidateParam(i, ...), so adding or reordering a parameter
 * means changing all four in step. Temperature and pressure values pass through ProcessData's
 * current units on the way in and out. The set round-trips as XML: UpdateFromDbEntity deserializes
 * a stored parameter string and copies its values into this instance.
 */
namespace MELSAVIA.Rig.Various.ErrorFlags
{
    using Common;
    using Utils = MELSAVIA.Utils;
    using Config.Entities;
    using log4net;
    using System;
    using System.IO;
    using MELSAVIA.Resources;
    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Rig.Sequences;
    using System.Xml.Serialization;

    /// <summary>
    /// Only the public fields below take part in XML serialization. The entity, component name and
    /// test references it sets are not among them; they are restored separately in
    /// UpdateFromDbEntity.
    /// </summary>
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        /// <summary>
        /// Each flag holds an ErrorFlagsMode value cast to sbyte. Indices 0 to 15 map to E1 to E16,
        /// index 16 maps to E21 and index 17 maps to E36, so the field number is not the index plus
        /// one past E16.
        /// </summary>
        public sbyte E1;
        public sbyte E2;
        public sbyte E3;
        public sbyte E4;
        public sbyte E5;
        public sbyte E6;
        public sbyte E7;
        public sbyte E8;
        public sbyte E9;
        public sbyte E10;
        public sbyte E11;
        public sbyte E12;
        public sbyte E13;
        public sbyte E14;
        public sbyte E15;
        public sbyte E16;
        public sbyte E21;
        public sbyte E36;

        /// <summary>
        /// Delta_T and Delta_Tup_Tdn go through temperature unit conversion when shown and edited.
        /// Delta_Q_pct is a plain percentage and is never converted.
        /// </summary>
        public double Delta_Q_pct;
        public double Delta_T;
        public double Delta_Tup_Tdn;

        /// <summary>
        /// Test time limits are labelled in seconds and are not unit-converted. A maximum of 99999
        /// serves as the default no-limit value.
        /// </summary>
        public double TestTime_min;
        public double TestTime_max;

        /// <summary>
        /// Ambient temperature and pressure limits are converted with ProcessData.TempUnit and
        /// ProcessData.PressUnit. The conductivity limits are used as entered and labelled uS/cm.
        /// </summary>
        public double AmbTemp_min;
        public double AmbTemp_max;
        public double Pressure_min;
        public double Pressure_max;
        public double Conductivity_min;
        public double Conductivity_max;

        /// <summary>
        /// Coefficients and offsets are stored and shown as plain numbers, with no unit conversion.
        /// The two offsets are labelled in seconds.
        /// </summary>
        public double Coef_E9;
        public double Coef_E10;
        public double Coef_E11;
        public double Coef_E12;
        public double Offset_E9;
        public double Offset_E12;

        /// <summary>
        /// One serializer is built and shared by every instance, so each call avoids generating a
        /// new XmlSerializer. The same object does the deserialization in UpdateFromDbEntity and is
        /// what GetSerializer returns.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

        /// <summary>
        /// XmlSerializer and Clone need this parameterless constructor. It leaves every value field
        /// at zero, which means every flag becomes (ErrorFlagsMode)0.
        /// </summary>
        public TestParams()
        {
        }

        /// <summary>
        /// With initialize false this matches the parameterless constructor and all fields stay
        /// zero. With true, the defaults from InitializeAll are applied.
        /// </summary>
        public TestParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        /// <summary>
        /// Only the entity, component name and test references are stored here; the entity's
        /// Parameters text is not parsed. Value fields stay zero until UpdateFromDbEntity or
        /// InitializeAll runs.
        /// </summary>
        public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override XmlSerializer GetSerializer()
        {
            return TestParams.Serializer;
        }

        /// <summary>
        /// Sets every flag to mode 1 except E36, which gets 0. The limits default to wide ranges,
        /// for example ambient temperature 5 to 95, pressure 0 to 16 and conductivity 600 to 1200.
        /// </summary>
        public override void InitializeAll()
        {
            this.E1 = 1;
            this.E2 = 1;
            this.E3 = 1;
            this.E4 = 1;
            this.E5 = 1;
            this.E6 = 1;
            this.E7 = 1;
            this.E8 = 1;
            this.E9 = 1;
            this.E10 = 1;
            this.E11 = 1;
            this.E12 = 1;
            this.E13 = 1;
            this.E14 = 1;
            this.E15 = 1;
            this.E16 = 1;
            this.E21 = 1;
            this.E36 = 0;

            this.Delta_Q_pct = 5;
            this.Delta_T = 10;
            this.Delta_Tup_Tdn = 10;
            this.TestTime_min = 0;
            this.TestTime_max = 99999; // no limit
            this.AmbTemp_min = 5;
            this.AmbTemp_max = 95;
            this.Pressure_min = 0;
            this.Pressure_max = 16;
            this.Conductivity_min= 600;
            this.Conductivity_max = 1200;
            this.Coef_E9 = 0.025;
            this.Coef_E10 = 0.04;
            this.Coef_E11 = 0.1;
            this.Coef_E12 = 1.0;
            this.Offset_E9 = 0;
            this.Offset_E12 = 0;
        }

        /// <summary>
        /// Reads the paramNames array directly. Any index outside 0..34 throws
        /// IndexOutOfRangeException rather than returning a fallback.
        /// </summary>
        public override string ParamName(int i)
        {
            return this.paramNames[i];
        }

        /// <summary>
        /// Returns 35, the length of paramNames. That count must match the cases handled in
        /// ToString, UpdateParam and ValidateParam.
        /// </summary>
        public override int ParamsCount()
        {
            return this.paramNames.Length;
        }

        /// <summary>
        /// Produces the display text for index i. Flags show their enum description, temperature
        /// and pressure values are converted to the current display unit, and the remaining doubles
        /// use double.ToString with the current culture. An unknown index returns an empty string
        /// instead of throwing.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return ((Common.ErrorFlagsMode)E1).ToDescription();
                case 1:
                    return ((Common.ErrorFlagsMode)E2).ToDescription();
                case 2:
                    return ((Common.ErrorFlagsMode)E3).ToDescription();
                case 3:
                    return ((Common.ErrorFlagsMode)E4).ToDescription();
                case 4:
                    return ((Common.ErrorFlagsMode)E5).ToDescription();
                case 5:
                    return ((Common.ErrorFlagsMode)E6).ToDescription();
                case 6:
                    return ((Common.ErrorFlagsMode)E7).ToDescription();
                case 7:
                    return ((Common.ErrorFlagsMode)E8).ToDescription();
                case 8:
                    return ((Common.ErrorFlagsMode)E9).ToDescription();
                case 9:
                    return ((Common.ErrorFlagsMode)E10).ToDescription();
                case 10:
                    return ((Common.ErrorFlagsMode)E11).ToDescription();
                case 11:
                    return ((Common.ErrorFlagsMode)E12).ToDescription();
                case 12:
                    return ((Common.ErrorFlagsMode)E13).ToDescription();
                case 13:
                    return ((Common.ErrorFlagsMode)E14).ToDescription();
                case 14:
                    return ((Common.ErrorFlagsMode)E15).ToDescription();
                case 15:
                    return ((Common.ErrorFlagsMode)E16).ToDescription();
                case 16:
                    return ((Common.ErrorFlagsMode)E21).ToDescription();
                case 17:
                    return ((Common.ErrorFlagsMode)E36).ToDescription();
                case 18:
                    return Delta_Q_pct.ToString();
                case 19:
                    // The stored value is converted to the unit in ProcessData.TempUnit at call
                    // time, so changing that unit changes what is shown without changing the
                    // field. UpdateParam applies the matching ConvertFrom.
                    return Common.Units.ConvertTo(ProcessData.TempUnit, Delta_T).ToString();
                case 20:
                    return Common.Units.ConvertTo(ProcessData.TempUnit, Delta_Tup_Tdn).ToString(); ;
                case 21:
                    return TestTime_min.ToString();
                case 22:
                    return TestTime_max.ToString();
                case 23:
                    return Common.Units.ConvertTo(ProcessData.TempUnit, AmbTemp_min).ToString();
                case 24:
                    return Common.Units.ConvertTo(ProcessData.TempUnit, AmbTemp_max).ToString();
                case 25:
                    return Common.Units.ConvertTo(ProcessData.PressUnit, Pressure_min).ToString();
                case 26:
                    return Common.Units.ConvertTo(ProcessData.PressUnit, Pressure_max).ToString();
                case 27:
                    return Conductivity_min.ToString();
                case 28:
                    return Conductivity_max.ToString();
                case 29:
                    return Coef_E9.ToString();
                case 30:
                    return Coef_E10.ToString();
                case 31:
                    return Coef_E11.ToString();
                case 32:
                    return Coef_E12.ToString();
                case 33:
                    return Offset_E9.ToString();
                case 34:
                    return Offset_E12.ToString();
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Parses the display text for index i back into its field, the reverse of ToString. An
        /// unknown index changes nothing. The method returns CfgUpdateFlags.None in every case, so
        /// callers get no signal about whether anything changed.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string sVal)
        {
            switch (i)
            {
                case 0:
                    // Walks each mode from Inactive up to, but not including, Count and compares
                    // its description with exact, case-sensitive string equality. If no
                    // description matches, E1 keeps its old value and no error is raised. Cases 1
                    // to 17 repeat this pattern for their own fields.
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E1 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 1:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E2 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 2:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E3 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 3:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E4 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 4:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E5 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 5:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E6 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 6:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E7 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 7:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E8 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 8:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E9 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 9:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E10 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 10:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E11 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 11:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E12 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 12:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E13 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 13:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E14 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 14:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E15 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 15:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E16 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 16:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E21 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 17:
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        var text = flag.ToDescription();
                        if (text == sVal)
                        {
                            this.E36 = (sbyte)flag;
                            break;
                        }
                    }
                    break;
                case 18:
                    // Numeric text is parsed with ParseUDouble. ValidateParam checks the same text
                    // with TryParseUDouble, so calling it first is how a caller screens input
                    // before this parse.
                    this.Delta_Q_pct = Utils.ParseUDouble(sVal);
                    break;
                case 19:
                    // The entered number is taken to be in the displayed temperature unit and
                    // converted back with ConvertFrom. The stored value therefore matches what
                    // ToString converts with ConvertTo.
                    this.Delta_T = Common.Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(sVal));
                    break;
                case 20:
                    this.Delta_Tup_Tdn = Common.Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(sVal));
                    break;
                case 21:
                    this.TestTime_min = Utils.ParseUDouble(sVal);
                    break;
                case 22:
                    this.TestTime_max = Utils.ParseUDouble(sVal);
                    break;
                case 23:
                    this.AmbTemp_min = Common.Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(sVal));
                    break;
                case 24:
                    this.AmbTemp_max = Common.Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(sVal));
                    break;
                case 25:
                    this.Pressure_min = Common.Units.ConvertFrom(ProcessData.PressUnit, Utils.ParseUDouble(sVal));
                    break;
                case 26:
                    this.Pressure_max = Common.Units.ConvertFrom(ProcessData.PressUnit, Utils.ParseUDouble(sVal));
                    break;
                case 27:
                    this.Conductivity_min = Utils.ParseUDouble(sVal);
                    break;
                case 28:
                    this.Conductivity_max = Utils.ParseUDouble(sVal);
                    break;
                case 29:
                    this.Coef_E9 = Utils.ParseUDouble(sVal);
                    break;
                case 30:
                    this.Coef_E10 = Utils.ParseUDouble(sVal);
                    break;
                case 31:
                    this.Coef_E11 = Utils.ParseUDouble(sVal);
                    break;
                case 32:
                    this.Coef_E12 = Utils.ParseUDouble(sVal);
                    break;
                case 33:
                    this.Offset_E9 = Utils.ParseUDouble(sVal);
                    break;
                case 34:
                    this.Offset_E12 = Utils.ParseUDouble(sVal);
                    break;

            }
            // Other parameters are not recalculated here. For example, setting AmbTemp_min above
            // AmbTemp_max is accepted as is.
            return Common.CfgUpdateFlags.None;
        }


        /// <summary>
        /// Checks whether strValue would be accepted for index i, without changing any field. On
        /// success it returns true and leaves message empty. An out-of-range index gives "Invalid
        /// index". Any other rejection gives the parameter's display name followed by "is invalid".
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            double d;
            message = string.Empty;
            switch (i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                    // Accepts text only if it equals one of the mode descriptions that UpdateParam
                    // searches. This keeps validation and update in agreement for all 18 flag
                    // indices.
                    for (var flag = Common.ErrorFlagsMode.Inactive; flag < Common.ErrorFlagsMode.Count; flag++)
                    {
                        if (flag.ToDescription() == strValue)
                        {
                            return true;
                        }
                    }
                    break;
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                    // Only parseability is checked here. Min/max ordering and plausible ranges are
                    // not compared, so any value TryParseUDouble accepts passes.
                    if (Utils.TryParseUDouble(strValue, out d))
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }

            // This point is reached only for indices 0..34 that failed their check, so ParamName
            // cannot go out of range here.
            message = this.ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies every serialized value field into prms. The entity, component name and test
        /// references are left as they are, which lets UpdateFromDbEntity set them first and copy
        /// values afterwards without them being overwritten.
        /// </summary>
        void CopyContentTo(TestParams prms)
        {
            prms.E1 = this.E1;
            prms.E2 = this.E2;
            prms.E3 = this.E3;
            prms.E4 = this.E4;
            prms.E5 = this.E5;
            prms.E6 = this.E6;
            prms.E7 = this.E7;
            prms.E8 = this.E8;
            prms.E9 = this.E9;
            prms.E10 = this.E10;
            prms.E11 = this.E11;
            prms.E12 = this.E12;
            prms.E13 = this.E13;
            prms.E14 = this.E14;
            prms.E15 = this.E15;
            prms.E16 = this.E16;
            prms.E21 = this.E21;
            prms.E36 = this.E36;

            prms.Delta_Q_pct = this.Delta_Q_pct;
            prms.Delta_T = this.Delta_T;
            prms.Delta_Tup_Tdn = this.Delta_Tup_Tdn;

            prms.TestTime_min = this.TestTime_min;
            prms.TestTime_max = this.TestTime_max;
            prms.AmbTemp_min = this.AmbTemp_min;
            prms.AmbTemp_max = this.AmbTemp_max;
            prms.Pressure_min = this.Pressure_min;
            prms.Pressure_max = this.Pressure_max;
            prms.Conductivity_min = this.Conductivity_min;
            prms.Conductivity_max = this.Conductivity_max;

            prms.Coef_E9 = this.Coef_E9;
            prms.Coef_E10 = this.Coef_E10;
            prms.Coef_E11 = this.Coef_E11;
            prms.Coef_E12 = this.Coef_E12;
            prms.Offset_E9 = this.Offset_E9;
            prms.Offset_E12 = this.Offset_E12;
        }

        /// <summary>
        /// The clone starts from the parameterless constructor, so it carries the values but no
        /// entity, component name or test reference. Its paramNames are rebuilt from the units in
        /// effect at the time of cloning.
        /// </summary>
        public IParamsProvider Clone()
        {
            var prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        /// <summary>
        /// The order of this array defines the index used by every indexed method, so entry i must
        /// describe the field handled in case i. The unit labels and localized Strings texts are
        /// read when each instance is constructed. As a result, the labels can lag behind a later
        /// change to ProcessData units, while ToString and UpdateParam always use the current
        /// units.
        /// </summary>
        private string[] paramNames = {
            "E1",
            "E2",
            "E3",
            "E4",
            "E5",
            "E6",
            "E7",
            "E8",
            "E9",
            "E10",
            "E11",
            "E12",
            "E13",
            "E14",
            "E15",
            "E16",
            "E21",
            "E36",
            "Delta Q [%]",
            String.Format("Delta T [{0}]", ProcessData.TempUnit.ToDescription()),
            String.Format("max. Abs(Tup - Tdn) [{0}]", ProcessData.TempUnit.ToDescription()),
            String.Format("min. {0} [s]", Strings.Test_time),
            String.Format("max. {0} [s]", Strings.Test_time),
            String.Format("min. {0} [{1}]", Strings.Air_temperature, ProcessData.TempUnit.ToDescription()),
            String.Format("max. {0} [{1}]", Strings.Air_temperature, ProcessData.TempUnit.ToDescription()),
            String.Format("min. {0} [{1}]", Strings.Pressure, ProcessData.PressUnit.ToDescription()),
            String.Format("max. {0} [{1}]", Strings.Pressure, ProcessData.PressUnit.ToDescription()),
            "min. conductivity [uS/cm]",
            "max. conductivity [uS/cm]",
            "Coef.E9", 
            "Coef.E10",
            "Coef.E11",
            "Coef.E12",
            "Offset E9 [s]",
            "Offset E12 [s]"
        };

        /// <summary>
        /// Loads values from a stored ComponentTest. A null entity returns with nothing changed.
        /// The entity's Parameters XML is deserialized into a temporary TestParams and then copied
        /// into this instance.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity is null)
                return;
            try
            {
                // If Parameters is null or malformed XML, the constructor or Deserialize throws
                // before any field is assigned. The empty catch below then leaves this instance
                // entirely unchanged.
                var prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                // The entity references are updated only after deserialization succeeds. If the
                // XML deserializes to something that is not a TestParams, prms is null; the
                // references still change here while the value fields keep their old contents.
                this.testParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.test = dbEntity.Test;
                if (prms != null)
                    prms.CopyContentTo(this);
            }
            catch
            {
            }
        }
    }
}
