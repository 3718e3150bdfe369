/*
 * An XML-serialized configuration for the pulses test method, created by the factory or loaded
 * from a database entity through the shared Serializer. TestParams is excluded from this XML and
 * is rebuilt as new TestParams(true) by the private constructor that the named constructor chains
 * to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
  public class TestMethodCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// Built once and shared as a static field. The factory uses it to load configurations from
    /// database entities.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[1]
    {
      typeof (TestMethodCfg)
    })[0];
    [XmlIgnore]
    public TestParams TestParams;

    public override XmlSerializer GetSerializer() => TestMethodCfg.Serializer;

    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
      return (IComponentCfgCtrl) new TestMethodCfgCtrl();
    }

    /// <summary>
    /// Returns this instance's own TestParams, while CreateTestParamsProvider returns a fresh
    /// default object on each call.
    /// </summary>
    public override IParamsProvider GetRuntimeTestParamsProvider() => (IParamsProvider) this.TestParams;

    public override IParamsProvider CreateTestParamsProvider() => (IParamsProvider) new TestParams(true);

    public override IParamsProvider GetUITestParamsProvider(Test test)
    {
      // UI parameters are offered only for tests whose Method equals this configuration's Name;
      // any other test gets null.
      return !(test.Method == this.Name) ? (IParamsProvider) null : base.GetUITestParamsProvider(test);
    }

    private TestMethodCfg() => this.TestParams = new TestParams(true);

    public TestMethodCfg(string name, IComponentFactory factory)
      : this()
    {
      this.Name = name;
      this.ParentName = string.Empty;
      this.Factory = factory;
    }

    public string ToString(int i) => string.Format("Name={0}", this.Name);
  }
}
