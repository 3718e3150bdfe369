/*
 * Runs a separate sequence, StandingStartMassCollWODirSeq, for electric meters, with both the
 * device check and Execute delegating to it. CanTest accepts only MetersKind.ElectricMeters, the
 * same kind as the single standing-start method.
 */
using System.Collections.Generic;
using Common;
using log4net;

using Config.Entities;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

#pragma warning disable 1591

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollWODiv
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
      return StandingStartMassCollWODirSeq.CheckDeviceCaps(test, devices, out message);
    }

    #endregion

    #region Constructors

    public Component() {}

    /// <summary>
    /// Logs the component at warn level each time one is built from a config.
    /// </summary>
    public Component(IComponentCfg cfg) : base(cfg)
    { log.Warn(ToString()); }

    #endregion Constructors

    public override void Initialize()
    { }

    #region ITestMethod Members


    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      // Each repetition gets a new sequence object. Unlike StandingStartSeq, this call takes no
      // flag or parameter arguments, only the debug level.
      return new StandingStartMassCollWODirSeq().Execute(test, repetNr, isLastRepetition, DebugLevel);
    }

    #endregion
  }
}
