/*
 * Runs the standing-start sequence for electric meters. CanTest accepts only
 * MetersKind.ElectricMeters, the device check is delegated to StandingStartSeq, and each Execute
 * call runs a new sequence without test parameters.
 */
using log4net;
using Common;
using System;
using System.Collections.Generic;

using Config.Entities;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

#pragma warning disable 1591

namespace MELSAVIA.Rig.TestMethods.StandingStart.Single
{
  public class Component: ComponentBase, ITestMethod
  {
    static readonly ILog log = LogManager.GetLogger(typeof(Component));

    public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

    #region ITestMethod Members

    public bool CanTest(MetersKind meters)
    {
      return meters == MetersKind.ElectricMeters;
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
      // This passes false as the fourth argument where the compound variant passes true, and null
      // for test parameters, since this component holds none.
      return new StandingStartSeq().Execute(test, repetNr, isLastRepetition, false, null, DebugLevel);
    }

    #endregion
  }
}
