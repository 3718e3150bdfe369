/*
 * Holds the 26 settings of one S640 communication procedure and exposes them to an index-based
 * parameter editor. Index i names paramNames[i] and selects the same field in ParamValues,
 * ToString, UpdateParam and ValidateParam, so all five must keep the same index-to-field mapping.
 * Values travel as strings: booleans as Strings.yes or Strings.no, enums as member names and
 * numbers as parsed text. The object is stored as XML through the shared Serializer.
 * UpdateFromDbEntity rebuilds it from a stored entity's Parameters text, and Clone copies it field
 * by field through CopyContentTo.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams
    {
        /// <summary>
        /// Display names in index order; each entry's position is the index every other accessor
        /// uses, and ParamsCount is this array's length.
        /// </summary>
        private string[] paramNames = new string[]
        {
            "Module Parameter", 
            "Metro Enable", 
            "Pulse Rate Piston", 
            "Pulse Rate LED", 
            "Offset Factor", 
            "Factory Calibration", 
            "Units", 
            "Meter Size", 
            "Offset Time",
            "NewRead Enable",
            "NewRead",
            "Trans Interval Enable",
            "Trans Interval",
            "Lat Interval Enable",
            "Lat Interval",
            "Reset Alarm Enable",
            "Metrology Test Mode Enable",
            "Metrology Test Mode Hours",
            "Optical Telegram Enable",
            "Optical Telegram Minutes (1..255, 0=off)",
            "Change Radio Enable",
            "Change Meter ID Enable",
            "Soft Seal Enable",
            "Go To Sleep Enable",
            "Save DB Enable",
            "Encryption Key Mode"
        };

        /// <summary>
        /// Created once and shared by every instance; GetSerializer returns it and
        /// UpdateFromDbEntity deserializes with it.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ProcParams) })[0];

        /// <summary>
        /// XmlSerializer reads and writes these public fields by name, so renaming one changes the
        /// XML element it is stored under.
        /// </summary>
        public string ModuleParameter;
        public bool MetroEnable;
        public double PulseRatePiston;
        public double PulseRateLed;
        public double OffsetFactor;
        public int FactoryCalibration;
        public S640Units Units;
        public string MeterSize;
        public int OffsetTime;
        public bool NewReadEnable;
        public int NewRead;
        public bool TransIntervalEnable;
        public int TransInterval;
        public bool LatIntervalEnable;
        public int LatInterval;
        public bool ResetAlarmEnable;
        public bool MetrologyTestModeEnable;
        public int MetrologyTestModeHours;
        public bool OpticalTelegramEnable;
        public int OpticalTelegramMinutes;
        public bool ChangeRadioEnable;
        public bool ChangeMeterIDEnable;
        public bool SoftSealEnable;
        public bool GoToSleepEnable;
        public bool SaveDBEnable;

        public EncryptionKeyMode KeyMode;
        
        #region ParamsProvider implementation

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Defaults are applied only by ProcParams(true); the parameterless constructor used by
        /// Clone and by XML deserialization skips them, so a field absent from stored XML keeps its
        /// C# default (0, false or null) rather than the value set here.
        /// </summary>
        public override void InitializeAll()
        {
            this.ModuleParameter = string.Empty;
            this.MetroEnable = true;
            this.PulseRatePiston = -119.8826;
            this.PulseRateLed = 200.0;
            this.OffsetFactor = 0.0;
            this.FactoryCalibration = 0;
            this.Units = S640Units.CubicMeters;
            this.MeterSize = "640 DN20";
            this.OffsetTime = 5;
            this.NewReadEnable = false;
            this.NewRead = 0;
            this.TransIntervalEnable = false;
            this.TransInterval = 3;
            this.LatIntervalEnable = false;
            this.LatInterval = 1;
            this.ResetAlarmEnable = false;
            this.MetrologyTestModeEnable = false;
            this.MetrologyTestModeHours = 4;
            this.OpticalTelegramEnable = true;
            this.OpticalTelegramMinutes = 60;
            this.ChangeRadioEnable = false;
            this.ChangeMeterIDEnable = false;
            this.SoftSealEnable = false;
            this.GoToSleepEnable = false;
            this.SaveDBEnable = false;
            this.KeyMode = EncryptionKeyMode.AlrenoKey;
        }

        /// <summary>
        /// Indexes the array directly, so any i outside 0..25 throws IndexOutOfRangeException.
        /// </summary>
        public override string ParamName(int i)
        {
            return this.paramNames[i];
        }
        public override int ParamsCount()
        {
            return this.paramNames.Length;
        }

        /// <summary>
        /// Returns the allowed choices for enum and yes/no indices, and null for free-text, numeric
        /// and unknown indices. ValidateParam relies on the lists for indices 6 and 25.
        /// </summary>
        public override ICollection<string> ParamValues(int ix)
        {
            IList<string> lst = new List<string>();
            switch (ix)
            {
                case 6: // Units
                    foreach (object x in Enum.GetValues(typeof(S640Units))) lst.Add(x.ToString());
                    return lst;
                case 25: // Encryption Key Mode
                    foreach (object x in Enum.GetValues(typeof(EncryptionKeyMode))) lst.Add(x.ToString());
                    return lst;
                case 0: case 7: /*string*/
                    return null;
                case 1: case 9: case 11: case 13: case 15: case 16: case 18: case 20: case 21: case 22: case 23: case 24: /*bool*/
                    // The same two strings are compared in ValidateParam and UpdateParam; no is
                    // listed first here.
                    return new string[] { Strings.no, Strings.yes };
                case 5: case 8: case 10: case 12: case 14: case 17: case 19: /*int32*/
                    return null;
                case 2: case 3: case 4: /*double*/
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// An unknown index yields an empty string instead of throwing; numbers use their default
        /// ToString formatting.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return this.ModuleParameter;
                case 1: return this.MetroEnable ? Strings.yes : Strings.no;
                case 2: return this.PulseRatePiston.ToString();
                case 3: return this.PulseRateLed.ToString();
                case 4: return this.OffsetFactor.ToString();
                case 5: return this.FactoryCalibration.ToString();
                case 6: return this.Units.ToString();
                case 7: return this.MeterSize;
                case 8: return this.OffsetTime.ToString();
                case 9: return this.NewReadEnable ? Strings.yes : Strings.no;
                case 10: return this.NewRead.ToString();
                case 11: return this.TransIntervalEnable ? Strings.yes : Strings.no;
                case 12: return this.TransInterval.ToString();
                case 13: return this.LatIntervalEnable ? Strings.yes : Strings.no;
                case 14: return this.LatInterval.ToString();
                case 15: return this.ResetAlarmEnable ? Strings.yes : Strings.no;
                case 16: return this.MetrologyTestModeEnable ? Strings.yes : Strings.no;
                case 17: return this.MetrologyTestModeHours.ToString();
                case 18: return this.OpticalTelegramEnable ? Strings.yes : Strings.no;
                case 19: return this.OpticalTelegramMinutes.ToString();
                case 20: return this.ChangeRadioEnable ? Strings.yes : Strings.no;
                case 21: return this.ChangeMeterIDEnable ? Strings.yes : Strings.no;
                case 22: return this.SoftSealEnable ? Strings.yes : Strings.no;
                case 23: return this.GoToSleepEnable ? Strings.yes : Strings.no;
                case 24: return this.SaveDBEnable ? Strings.yes : Strings.no;
                case 25: return this.KeyMode.ToString();
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Does no checking of its own and returns CfgUpdateFlags.None on every path, including
        /// unknown indices, which change nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    this.ModuleParameter = str;
                    return CfgUpdateFlags.None;
                case 1:
                    // Any text other than exactly Strings.yes, null included, stores false.
                    this.MetroEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 2:
                    this.PulseRatePiston = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.None;
                case 3:
                    this.PulseRateLed = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.None;
                case 4:
                    this.OffsetFactor = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.None;
                case 5:
                    // int.Parse throws on text ValidateParam would reject, e.g. "abc"
                    // (FormatException) or "3000000000" (OverflowException).
                    this.FactoryCalibration = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 6:
                    // str is parsed as an S640Units name and stored in the field.
                    this.Units = (S640Units)Enum.Parse(typeof(S640Units), str);
                    return CfgUpdateFlags.None;
                // Case order inside the switch does not matter; only the index values must match
                // paramNames.
                case 25:
                    // str is parsed as an EncryptionKeyMode name and stored in KeyMode.
                    this.KeyMode = (EncryptionKeyMode)Enum.Parse(typeof(EncryptionKeyMode), str);
                    return CfgUpdateFlags.None;
                case 7:
                    this.MeterSize = str;
                    return CfgUpdateFlags.None;
                case 8:
                    this.OffsetTime = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 9:
                    this.NewReadEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 10:
                    this.NewRead = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 11:
                    this.TransIntervalEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 12:
                    this.TransInterval = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 13:
                    this.LatIntervalEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 14:
                    this.LatInterval = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 15:
                    this.ResetAlarmEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 16:
                    this.MetrologyTestModeEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 17:
                    this.MetrologyTestModeHours = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 18:
                    this.OpticalTelegramEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 19:
                    this.OpticalTelegramMinutes = int.Parse(str);
                    return CfgUpdateFlags.None;
                case 20:
                    this.ChangeRadioEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 21:
                    this.ChangeMeterIDEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 22:
                    this.SoftSealEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 23:
                    this.GoToSleepEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                case 24:
                    this.SaveDBEnable = str == Strings.yes;
                    return CfgUpdateFlags.None;
                default:
                    return CfgUpdateFlags.None;
            }
        }

        /// <summary>
        /// On success message stays empty. On failure it reads "&lt;param name&gt; is invalid",
        /// e.g. "Offset Time is invalid" for index 8.
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;

            bool valid = false;
            int xi; double x;
            switch (i)
            {
                case 0:  
                case 7: 
                    valid = true;
                    break;                
                case 1: 
                case 9: 
                case 11:
                case 13: 
                case 15:
                case 16: 
                case 18:
                case 20:
                case 21:
                case 22: 
                case 23: 
                case 24: 
                    // The comparison is exact and case-sensitive, so only the two localized
                    // strings pass.
                    valid = str == Strings.no || str == Strings.yes; 
                    break;
                case 2: 
                case 3:
                case 4: 
                    // Uses the same parser family as UpdateParam's Utils.ParseSDouble, so text
                    // passing here is expected to parse there.
                    valid = Utils.TryParseSDouble(str, out x); 
                    break;
                case 5: 
                case 8: 
                case 10:
                case 12: 
                case 14: 
                case 17: 
                    // Any Int32 passes, negatives included, e.g. "-5" for Offset Time.
                    valid = int.TryParse(str, out xi); 
                    break;
                case 19: 
                    // Only index 19 is range-checked: "0" and "255" pass, "256" and "-1" fail.
                    valid = int.TryParse(str, out xi) && (xi >= 0) && (xi <= 255);
                    break;
                case 6: 
                case 25:
                    // Enum.Parse in UpdateParam would also take a numeric string such as "0", but
                    // this check accepts only exact member names from ParamValues.
                    valid = this.ParamValues(i).Contains(str);
                    break;
                default:
                    // Returns here without calling ParamName, which would throw for an index
                    // outside the array.
                    message = "Invalid index";
                    return false;
            }
            if (valid) return true;
            else
            {
                message = this.ParamName(i) + " is invalid";
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Copies every data field but none of the base-class state (entity, component name,
        /// procedure). A new field must be added here, or Clone and UpdateFromDbEntity silently
        /// drop it.
        /// </summary>
        private void CopyContentTo(ProcParams prms)
        {
            prms.ModuleParameter = this.ModuleParameter;
            prms.MetroEnable = this.MetroEnable;
            prms.PulseRatePiston = this.PulseRatePiston;
            prms.PulseRateLed = this.PulseRateLed;
            prms.OffsetFactor = this.OffsetFactor;
            prms.FactoryCalibration = this.FactoryCalibration;
            prms.Units = this.Units;
            prms.MeterSize = this.MeterSize;
            prms.OffsetTime = this.OffsetTime;
            prms.NewReadEnable = this.NewReadEnable;
            prms.NewRead = this.NewRead;
            prms.TransIntervalEnable = this.TransIntervalEnable;
            prms.TransInterval = this.TransInterval;
            prms.LatIntervalEnable = this.LatIntervalEnable;
            prms.LatInterval = this.LatInterval;
            prms.ResetAlarmEnable = this.ResetAlarmEnable;
            prms.MetrologyTestModeEnable = this.MetrologyTestModeEnable;
            prms.MetrologyTestModeHours = this.MetrologyTestModeHours;
            prms.OpticalTelegramEnable = this.OpticalTelegramEnable;
            prms.OpticalTelegramMinutes = this.OpticalTelegramMinutes;
            prms.ChangeRadioEnable = this.ChangeRadioEnable;
            prms.ChangeMeterIDEnable = this.ChangeMeterIDEnable;
            prms.SoftSealEnable = this.SoftSealEnable;
            prms.GoToSleepEnable = this.GoToSleepEnable;
            prms.SaveDBEnable = this.SaveDBEnable;
            prms.KeyMode = this.KeyMode;
        }

        /// <summary>
        /// The copy comes from the parameterless constructor, so it carries this object's settings
        /// but no entity, component name or procedure.
        /// </summary>
        public IParamsProvider Clone()
        {
            ProcParams x = new ProcParams();
            this.CopyContentTo(x);
            return x;
        }

        /// <summary>
        /// A null entity leaves the object unchanged. Any exception, such as malformed XML or null
        /// Parameters, is swallowed.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null) return;
            try
            {
                // Deserialization runs before any assignment, so if it throws, this object keeps
                // both its old settings and its old entity link.
                ProcParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcParams;
                // keep data from DbEntity:
                this.procedureParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.procedure = dbEntity.Procedure;
                // copy local data:
                if (prms != null)
                    prms.CopyContentTo(this);
            }
            catch { /* (ignore)*/ }
        }
        /// <summary>
        /// Leaves every field at its C# default; XmlSerializer needs a parameterless constructor,
        /// and Clone also uses this one.
        /// </summary>
        public ProcParams() : base()
        {
        }

        /// <summary>
        /// S640EndCfg.CreateProcParamsProvider calls this with true to get a fully defaulted set.
        /// </summary>
        public ProcParams(bool initialize) : base()
        {
            if (initialize) this.InitializeAll();
        }

        /// <summary>
        /// Links the object to its entity without reading the entity's Parameters; the settings
        /// stay at C# defaults until UpdateFromDbEntity runs.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Procedure procedure) 
            : base()
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
    }
}
