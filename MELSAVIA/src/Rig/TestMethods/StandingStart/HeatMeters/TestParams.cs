/*
 * Holds the thirteen heat-meter standing-start parameters and exposes them by index: ParamName
 * gives the label, ToString the current text, ValidateParam checks input and UpdateParam stores
 * it. Indices 0 to 12 map to the same field in all four methods and in paramNames, so adding a
 * parameter means extending each of them and CopyContentTo. Values are persisted as XML through
 * the static Serializer. UpdateFromDbEntity restores them by deserializing into a temporary object
 * and copying its fields over this one.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Common;

using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
#pragma warning disable 1591

namespace MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters
{
  public class TestParams: TestParamsBase, IParamsProvider, ITestParams
  {
    static public XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

    /// <summary>
    /// These are the labels by index, and the array length is what ParamsCount returns, so it must
    /// stay in step with the switch cases. Because the array is private, the XmlSerializer skips it
    /// and writes only the public fields below.
    /// </summary>
    string[] paramNames = { Strings.Err_limit_neg_pct_chdr,
                            Strings.Err_limit_pos_pct_chdr,
                            Strings.Evaluate_volume,
                            "T hi min",
                            "T hi max",
                            "T lo min",
                            "T lo max",
                            "Flow measured at high temp.pipe",
                            "Delta T warm",
                            "Delta T cold",
                            "Change in time T warm",
                            "Change in time T cold",
                            Strings.Prompt};

    #region Data

    public float ErrorLimitLo;        // must be negative
    public float ErrorLimitHi;        // must be positive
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

    #endregion

    #region IParamsProvider Members

    public override XmlSerializer GetSerializer()
    { return Serializer; }

    /// <summary>
    /// Only FlowMeasuredAtHiTempPipe is set; every other field is left as it is.
    /// </summary>
    public override void InitializeAll()
    {
      FlowMeasuredAtHiTempPipe = false;
    }


    public override String ParamName(int i)
    {
      // An i outside 0..12 throws IndexOutOfRangeException here, whereas ToString and UpdateParam
      // fall back to a default.
      return paramNames[i];
    }


    public override Int32 ParamsCount()
    {
      return paramNames.Length;
    }


    public override String ToString(Int32 i)
    {
      switch (i)
      {
        case 0: return ErrorLimitLo.ToString();
        case 1: return ErrorLimitHi.ToString();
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

        default: return String.Empty;
      }
    }


    public CfgUpdateFlags UpdateParam(Int32 i, String strValue)
    {
      switch (i)
      {
        case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        // Any text other than exactly Strings.yes, including Strings.no or a typo, stores false.
        // ValidateParam is the step that rejects other text.
        case 2: EvaluateVolume = strValue.Equals(Strings.yes); return CfgUpdateFlags.None;
        case 3: TempWarmLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        case 4: TempWarmHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        case 5: TempColdLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        case 6: TempColdHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
        case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes); return CfgUpdateFlags.None;
        case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
        case 9: DeltaTempCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
        case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
        case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
        case 12: Prompt = strValue; return CfgUpdateFlags.None;

        // An unknown index changes nothing. Every case returns None, so no edit asks for a
        // restart.
        default: return CfgUpdateFlags.None;
      }
    }


    public bool ValidateParam(Int32 i, String strValue, out String message)
    {
      // Cases 0-1 and 3-6 accept what TryParseSFloat accepts, cases 8-11 what TryParseUFloat
      // accepts, cases 2 and 7 only the exact yes or no strings, and case 12 any text. A failed
      // check falls out of the switch to a message built from the label; for example, index 8 with
      // bad text gives "Delta T warm is invalid".
      message = String.Empty;

      switch (i)
      {
        case 0:
        case 1:
        case 3:
        case 4:
        case 5:
        case 6:
          {
            float val;
            if (Utils.TryParseSFloat(strValue, out val)) 
              return true; 
            break;
          }
        case 2:
        case 7:
          {
            if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no)) 
              return true; 
            break;
          }
        case 8:
        case 9:
        case 10:
        case 11:
          {
            float val;
            if (Utils.TryParseUFloat(strValue, out val)) 
              return true; 
            break;
          }
        case 12:
          {
              return true;
          }
        default: 
          // An out-of-range index returns here, before the label lookup, which would throw for
          // that index.
          message = "Invalid index"; 
          return false;
      }

      message = this.ParamName(i) + " is invalid";
      return false;
    }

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


    public IParamsProvider Clone()
    {
      // The parameterless constructor skips InitializeAll. CopyContentTo then sets all thirteen
      // data fields, but not the entity, component name or test.
      TestParams rslt = new TestParams();
      CopyContentTo(rslt);
      return rslt;
    }

    public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
    {
      // A null entity leaves the object unchanged.
      if (dbEntity == null)
        return;

      try
      {
        // If Parameters is null or not valid XML, the exception is swallowed below before the
        // entity, name and test are recorded, so the object keeps all its previous state.
        TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
        testParamsEntity = dbEntity;
        componentName = dbEntity.CmpntName;
        test = dbEntity.Test;
        if(prms != null)
          prms.CopyContentTo(this);
      }
      catch
      {}
    }
    #endregion

    public TestParams() { }
    public TestParams(bool initialize)
    {
      if (initialize)
        InitializeAll();
    }

    public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
    { 
      this.testParamsEntity = testParamsEntity;
      this.componentName = componentName;
      this.test = test;
    }
  }
}
