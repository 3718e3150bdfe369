/*
 * Test-method component that accepts only master-meter runs and hands each execution to a new
 * FlowAdjustmentSeq, passing the inherited DebugLevel. Device-capability checks go to the same
 * sequence class, and Initialize does no work.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using Common;
using MELSAVIA.UiBridge;
using Results.Entities;
using static Results.Utils;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.ControlBoard;
using Results;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.NameOnly;

namespace MELSAVIA.Rig.TestMethods.FlowAdjustment
{
  public class Component : ComponentBase, ITestMethod
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(Component));

    public override string ToString()
    {
      return $"{ClassName}({Cfg.ToString(-1)})";
    }

    #region ITestMethod

    public bool CanTest(MetersKind meters)
    {
      return meters == MetersKind.Master;
    }

    public bool DoTransitions()
    {
      return true;
    }

    public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      return FlowAdjustmentSeq.CheckDeviceCaps(test, devices, out message);
    }

    #endregion ITestMethod

    public Component() : base() { }

    /// <summary>
    /// Logs the component's description, including its configuration rendered with ToString(-1),
    /// whenever it is built from a config.
    /// </summary>
    public Component(IComponentCfg cfg) : base(cfg) { log.Warn(ToString()); }

    public override void Initialize()
    {
      // do nothing
    }

    /// <summary>
    /// A fresh sequence per call means no sequence state carries over between repetitions; repetNr
    /// and isLastRepetition pass through unchanged.
    /// </summary>
    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      FlowAdjustmentSeq seq = new FlowAdjustmentSeq();
      return seq.Execute(test, repetNr, isLastRepetition, DebugLevel);
    }
  }
}
