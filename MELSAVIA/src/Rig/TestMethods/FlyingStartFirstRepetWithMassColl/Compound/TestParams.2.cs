/*
 * Holds two test parameters, a next test volume in litres and a flag to suppress trills, and
 * exposes them by index (0 volume, 1 flag) for naming, display, validation and update. Values go
 * to and from XML through one shared serializer and are restored from a stored database entity.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using static Results.Utils;
using static MELSAVIA.UiBridge.Bridge;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Compound
{
  public class TestParams : TestParamsBase, IParamsProvider
  {
    /// <summary>
    /// Array order fixes each parameter's index, and ParamsCount returns its length, 2.
    /// </summary>
    string[] paramNames = new string[] { $"{Resources.Strings.Next_test_volume} [l]", Resources.Strings.SupressWMTrills };

    public float NextTestVolume;
    public bool SupressTrills;

    public TestParams() { }

    public TestParams(bool initialize)
    {
      if (initialize)
        InitializeAll();
    }

    public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
    {
      this.testParamsEntity = testParamsEntity;
      this.componentName = componentName;
      this.test = test;
    }

    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public override void InitializeAll()
    {
      NextTestVolume = 10;
      SupressTrills = false;
    }

    public override string ParamName(int i)
    {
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
        case 0: return NextTestVolume.ToString();
        case 1: return SupressTrills ? Resources.Strings.yes : Resources.Strings.no;
        default: return string.Empty;
      }
    }

    public CfgUpdateFlags UpdateParam(int i, string strValue)
    {
      switch (i)
      {
        case 0:
          NextTestVolume = Utils.ParseUFloat(strValue);
          break;

        case 1:
          // The flag is shown and read as the localized yes/no strings; any text other than the
          // exact yes string sets it false.
          SupressTrills = strValue.Equals(Resources.Strings.yes);
          break;

        default:
          break;
      }

      return CfgUpdateFlags.NONE;
    }

    public bool ValidateParam(int i, string strValue, out string message)
    {
      message = String.Empty;

      switch (i)
      {
        // The volume must parse via TryParseUFloat and be at least 0.1, so "0.05" falls through to
        // the generic invalid message.
        case 0:
          //Volume to the WM
          if (Utils.TryParseUFloat(strValue, out float volume) && volume >= 0.1f)
            return true;
          break;

        case 1:
          if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no))
            return true;
          break;

        // An out-of-range index gets its own message, because ParamName(i) would index past the
        // array.
        default:
          message = "Invalid index";
          return false;
      }

      message = $"{ParamName(i)} is invalid";
      return false;
    }

    /// <summary>
    /// Copies only the two values, not the entity, component name or test, so Clone yields a bare
    /// parameter set.
    /// </summary>
    private void CopyContentTo(TestParams prms)
    {
      prms.NextTestVolume = NextTestVolume;
      prms.SupressTrills = SupressTrills;
    }

    public IParamsProvider Clone()
    {
      TestParams clone = new TestParams();
      CopyContentTo(clone);
      return clone;
    }

    public override void UpdateFromDbEntity(ComponentTest dbEntity)
    {
      if (dbEntity == null)
        return;

      try
      {
        // Entity references are set only after deserialization succeeds, and a parse exception is
        // swallowed, leaving the object unchanged; if the XML yields no TestParams, the references
        // still update but the values stay.
        TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
        this.testParamsEntity = dbEntity;
        this.componentName = dbEntity.CmpntName;
        this.test = dbEntity.Test;

        if (prms != null)
          prms.CopyContentTo(this);
      }
      catch
      {
        // error ignored
      }
    }
  }
}
