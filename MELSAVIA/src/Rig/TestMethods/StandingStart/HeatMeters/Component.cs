/*
 * Runs the standing-start sequence for heat meters, while the device check is delegated to
 * StandingStartSeq unchanged. Unlike the other variants, it keeps its config's TestParams and
 * hands them to the sequence on each Execute, so values edited through TestParams reach the
 * sequence.
 */
using log4net;
using Common;
using System.Collections.Generic;

using Config.Entities;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

#pragma warning disable 1591

namespace MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters
{
  public class Component: ComponentBase, ITestMethod
  {
    static readonly ILog log = LogManager.GetLogger(typeof(Component));

    private readonly TestMethodCfg testMethodCfg;

    public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

    #region ITestMethod Members

    public bool CanTest(MetersKind meters)
    {
      return meters == MetersKind.HeatMeters;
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
    {
      // This is null when cfg is not this namespace's TestMethodCfg, and the parameterless
      // constructor leaves it null too. Execute dereferences it, so Execute needs a component
      // built from a HeatMeters config.
      testMethodCfg = cfg as TestMethodCfg;
      log.Warn(ToString());
    }

    #endregion Constructors

    public override void Initialize()
    { }

    #region ITestMethod Members


    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      return new StandingStartSeq().Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel);
    }

    #endregion
  }
}
