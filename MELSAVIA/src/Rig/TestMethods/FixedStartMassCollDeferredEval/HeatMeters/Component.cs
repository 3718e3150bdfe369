/*
 * Heat-meter variant of the two-pass sequence component. Unlike the compound and single variants,
 * it keeps its own TestMethodCfg and hands that config's TestParams to the first pass. Execute
 * stores the pass's intermediate data for the IntermediateData property. Execute2ndPass works only
 * on the data passed to it.
 */
using log4net;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters
{
  public class Component : ComponentBase, ITestMethodWith2ndPass
  {
    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    public bool CanTest(MetersKind meters)
    {
      // Accepts only heat meters.
      return meters == MetersKind.heat;
    }

    public bool DoTransitions()
    {
      return true;
    }

    public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      return FixedStartMassCollDeferredEvalSeq.CheckDeviceCaps(test, devices, out message);
    }

    public Component():base()
    {  // used for component list in method form
    }

    private readonly TestMethodCfg testMethodCfg;
    public Component(IComponentCfg cfg) : base(cfg)
    {
      // Null when cfg is not a HeatMeters TestMethodCfg. Execute then throws when it reads
      // TestParams, so this constructor needs that config type.
      testMethodCfg = cfg as TestMethodCfg;
      log.Warn(ToString());
    }

    public override void Initialize()
    {
    }

    private IntermediateData intermediateData;
    public object IntermediateData
    {
      get 
      {
        return intermediateData;
      }
    }

    public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
    {
      // Passes false as the flag and the configured params, so parameter edits made on the config
      // reach the sequence at execution time.
      return new FixedStartMassCollDeferredEvalSeq().Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel, out intermediateData);
    }

    public IList<Event> Execute2ndPass(Test test, int repetNr, object data)
    {
      return new FixedStartMassCollDeferredEvalSeq().Execute2ndPass(test, repetNr, data as IntermediateData);
    }

    private readonly static ILog log = LogManager.GetLogger(typeof(Component));
  }
}
