/*
 * Parameters of an iPerl communication test step: an activity name and two flags that say whether
 * the step runs at the same time as the previous or next step. They are offered as an indexed
 * table (0 activity, 1 previous, 2 next) through ParamName, ParamValues, ToString, ValidateParam
 * and UpdateParam, so a generic editor can list, validate and write them. They are stored as XML:
 * UpdateFromDbEntity reads the entity's Parameters text and copies the fields into this instance,
 * and Clone copies them into a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
  public class iPerlCommunicationParams : TestParamsBase, IParamsProvider
  {
    #region Definitions

    public string Activity;

    public bool SimultWithPrevious;
    public bool SimultWithNext;

    #endregion Definitions

    #region Private

    /// <summary>
    /// The order of this array sets the indices used by every indexed method, and its length is
    /// ParamsCount.
    /// </summary>
    private string[] paramNames = new string[] {
      Resources.Strings.Activity, 
      Resources.Strings.Simultaneous_with_previous_step,
      Resources.Strings.Simultaneous_with_next_step,
    };

    #endregion

    #region Constructors

    public iPerlCommunicationParams() : base()
    {
    }

    /// <summary>
    /// With false, Activity stays null and both flags stay false.
    /// </summary>
    public iPerlCommunicationParams(bool initialize)
    {
      if (initialize) this.InitializeAll();
    }

    /// <summary>
    /// Only the entity, component name and test are stored here, and the parameter fields keep
    /// their type defaults.
    /// </summary>
    public iPerlCommunicationParams(ComponentTest testParamsEntity, string componentName, Test test)
    {
      this.testParamsEntity = testParamsEntity;
      this.componentName = componentName;
      this.test = test;
    }

    #endregion

    #region TestParamsBase members

    /// <summary>
    /// Serializer contains object of current class (not instance)
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(iPerlCommunicationParams) })[0];

    public override XmlSerializer GetSerializer()
    {
      return iPerlCommunicationParams.Serializer;
    }

    public override void InitializeAll()
    {
      Activity = "Read Configuration";

      SimultWithPrevious = false;
      SimultWithNext = false;
    }

    /// <summary>
    /// An index outside 0..2 throws, because it indexes the array directly.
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
    /// Index 0 returns the list of activities. Every other index, even an out-of-range one, returns
    /// the localized yes/no pair.
    /// </summary>
    public override System.Collections.Generic.ICollection<string> ParamValues(int i)
    {
      if (i == 0)
        return new List<string> {
          "Read configuration", 
          string.Format("{0} A0", "Set Test mode"),
          string.Format("{0} A4", "Set Test mode"),
          "Read calibration", 
          "Read calibration_V4", 
          "Normalize calibration factor",
          "Normalize calibration_V4",
          "Get default Q2 corrections", 
          "Read Q2 corrections", 
          "Reset Q2 correction",
          "Write default Q2 corrections", 
          "Init or read Q2 corrections",
          "Write calibration factor",
          "Write calibration_V4",
          "Write Q2 correction",
          "Write Q2 correction Alt",
          "Write Q2 correction Greece",
          "Write Q2 correction R-L",
          "Write Q2 correction L-R",
          "Write_Q2_correction_incl.-0,5..0,5%",
          "Write_Q2_correction_Alt_incl.-0,5..0,5%",
          "Write_Q2_correction_Greece_incl.-0,5..0,5%",
          "Write_Q2_correction_R-L_incl.-0,5..0,5%",
          "Write_Q2_correction_L-R_incl.-0,5..0,5%",
          "Q2 corrected from Qx", 
          "Strict Q2 error check Qx",
          "Q2 correction check ",
          "iPERL_check ",
          "Update_both_Q2_factors_Test_RL_only",
          "Update_both_Q2_factors_Test_LR_only",
          "Update Q2 corrections",
          "Conditional update of Q2 corrections",
          "Conditional update of Q2 correction R-L",
          "Conditional update of Q2 correction L-R",
          "Q2 corrected from Q2adj",
          "Q2 correction check Q2bc Q2ac",
          "Set Active mode", 
          "---", 
          "Reset 2Hz correction",
          "Write 2Hz correction", 

          "VALVANIX rework R-L",
          "VALVANIX rework L-R",

          string.Format("{0} if enabled", "Read configuration"),
          string.Format("{0} 80", "Set Test mode"),
          "iPerl_check prevWorkStep direction q2factors",
        };
      else
        return new string[] { Resources.Strings.yes, Resources.Strings.no };
    }

    public override string ToString(int i)
    {
      switch (i)
      {
        case 0:
          return Activity;
        case 1:
          return SimultWithPrevious ? Resources.Strings.yes : Resources.Strings.no;
        case 2:
          return SimultWithNext ? Resources.Strings.yes : Resources.Strings.no;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// A flag is true only when the text matches the localized yes, ignoring case. Any other text,
    /// including no, sets false, and a null text throws. Every branch reports NotDirty.
    /// </summary>
    public CfgUpdateFlags UpdateParam(int i, string strValue)
    {
      switch (i)
      {
        case 0:
          Activity = strValue;
          return CfgUpdateFlags.NotDirty;
        case 1:
          SimultWithPrevious = (strValue.ToLower().Equals(Resources.Strings.yes.ToLower())) ? true : false;
          return CfgUpdateFlags.NotDirty;
        case 2:
          SimultWithNext = (strValue.ToLower().Equals(Resources.Strings.yes.ToLower())) ? true : false;
          return CfgUpdateFlags.NotDirty;
        default:
          return CfgUpdateFlags.NotDirty;
      }
    }

    /// <summary>
    /// Flag values must match yes or no exactly, including case, although UpdateParam ignores case.
    /// Index 0 accepts any text.
    /// </summary>
    public bool ValidateParam(int i, string strValue, out string message)
    {
      message = string.Empty;
      switch (i)
      {
        case 0:
          return true;
        case 1:
        case 2:
          if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no))
            return true;
          else
          {
            message = ParamName(i) + " is invalid";
            return false;
          }
        default:
          message = "Invalid index";
          return false;
      }
    }

    /// <summary>
    /// Copies only the three parameter values, not the entity, component name or test.
    /// </summary>
    private void CopyContentTo(iPerlCommunicationParams prms)
    {
      prms.Activity = this.Activity;

      prms.SimultWithPrevious = this.SimultWithPrevious;
      prms.SimultWithNext = this.SimultWithNext;
    }

    /// <summary>
    /// The copy has no database entity, component name or test attached.
    /// </summary>
    public IParamsProvider Clone()
    {
      iPerlCommunicationParams prms = new iPerlCommunicationParams();
      CopyContentTo(prms);
      return prms;
    }

    /// <summary>
    /// A null entity is ignored. The entity references are updated only when deserialization
    /// succeeds. Any exception, for example from malformed XML or a null Parameters text, is
    /// swallowed and leaves the instance unchanged.
    /// </summary>
    public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
    {
      if (dbEntity == null) return;

      try
      {
        iPerlCommunicationParams prms = iPerlCommunicationParams.Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as iPerlCommunicationParams;
        this.testParamsEntity = dbEntity;
        this.componentName = dbEntity.CmpntName;
        this.test = dbEntity.Test;
        // If the XML holds another type, the references are still updated but the parameter values
        // stay as they were.
        if (prms != null) prms.CopyContentTo(this);
      }
      catch { /*ignore exception*/ }
    }

    #endregion TestParamsBase members
  } // end of class iPerlCommunicationParams : TestParamsBase,
}
