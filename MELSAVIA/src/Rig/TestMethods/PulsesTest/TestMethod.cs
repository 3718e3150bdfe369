/*
 * A test-method component that accepts only mechanical meters and always reports its device
 * capability check as failed. Each Execute call builds a new PulseOutputsTestSeq and passes it the
 * configured TestParams and the component's DebugLevel.
 */
using log4net;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
  public class TestMethod : ComponentBase, ITestMethod, IComponent
  {
    /// <summary>
    /// Stays null after the parameterless constructor, and also when cfg is not a TestMethodCfg.
    /// </summary>
    private readonly TestMethodCfg testMethodCfg = (TestMethodCfg) null;
    private static readonly ILog log = LogManager.GetLogger(typeof (TestMethod));

    public override string ToString()
    {
      return string.Format("{0}({1})", this.ClassName, this.Cfg.ToString(-1));
    }

    public bool CanTest(MetersKind meters) => meters == MetersKind.Mechanical;

    public bool DoTransitions() => true;

    public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      message = string.Format("{0}: CheckDeviceCaps() is not implemented yet", this.Name);
      return false;
    }

    public TestMethod()
    {
    }

    public TestMethod(IComponentCfg cfg)
      : base(cfg)
    {
      this.testMethodCfg = cfg as TestMethodCfg;
      TestMethod.log.Warn(this.ToString());
    }

    public override void Initialize()
    {
    }

    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      // A new sequence for each repetition means its form and operations never carry over between
      // calls.
      return (IList<Event>) new PulseOutputsTestSeq().Execute(test, repetNr, isLastRepetition, this.testMethodCfg.TestParams, this.DebugLevel);
    }
  }
}
