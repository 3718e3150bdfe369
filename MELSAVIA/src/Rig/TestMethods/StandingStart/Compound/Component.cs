/*
 * Plugs the standing-start sequence into the test-method framework for compound meters. The
 * factory builds this component, and CanTest accepts only MetersKind.CompoundMeters. Both the
 * device check and Execute hand off to StandingStartSeq, and no per-component test parameters are
 * kept.
 */
using System.Collections.Generic;
using Common;
using log4net;

using Config.Entities;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

#pragma warning disable 1591

namespace MELSAVIA.Rig.TestMethods.StandingStart.Compound
{
  public class Component: ComponentBase, ITestMethod
  {
    static readonly ILog log = LogManager.GetLogger(typeof(Component));

    public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

    #region ITestMethod Members

    public bool CanTest(MetersKind meters)
    {
      return meters == MetersKind.CompoundMeters;
    }

    public bool DoTransitions()
    {
      return true;
    }

    public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      return StandingStartSeq.CheckDeviceCaps(test, devices, out message);
    }

    #endregion

    #region Constructors

    public Component() {}

    public Component(IComponentCfg cfg) : base(cfg)
    { log.Warn(ToString()); }

    #endregion Constructors

    public override void Initialize()
    { }

    #region ITestMethod Members


    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      // Each repetition gets a new StandingStartSeq. Unlike the single-meter variant, this passes
      // true as the fourth argument, and null for test parameters.
      return new StandingStartSeq().Execute(test, repetNr, isLastRepetition, true, null, DebugLevel);
    }

    #endregion
  }
}
