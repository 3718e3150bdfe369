/*
 * Holds the settings of the standard event trigger as public fields that the XML serializer writes
 * and reads, and shows them to an editor as 35 text parameters addressed by index. An editor gets
 * the list from ParamsCount and ParamName, the choices from ParamValues, and the current text from
 * ToString(i). It is expected to call ValidateParam(i, text) before UpdateParam(i, text) stores
 * the value. The index layout must agree across paramNames and the three switch statements. A new
 * field therefore needs a name, a case in each switch, and a line in InitializeAll and in
 * CopyContentTo.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using MELSAVIA.Rig.Generic;
using log4net;
using System.Collections;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;

namespace MELSAVIA.Rig.Output.EventTriggers.Standard
    {
	/// <summary>
	/// XML-serialized configuration for the standard trigger; parameter index i of the editor maps
	/// to the same field in ParamName, ToString, UpdateParam and ValidateParam.
	/// </summary>
	[Serializable()]
    public class TriggerCfg : ComponentCfgBase, MELSAVIA.Rig.Generic.IComponentCfg, IParamsProvider
        {
        /// <summary>
        /// Created once and shared, because building an XmlSerializer for a type is costly.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TriggerCfg) })[0];
        #region Parameters
        /// <summary>
        /// Index 0, free text. ValidateParam accepts any value here, including an empty string.
        /// </summary>
        public string EventSource;
		/// <summary>
		/// Integer percent, 0..100, where 0 turns the failed-meter check off.
		/// </summary>
		public int FailedWMsPct;
		/// <summary>
		/// Index 2. Names are stored without any check, so an empty name is accepted; InitializeAll
		/// gives the fourth and fifth names that empty value.
		/// </summary>
		public string Mid1Name;
		/// <summary>
		/// Limits are in percent, the same unit as the error values they are compared with.
		/// </summary>
		public double Mid1ErrAfterCorr;
		/// <summary>
		/// Index 4, the raw limit for the first MID. Its default of 0.6 is twice the 0.3 default of
		/// the corrected limit.
		/// </summary>
		public double Mid1Err;
		/// <summary>
		/// The second to fifth MID groups repeat the same name, corrected limit and raw limit
		/// layout. Group N starts at index 2 + 3*(N-1): for example, Mid3Name is 8,
		/// Mid3ErrAfterCorr is 9 and Mid3Err is 10.
		/// </summary>
		public string Mid2Name;
		public double Mid2ErrAfterCorr;
		public double Mid2Err;
		public string Mid3Name;
		public double Mid3ErrAfterCorr;
		public double Mid3Err;
		public string Mid4Name;
		public double Mid4ErrAfterCorr;
		public double Mid4Err;
		public string Mid5Name;
		public double Mid5ErrAfterCorr;
		public double Mid5Err;

		/// <summary>
		/// Each flag enables reporting of the process flag bit with the same number.
		/// </summary>
		public bool E1;
		/// <summary>
		/// E2 to E16 take indexes 18 to 32, which is the flag number plus 16. After E16 the
		/// numbering jumps, so E21 is index 33 and E36 is index 34, not 37 and 52.
		/// </summary>
		public bool E2;
		public bool E3;
		public bool E4;
		public bool E5;
		public bool E6;
		public bool E7;
		public bool E8;
		public bool E9;
		public bool E10;
		public bool E11;
		public bool E12;
		public bool E13;
		public bool E14;
		public bool E15;
		public bool E16;
		public bool E21;
		public bool E36;

		#endregion
		#region Construction
		/// <summary>
		/// Returns the shared static instance, so every TriggerCfg is written and read with the
		/// same serializer.
		/// </summary>
		public override XmlSerializer GetSerializer() { return Serializer; }
        /// <summary>
        /// The component entity list is not used; the control is built from this config alone.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
           {
           return new ComponentCfgCtrl( this, null );
           }
        /// <summary>
        /// Order defines the parameter indexes: 0 source, 1 percentage, 2..16 five groups of name,
        /// corrected limit and raw limit, 17..34 the flags.
        /// </summary>
        String[] paramNames = new String[] { 
			"Event source"	,	
			"Percentage of failed meters",	
			"MID 1 name",	
			"MID 1 rel.err.after corr.",	
			"MID 1 rel.error",	
			"MID 2 name",	
			"MID 2 rel.err.after corr.",	
			"MID 2 rel.error",	
			"MID 3 name",	
			"MID 3 rel.err.after corr.",	
			"MID 3 rel.error",	
			"MID 4 name",	
			"MID 4 rel.err.after corr.",	
			"MID 4 rel.error",	
			"MID 5 name",	
			"MID 5 rel.err.after corr.",	
			"MID 5 rel.error",	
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
			"E36"	
			};

		/// <summary>
		/// Parameterless constructor used by the XML serializer and by Clone.
		/// </summary>
		private TriggerCfg() { }

        /// <summary>
        /// Goes through the private constructor first, then fills in the base fields before the
        /// parameter defaults.
        /// </summary>
        public TriggerCfg(string name, IComponentFactory factory) : this()
            {
            Name = name;
			 Factory = factory;
			ParentName = string.Empty;
            // Sets the defaults, so a new config has three active flowmeters and only E36 enabled.
            InitializeAll();
            }

        /// <summary>
        /// Returns Name unchanged, so a rename through Name is seen here at once.
        /// </summary>
        public string ComponentName => Name;

        /// <summary>
        /// Overwrites every parameter field but does not touch Name, Factory or ParentName. Calling
        /// it on an existing config resets only the trigger settings.
        /// </summary>
        public void InitializeAll()
			{
			EventSource = "Výsledky";
			FailedWMsPct = 20;
			Mid1Name = "I1";
			Mid1ErrAfterCorr = 0.3;
			Mid1Err = 0.6;
			Mid2Name = "I2";
			Mid2ErrAfterCorr = 0.3;
			Mid2Err = 0.6;
			Mid3Name = "I3";
			Mid3ErrAfterCorr = 0.3;
			Mid3Err = 0.6;
			Mid4Name = "";
			Mid4ErrAfterCorr = 0.3;
			Mid4Err = 0.6;
			Mid5Name = "";
			Mid5ErrAfterCorr = 0.3;
			Mid5Err = 0.6;
			E1 = false;
			E2 = false;
			E3 = false;
			E4 = false;
			E5 = false;
			E6 = false;
			E7 = false;
			E8 = false;
			E9 = false;
			E10 = false;
			E11 = false;
			E12 = false;
			E13 = false;
			E14 = false;
			E15 = false;
			E16 = false;
			E21 = false;
			E36 = true;
			}


		#endregion

		#region IParamsProvider methods
		/// <summary>
		/// Indexes outside 0..34 throw IndexOutOfRangeException from the array access.
		/// ValidateParam calls this only after matching an index in 17..34.
		/// </summary>
		public string ParamName(int i) { return paramNames[i]; }
		/// <summary>
		/// Returns 35 while the names array is unchanged. It is the upper bound an editor should
		/// loop to.
		/// </summary>
		public int ParamsCount() { return paramNames.Length; }
		public ICollection<string> ParamValues(int i)
			{
			// Indexes 17 and above are yes/no choices; lower indexes are free text and return
			// null.
			if ( i >= 17 )
				{ return new string[] { MELSAVIA.Resources.Strings.yes, MELSAVIA.Resources.Strings.no }; }
			else
				return null;
			}
		/// <summary>
		/// Numbers are turned into text with the default ToString, and UpdateParam parses that text
		/// back through int.Parse and Utils.ParseUDouble.
		/// </summary>
		public string ToString(int i)
			{
			switch ( i )
				{
				case 0: return EventSource;
				// An FailedWMsPct of 0 shows as "0", which ValidateParam accepts again when the
				// text is written back.
				case 1: return FailedWMsPct.ToString();
				case 2: return Mid1Name;
				case 3: return Mid1ErrAfterCorr.ToString();
				case 4: return Mid1Err.ToString();
				case 5: return Mid2Name;
				case 6: return Mid2ErrAfterCorr.ToString();
				case 7: return Mid2Err.ToString();
				case 8: return Mid3Name;
				case 9: return Mid3ErrAfterCorr.ToString();
				case 10: return Mid3Err.ToString();
				case 11: return Mid4Name;
				case 12: return Mid4ErrAfterCorr.ToString();
				case 13: return Mid4Err.ToString();
				case 14: return Mid5Name;
				case 15: return Mid5ErrAfterCorr.ToString();
				case 16: return Mid5Err.ToString();
				// Gives the same localized yes and no strings that ValidateParam and UpdateParam
				// compare against, so the shown text passes validation unchanged.
				case 17: 	if (E1) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 18: 	if (E2) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 19: 	if (E3) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 20: 	if (E4) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 21: 	if (E5) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 22: 	if (E6) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 23: 	if (E7) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 24: 	if (E8) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 25: 	if (E9) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 26: 	if (E10) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 27: 	if (E11) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 28: 	if (E12) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 29: 	if (E13) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 30: 	if (E14) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 31: 	if (E15) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 32: 	if (E16) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 33: 	if (E21) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				case 34: 	if (E36) return MELSAVIA.Resources.Strings.yes; else return MELSAVIA.Resources.Strings.no;
				// Index -1 and any index outside 0..34 give a summary line, which Trigger.ToString
				// uses.
				default: return string.Format( "Name={0}, EventSource={1}, FailedWMsPct={2}, ...", Name, EventSource, FailedWMsPct );
				}
			}

		/// <summary>
		/// Every known index returns ComponentChanged even when the new value equals the old one.
		/// An unknown index returns Unknown and leaves all fields as they were.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string strValue)
			{
			switch ( i )
				{
				case 0: EventSource = strValue; return CfgUpdateFlags.ComponentChanged;
				// int.Parse throws on text that is not a number; ValidateParam is expected to run
				// first.
				case 1: FailedWMsPct = int.Parse(strValue); return CfgUpdateFlags.ComponentChanged;
				case 2: Mid1Name = strValue; return CfgUpdateFlags.ComponentChanged;
				// A failed parse comes straight from Utils.ParseUDouble. ValidateParam checks the
				// same text with Utils.TryParseUDouble beforehand.
				case 3: Mid1ErrAfterCorr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 4: Mid1Err = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 5: Mid2Name = strValue; return CfgUpdateFlags.ComponentChanged;
				case 6: Mid2ErrAfterCorr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 7: Mid2Err = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 8: Mid3Name = strValue; return CfgUpdateFlags.ComponentChanged;
				case 9: Mid3ErrAfterCorr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 10: Mid3Err = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 11: Mid4Name = strValue; return CfgUpdateFlags.ComponentChanged;
				case 12: Mid4ErrAfterCorr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 13: Mid4Err = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 14: Mid5Name = strValue; return CfgUpdateFlags.ComponentChanged;
				case 15: Mid5ErrAfterCorr = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				case 16: Mid5Err = Utils.ParseUDouble(strValue); return CfgUpdateFlags.ComponentChanged;
				// Any text other than the localized yes counts as false.
				case 17: E1 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 18: E2 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 19: E3 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 20: E4 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 21: E5 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 22: E6 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 23: E7 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 24: E8 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 25: E9 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 26: E10 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 27: E11 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 28: E12 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 29: E13 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 30: E14 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 31: E15 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 32: E16 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 33: E21 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				case 34: E36 = (strValue == MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.ComponentChanged;
				default: return CfgUpdateFlags.Unknown;
				}
			}

		/// <summary>
		/// On success the message stays empty. For a known index the only failure paths are the
		/// percentage range, a double that does not parse, and a yes/no mismatch.
		/// </summary>
		public bool ValidateParam(int i, string strValue, out string message)
			{
			message = string.Empty;
			switch ( i )
				{
				case 0: return true;
				// For example, "20" and "0" pass, while "101", "-1" and "abc" fail. The last one
				// fails because int.TryParse returns false.
				case 1:
					int nd;
					// 0 is accepted as well because it turns the check off, even though the
					// message mentions 1..100.
					if ( int.TryParse( strValue, out nd )
						 && 0 <= nd && nd <= 100 )
						{ return true; }
					message = "Percentage of failed meters is invalid, should be 1..100, 0 = off";
					return false; 
				case 2: return true;
				// The parsed value in d3 is discarded; only whether Utils.TryParseUDouble succeeds
				// decides the result. The same holds for the other limit cases below.
				case 3:
					double d3;
					if (Utils.TryParseUDouble(strValue, out d3) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				// The same check as index 3, applied to the raw limit of the first group.
				case 4:
					double d4;
					if (Utils.TryParseUDouble(strValue, out d4) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 5: return true;
				// The limit cases 6, 7, 9, 10, 12, 13, 15 and 16 each repeat the same parse test
				// with their own local variable.
				case 6:
					double d6;
					if (Utils.TryParseUDouble(strValue, out d6) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 7:
					double d7;
					if (Utils.TryParseUDouble(strValue, out d7) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 8: return true;
				case 9:
					double d9;
					if (Utils.TryParseUDouble(strValue, out d9) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 10:
					double d10;
					if (Utils.TryParseUDouble(strValue, out d10) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 11: return true;
				case 12:
					double d12;
					if (Utils.TryParseUDouble(strValue, out d12) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 13:
					double d13;
					if (Utils.TryParseUDouble(strValue, out d13) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 14: return true;
				case 15:
					double d15;
					if (Utils.TryParseUDouble(strValue, out d15) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				case 16:
					double d16;
					if (Utils.TryParseUDouble(strValue, out d16) )
						{ return true; }
					message = "relative error of MID is invalid or less then 0";
					return false;
				// All flag indexes share one comparison. On failure they fall out of the switch to
				// the shared message, which names the failing parameter.
				case 17:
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
					// Must match the localized strings exactly, the same ones that ParamValues
					// offers.
					if ( strValue == MELSAVIA.Resources.Strings.yes || strValue == MELSAVIA.Resources.Strings.no )
						{ return true; }
					// The break takes control past the switch to the message built from
					// ParamName(i).
					break;
				// Indexes below 0 or above 34 return here, before ParamName could be called with
				// an index that is out of range.
				default:
					message = "Invalid index";
					return false; 
				}
			// Reached only when a yes/no value fails the check.
			message = ParamName( i ) + " is invalid";
			return false;
			}
		#endregion

		/// <summary>
		/// Copies every one of the 35 parameter fields but none of the base fields. A field left
		/// out here would come back at its default value in a Clone result.
		/// </summary>
		private void CopyContentTo( TriggerCfg prms )
			{
			prms.EventSource = EventSource;
			prms.FailedWMsPct = FailedWMsPct;
			prms.Mid1Name = Mid1Name;
			prms.Mid1ErrAfterCorr = Mid1ErrAfterCorr;
			prms.Mid1Err = Mid1Err;
			prms.Mid2Name = Mid2Name;
			prms.Mid2ErrAfterCorr = Mid2ErrAfterCorr;
			prms.Mid2Err = Mid2Err;
			prms.Mid3Name = Mid3Name;
			prms.Mid3ErrAfterCorr = Mid3ErrAfterCorr;
			prms.Mid3Err = Mid3Err;
			prms.Mid4Name = Mid4Name;
			prms.Mid4ErrAfterCorr = Mid4ErrAfterCorr;
			prms.Mid4Err = Mid4Err;
			prms.Mid5Name = Mid5Name;
			prms.Mid5ErrAfterCorr = Mid5ErrAfterCorr;
			prms.Mid5Err = Mid5Err;
			prms.E1 = E1;
			prms.E2 = E2;
			prms.E3 = E3;
			prms.E4 = E4;
			prms.E5 = E5;
			prms.E6 = E6;
			prms.E7 = E7;
			prms.E8 = E8;
			prms.E9 = E9;
			prms.E10 = E10;
			prms.E11 = E11;
			prms.E12 = E12;
			prms.E13 = E13;
			prms.E14 = E14;
			prms.E15 = E15;
			prms.E16 = E16;
			prms.E21 = E21;
			prms.E36 = E36;
			}

        /// <summary>
        /// The copy comes from the private constructor, so InitializeAll does not run. Every
        /// parameter value comes from this instance through CopyContentTo.
        /// </summary>
        public IParamsProvider Clone()
			{
			// Copies the values into a new object; Name, Factory and the other base fields are
			// left unset.
			TriggerCfg prms = new TriggerCfg();
			CopyContentTo( prms );
            return prms;
			}

        /// <summary>
        /// Nothing to sync into a database entity; always reports success.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
            {
            // This type keeps no database entity of its own to sync, so it has nothing to write
            // back before reporting success.
            return true;
            }
        }
    }
