/*
 * Holds the settings for a serial stream register reader: the stream type, frame length and frame
 * frequency, and for each of a volume field and a time field its unit, scale factor, start and end
 * positions and format. The thirteen settings are exposed as an indexed list through ParamName,
 * ParamsCount, ToString(i), ValidateParam and UpdateParam, and each index refers to the same field
 * in every one of these switches. Settings are stored as XML: the shared static serializer reads
 * the entity's Parameters text in UpdateFromDbEntity, and CopyContentTo moves the values into this
 * instance. Clone uses the same copy step.
 */
using Common;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.RegisterReaders.SerialStream
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, IProcedureParams
    {
        /// <summary>
        /// Built once for the type and shared by all instances; both GetSerializer and
        /// UpdateFromDbEntity use this same instance.
        /// </summary>
        public static XmlSerializer Serializer =
                          XmlSerializer.FromTypes
                       (
                              new[] { typeof(ProcParams) }.ToArray()
                       )[0];

        /// <summary>
        /// The position of each name is the parameter index used by every switch below, and the
        /// array length of 13 is what ParamsCount reports. A new parameter needs an entry here and
        /// a matching case in ToString, UpdateParam, ValidateParam and CopyContentTo.
        /// </summary>
        private String[] paramNames = new[] {   "Stream type",
                                                "Frame Length",
                                                "Frame Frequency",
                                                "Volume Units",
                                                "Volume Scale Factor",
                                                "Volume Field Start",
                                                "Volume Field End",
                                                "Volume Field Format",
                                                "Time Units",
                                                "Time Scale Factor",
                                                "Time Field Start",
                                                "Time Field End",
                                                "Time Field Format"};

        // Stream type flexible or static
        public StreamType StreamType;

        // Frame length
        public int FrameLength;

        // Frame collection frequency
        public Double FrameFrequency;

        // Volume Units
        public Unit VolumeUnits;

        // Volume Scale Factor
        public double VolumeScaleFactor;

        // Volume Field Start
        public int VolumeFieldStart;

        // Volume Field End
        public int VolumeFieldEnd;

        // Volume Field Format
        public FieldFormat VolumeFieldFormat;

        // Time Units
        public Unit TimeUnits;

        // Time Scale Factor
        public double TimeScaleFactor;

        // Time Field Start
        public int TimeFieldStart;

        // Time Field End
        public int TimeFieldEnd;

        // Time Field Format
        public FieldFormat  TimeFieldFormat;
        

        public override XmlSerializer GetSerializer()
        {
            
            return Serializer;
        }

        /// <summary>
        /// Leaves every field at its type's default value. Clone relies on this constructor.
        /// </summary>
        public ProcParams()
        {
        }

        /// <summary>
        /// Passing true fills in the preset values from InitializeAll; passing false behaves like
        /// the parameterless constructor.
        /// </summary>
        public ProcParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        /// <summary>
        /// Stores only the configuration links in the base fields. The thirteen settings keep their
        /// type defaults until InitializeAll or UpdateFromDbEntity runs.
        /// </summary>
        public ProcParams (
                                Config.Entities.ComponentProcedure     procParamsEntity,
                                String                                 componentName,
                                Config.Entities.Procedure              procedure
                          )
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
        
        /// <summary>
        /// Sets all thirteen settings to fixed presets. The volume field spans positions 17 to 22
        /// and the time field spans 29 to 36, and both use the hexadecimal window format.
        /// </summary>
        public override void InitializeAll ()
        {
            StreamType         = StreamType.Flexible;
            FrameLength        = 42;
            FrameFrequency     = 8.0d;

            // Volume Units
            VolumeUnits = Unit.C_PULSES;

            // Volume Scale Factor
            VolumeScaleFactor = 16000d;

            // Volume Field Start
            VolumeFieldStart = 17;

            // Volume Field End
            VolumeFieldEnd = 22;

            // Volume Field Format
            VolumeFieldFormat = FieldFormat.HexadecimalWindow;
            
            // Time Units
            TimeUnits = Unit.SEC;

            // Time Scale Factor
            TimeScaleFactor = 8192d;

            // Time Field Start
            TimeFieldStart = 29;

            // Time Field End
            TimeFieldEnd = 36;

            // Time Field Format
            TimeFieldFormat = FieldFormat.HexadecimalWindow;
        }

        /// <summary>
        /// The index goes straight into the array, so any value outside 0 to 12 throws
        /// IndexOutOfRangeException instead of returning an empty name.
        /// </summary>
        public override String ParamName (Int32 i)
        {
            return this.paramNames [i];
        }

        public override Int32 ParamsCount()
        {
            return this.paramNames.Count ();
        }

        /// <summary>
        /// Units are rendered with ToDescription and everything else with ToString. These are
        /// exactly the strings that UpdateParam and ValidateParam match for the enum indexes, so
        /// text shown to a user can be fed back unchanged.
        /// </summary>
        public override String ToString (Int32 i)
        {
            switch (i)
            {
                case  0: return this.StreamType        .ToString ();
                case  1: return this.FrameLength       .ToString ();
                case  2: return this.FrameFrequency    .ToString ();

                case  3: return this.VolumeUnits       .ToDescription();
                case  4: return this.VolumeScaleFactor .ToString ();
                case  5: return this.VolumeFieldStart  .ToString ();
                case  6: return this.VolumeFieldEnd    .ToString ();
                case  7: return this.VolumeFieldFormat .ToString ();

                case  8: return this.TimeUnits         .ToDescription();
                case  9: return this.TimeScaleFactor   .ToString ();
                case 10: return this.TimeFieldStart    .ToString ();
                case 11: return this.TimeFieldEnd      .ToString ();
                case 12: return this.TimeFieldFormat   .ToString ();

                default: return string.Empty;
            }
        }

        /// <summary>
        /// Enum indexes are set by scanning for a value whose text matches strValue; if nothing
        /// matches, the field stays unchanged and no error is raised. Numeric indexes use throwing
        /// parsers, so malformed text raises an exception here. ValidateParam with the same index
        /// checks the text without throwing.
        /// </summary>
        public Common.CfgUpdateFlags UpdateParam (Int32 i, String strValue)
        {
            switch (i)
            {
                case 0:
                    // Steps through consecutive numeric values from None up to, but not including,
                    // Undefined. The name comparison is case sensitive, so "Flexible" matches
                    // StreamType.Flexible but "flexible" matches nothing.
                    for (StreamType v = StreamType. None;
                                          v < StreamType.Undefined;
                                          v = v + 1)
                        if (v.ToString ().Equals (strValue))
                        {
                            this.StreamType = v;
                            // Exits only the for loop; the break after the loop is what leaves the
                            // switch.
                            break;
                        }
                    break;
                                        
                case  1: this.FrameLength       = Int32 .Parse       (strValue); break;
                // Frequency is parsed with ParseUDouble, while the scale factors use ParseSDouble.
                // These pair with the TryParse helpers of the same names in ValidateParam.
                case  2: this.FrameFrequency    = Utils .ParseUDouble(strValue); break;

                case  3:

                    // Only units for which IsQuantity(VOLUME) is true are considered. If the
                    // description of a time unit is given here, it matches nothing and VolumeUnits
                    // is left as it was.
                    for (Unit v = Unit.UNDEFINED; v < Unit.DATA; v = v + 1)
                        if (v.IsQuantity (Quantity.VOLUME) &&
                               v.ToDescription ().Equals (strValue))
                        {
                            this.VolumeUnits = v;
                            break;
                        }
                    break;

                case  4: this.VolumeScaleFactor = Utils.ParseSDouble (strValue); break;
                case  5: this.VolumeFieldStart  = Int32 .Parse       (strValue); break;
                case  6: this.VolumeFieldEnd    = Int32 .Parse       (strValue); break;
                
                case  7:

                    for (FieldFormat v = FieldFormat. None;
                                             v < FieldFormat.Undefined; v = v + 1)
                        if (v.ToString ().Equals (strValue))
                        {
                            this.VolumeFieldFormat = v;
                            break;
                        }
                    break;

                case 8:

                    for (Unit v = Unit.UNDEFINED; v < Unit.DATA; v = v + 1)
                        if (v.IsQuantity (Quantity.TIME) &&
                               v.ToDescription ().Equals (strValue))
                        {
                            this.TimeUnits = v;
                            break;
                        }
                    break;

                case  9: this.TimeScaleFactor = Utils.ParseSDouble (strValue); break;
                case 10: this.TimeFieldStart  = Int32 .Parse       (strValue); break;
                case 11: this.TimeFieldEnd    = Int32 .Parse       (strValue); break;

                case 12:

                    for (FieldFormat v = FieldFormat. None;
                                             v < FieldFormat.Undefined; v = v + 1)
                        if (v.ToString ().Equals (strValue))
                        {
                            this.TimeFieldFormat = v;
                            break;
                        }
                    break;

                default: break;
            }

            // The same flag is returned whatever the index and whether or not a field changed.
            return Common.CfgUpdateFlags.NONE;
        }
        
        /// <summary>
        /// Returns true with an empty message on success. An index outside 0 to 12 gives "Invalid
        /// index". The cases that return their result directly (4, 5, 6, 9, 10, 11) leave the
        /// message empty when they fail.
        /// </summary>
        public Boolean ValidateParam(Int32 i, String strValue, out String message)
        	{
            message = string.Empty;

            switch(i)
            {
                case  0:

                    for (StreamType v = StreamType. None;
                                          v < StreamType.Undefined;
                                          v = v + 1)
                        if (v.ToString ().Equals (strValue))
                            return true;
                    break;
                                        
                case  1: Int32 sValue;
                    // The frame length must lie between 0 and 8000 inclusive: "8000" passes, while
                    // "9000" and "-1" fail.
                    if (Int32.TryParse(strValue, out sValue) && sValue >= 0 && sValue <= 8000)
                    {
                        return true;
                    }
                    break;
                
                case  2: Double udValue;
                    // The upper limit of 1000.0 is checked here; any lower limit comes from
                    // TryParseUDouble.
                    if (Utils.TryParseUDouble(strValue, out udValue) && udValue <= 1000.0)
                    {
                        return true;
                    }
                    break;

                case  3:

                    for (Unit v = Unit.UNDEFINED; v < Unit.DATA; v = v + 1)
                        if (v.IsQuantity (Quantity.VOLUME) &&
                               v.ToDescription ().Equals (strValue))
                            return true;
                    break;

                // All case sections of a switch share one scope, so sdValue, siValue and uiValue
                // declared in cases 4 to 6 are reused by cases 9 to 11.
                case  4: Double sdValue;                         
                    return Utils.TryParseSDouble(strValue, out sdValue);
                
                case  5: Int32 siValue;
                    // A start position of -1 is accepted, but an end position must be 0 or more.
                    // Start and end are checked on their own, and neither is compared with the
                    // other or with FrameLength.
                    return Int32.TryParse(strValue, out siValue) && siValue >= -1;

                case  6: Int32 uiValue;
                    return Int32.TryParse(strValue, out uiValue) && uiValue >= 0;

                case  7:

                    for (FieldFormat v = FieldFormat. None;
                                             v < FieldFormat.Undefined; v = v + 1)
                        if (v.ToString ().Equals (strValue))
                            return true;
                    break;

                case 8:

                    for (Unit v = Unit.UNDEFINED; v < Unit.DATA; v = v + 1)
                        if (v.IsQuantity (Quantity.TIME) &&
                               v.ToDescription ().Equals (strValue))
                            return true;
                    break;

                case  9: return Utils.TryParseSDouble (strValue, out sdValue);
                case 10: return Int32 .TryParse       (strValue, out siValue) && siValue >= -1;
                case 11: return Int32 .TryParse       (strValue, out uiValue) && uiValue >= 0;

                case 12:

                    for (FieldFormat v = FieldFormat. None;
                                             v < FieldFormat.Undefined; v = v + 1)
                        if (v.ToString ().Equals (strValue))
                            return true;
                    break;

                default: message = "Invalid index";
                    return false;
            }

            // Reached only by the breaks in cases 0, 1, 2, 3, 7, 8 and 12, so the message names
            // the parameter, for example "Frame Length is invalid".
            message = this.ParamName (i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies only the thirteen settings. The configuration entity, component name and
        /// procedure held in the base class are not copied.
        /// </summary>
        private void CopyContentTo (ProcParams prms)
        {
            prms.StreamType        = this.StreamType;
            prms.FrameLength       = this.FrameLength;
            prms.FrameFrequency    = this.FrameFrequency;

            prms.VolumeUnits       = this.VolumeUnits;
            prms.VolumeScaleFactor = this.VolumeScaleFactor;
            prms.VolumeFieldStart  = this.VolumeFieldStart;
            prms.VolumeFieldEnd    = this.VolumeFieldEnd;
            prms.VolumeFieldFormat = this.VolumeFieldFormat;

            prms.TimeUnits         = this.TimeUnits;
            prms.TimeScaleFactor   = this.TimeScaleFactor;
            prms.TimeFieldStart    = this.TimeFieldStart;
            prms.TimeFieldEnd      = this.TimeFieldEnd;
            prms.TimeFieldFormat   = this.TimeFieldFormat;
        }

        /// <summary>
        /// The clone has the same settings, but its configuration links stay as the parameterless
        /// constructor leaves them.
        /// </summary>
        public IParamsProvider Clone()
        {
            ProcParams prms = new ProcParams();
            this.CopyContentTo(prms);

            return prms;
        }

        public override void UpdateFromDbEntity (Config.Entities.ComponentProcedure dbEntity)
        {
            // A null entity leaves the instance completely unchanged.
            if (dbEntity == null)
            {
                return;
            }
                
            try
            {
                // Any exception from parsing, including the one StringReader throws for null
                // Parameters text, is swallowed by the empty catch, and the rest of the block is
                // skipped. Nothing changes in that case.
                ProcParams procParams = ProcParams.Serializer.Deserialize
                                                             (new StringReader(dbEntity.Parameters)) as ProcParams;

                // These links are assigned only after deserialization succeeds. If the XML holds a
                // different type, so that the result is null, the links are still updated but the
                // settings keep their old values.
                this.procedureParamsEntity = dbEntity;

                this.componentName         = dbEntity.CmpntName;
                this.procedure             = dbEntity.Procedure;

                if (procParams != null)
                    procParams.CopyContentTo (this);
            }
            catch { }
        }
    }
}
