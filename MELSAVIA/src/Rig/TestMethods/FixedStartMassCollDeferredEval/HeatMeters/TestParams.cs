/*
 * Holds the thirteen heat-meter test parameters and exposes them by index for display, validation
 * and editing. ToString, UpdateParam, ValidateParam, paramNames and CopyContentTo all use the same
 * order, 0 to 12, so adding or moving a parameter means changing all five. Values are loaded from
 * a database entity by XML deserialization and can be cloned field by field.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters
{
  public class TestParams : TestParamsBase, IParamsProvider
  {
    public float ErrorLimitLo;
    public float ErrorLimitHi;
    public bool EvaluateVolume;
    public float TempWarmLo;
    public float TempWarmHi;
    public float TempColdLo;
    public float TempColdHi;
    public bool FlowMeasuredAtHiTempPipe;
    public float DeltaTempWarm;
    public float DeltaTempCold;
    public float ChangeInTimeWarm;
    public float ChangeInTimeCold;
    public string Prompt;

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    /// <summary>
    /// Sets only FlowMeasuredAtHiTempPipe. The other fields keep their type defaults of 0, false or
    /// null.
    /// </summary>
    public override void InitializeAll()
    {
      FlowMeasuredAtHiTempPipe = false;
    }

    public override string ParamName(int i)
    {
      // Indexes the array directly, so an i outside 0 to 12 throws IndexOutOfRangeException.
      return paramNames[i];
    }

    public override int ParamsCount()
    {
      return paramNames.Length;
    }

    public override string ToString(int i)
    {
      switch (i)
      {
        case 0: return ErrorLimitLo.ToString();
        case 1: return ErrorLimitHi.ToString();
        // Booleans show as the resource yes/no strings, matching the comparisons in UpdateParam
        // and ValidateParam.
        case 2: return EvaluateVolume ? Strings.yes : Strings.no;
        case 3: return TempWarmLo.ToString();
        case 4: return TempWarmHi.ToString();
        case 5: return TempColdLo.ToString();
        case 6: return TempColdHi.ToString();
        case 7: return FlowMeasuredAtHiTempPipe ? Strings.yes : Strings.no;
        case 8: return DeltaTempWarm.ToString();
        case 9: return DeltaTempCold.ToString();
        case 10: return ChangeInTimeWarm.ToString();
        case 11: return ChangeInTimeCold.ToString();
        case 12: return Prompt;
        default: return string.Empty;
      }
    }

    public CfgUpdateFlags UpdateParam(int i, string strValue)
    {
      // Every case returns none, and an out-of-range i changes nothing. Parse results are not
      // checked here; ValidateParam checks the same parsers.
      switch (i)
      {
        case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        // Any text other than an exact, case-sensitive match of Strings.yes sets false.
        case 2: EvaluateVolume = strValue.Equals(MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.none;
        case 3: TempWarmLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        case 4: TempWarmHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        case 5: TempColdLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        case 6: TempColdHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.none;
        case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.none;
        // Indices 8 to 11 use ParseUFloat, while 0, 1 and 3 to 6 use ParseSFloat.
        case 8: DeltaTempWarm = Utils.ParseUFloat(strValue);  return CfgUpdateFlags.none;
        case 9: DeltaTempCold = Utils.ParseUFloat( strValue);  return CfgUpdateFlags.none;
        case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue);  return CfgUpdateFlags.none;
        case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue);  return CfgUpdateFlags.none;
        case 12: Prompt = strValue; return CfgUpdateFlags.none;
        default: return CfgUpdateFlags.none;
      }
    }

    public bool ValidateParam(int i, string strValue, out string message)
    {
      message = string.Empty;
      float f;
      // On success each case returns true. On failure it breaks to the shared message below. Index
      // 12 accepts any text.
      switch (i)
      {
        case 0: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 1: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 2: if (strValue.Equals(MELSAVIA.Resources.Strings.yes) || strValue.Equals(MELSAVIA.Resources.Strings.no)) return true; break;
        case 3: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 4: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 5: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 6: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
        case 7: if (strValue.Equals(MELSAVIA.Resources.Strings.yes) || strValue.Equals(MELSAVIA.Resources.Strings.no)) return true; break;
        case 8: if (Utils.TryParseUFloat(strValue, out f)) return true; break;
        case 9: if (Utils.TryParseUFloat(strValue, out f)) return true; break;
        case 10: if (Utils.TryParseUFloat(strValue, out f)) return true; break;
        case 11: if (Utils.TryParseUFloat(strValue, out f)) return true; break;
        case 12: return true;
        // Returns here so that ParamName, which would throw for this i, is never called.
        default: message = "Invalid index"; return false;
      }
      // For example, a bad value at index 8 gives "Delta T warm is invalid".
      message = ParamName(i) + " is invalid";
      return false;
    }

    /// <summary>
    /// Copies only the thirteen parameter fields, not the entity, component name or test
    /// references.
    /// </summary>
    private void CopyContentTo(TestParams prms)
    {
      prms.ErrorLimitLo = ErrorLimitLo;
      prms.ErrorLimitHi = ErrorLimitHi;
      prms.EvaluateVolume = EvaluateVolume;
      prms.TempWarmLo = TempWarmLo;
      prms.TempWarmHi = TempWarmHi;
      prms.TempColdLo = TempColdLo;
      prms.TempColdHi = TempColdHi;
      prms.FlowMeasuredAtHiTempPipe = FlowMeasuredAtHiTempPipe;
      prms.DeltaTempWarm = DeltaTempWarm;
      prms.DeltaTempCold = DeltaTempCold;
      prms.ChangeInTimeWarm = ChangeInTimeWarm;
      prms.ChangeInTimeCold = ChangeInTimeCold;
      prms.Prompt = Prompt;
    }

    public Common.IParamsProvider Clone()
    {
      // The parameterless constructor skips InitializeAll. That does no harm, because every
      // parameter is copied right after.
      TestParams prms = new TestParams();
      CopyContentTo(prms);
      return prms;
    }

    public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
    {
      // A null entity leaves both the values and the references unchanged.
      if (dbEntity == null) return;
      try
      {
        // If the XML fails to deserialize, the exception is swallowed before the references below
        // are assigned, so the object stays as it was.
        var prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
        testParamsEntity = dbEntity;
        componentName = dbEntity.CmpntName;
        test = dbEntity.Test;
        // A null result keeps the current values but still records the entity references above.
        if (prms != null)
          prms.CopyContentTo(this);
      }
      catch { }
    }

    private string[] paramNames = new string[] {
      Strings.Err_limit_neg_pct_chdr,
      Strings.Err_limit_pos_pct_chdr,
      Strings.Evaluate_volume,
      "T hi min",  // 3
      "T hi max",  // 4
      "T lo min",  // 5
      "T lo max",  // 6
      "Flow measured at high temp.pipe",// 7
      "Delta T warm",  // 8
      "Delta T cold",  // 9
      "Change in time T warm",  // 10
      "Change in time T cold",  // 11
      Strings.Prompt  // 12
    };

    public TestParams():base() // used for test method form
    { }

    public TestParams(bool initialize) : this()
    {
      if(initialize)
        InitializeAll();
    }

    /// <summary>
    /// Stores the references only. Parameter values stay at their defaults until UpdateFromDbEntity
    /// loads them.
    /// </summary>
    public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test):this()
    {
      this.testParamsEntity = testParamsEntity;
      this.componentName = componentName;
      this.test = test;
    }

    /// <summary>
    /// Built once and shared, and also returned by GetSerializer.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];
  }
}
