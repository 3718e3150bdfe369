/*
 * Runs the FixedStartMassCollDeferredEval sequence as a two-pass test method for compound meters.
 * Execute creates a new sequence object and runs the first pass. It keeps the intermediate data
 * that pass outputs in a field, which the IntermediateData property exposes. Execute2ndPass runs
 * another new sequence object on whatever data the caller hands back.
 */
using log4net;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Compound
{
  public class Component : ComponentBase, ITestMethodWith2ndPass
  {
    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    public bool CanTest(MetersKind meters)
    {
      // Accepts only compound meters. The HeatMeters and Single variants accept heat and none.
      return meters == MetersKind.compound;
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

    public Component(IComponentCfg cfg) : base(cfg)
    {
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
      // Passes true for the flag after isLastRepetition, where the Single and HeatMeters variants
      // pass false, and passes no test params. Each call overwrites the stored intermediate data.
      return new FixedStartMassCollDeferredEvalSeq().Execute(test, repetNr, isLastRepetition, true, null, DebugLevel, out intermediateData);
    }

    public IList<Event> Execute2ndPass(Test test, int repetNr, object data)
    {
      // The as cast turns data of any other type into null instead of throwing.
      return new FixedStartMassCollDeferredEvalSeq().Execute2ndPass(test, repetNr, data as IntermediateData);
    }

    private readonly static ILog log = LogManager.GetLogger(typeof(Component));
  }
}
