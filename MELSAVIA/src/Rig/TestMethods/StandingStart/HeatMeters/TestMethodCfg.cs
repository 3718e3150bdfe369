/*
 * Holds the heat-meter standing-start method's configuration: its name, its factory and a
 * TestParams instance that is left out of the XML. The config is serialized through a shared
 * XmlSerializer, and it supplies an editor control and params providers for runtime and UI.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters
{
  public class TestMethodCfg : ComponentCfgBase, IComponentCfg
  {
    [XmlIgnore]
    public TestParams TestParams;

    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

    public override XmlSerializer GetSerializer()
    { return Serializer; }

    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
    { return new TestMethodCfgCtrl(); }

    public override IParamsProvider GetRuntimeTestParamsProvider()
    { return TestParams; }

    public override IParamsProvider CreateTestParamsProvider()
    { return new TestParams(true); }

    public override IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
    {
      // Only tests whose Method equals this config's Name get a UI params provider; all other
      // tests get null.
      if (test.Method != Name) return null;
      return base.GetUITestParamsProvider(test);
    }

    private TestMethodCfg() 
    {
      // The public constructor chains here, so every instance starts with a non-null, initialized
      // TestParams.
      TestParams = new TestParams(true);
    }

    public TestMethodCfg(string name, IComponentFactory factory) : this()
    {
      this.Name = name;
      this.Factory = factory;
      ParentName = string.Empty;
    }

    #region Overriden methods


    public string ToString(int i)
    { return string.Format("Name={0}", this.Name); }

    #endregion
  }
}
