/*
 * Runs the FixedStartMassCollDeferredEval sequence as a two-pass test method for tests without
 * meters. Execute runs the first pass on a new sequence object and stores its intermediate data
 * for the IntermediateData property. Execute2ndPass runs a new sequence object on the data the
 * caller passes back.
 */
using log4net;
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Single
{
  public class Component : ComponentBase, ITestMethodWith2ndPass
  {
    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    public bool CanTest(MetersKind meters)
    {
      // Accepts only MetersKind.none, unlike the compound and heat variants.
      return meters == MetersKind.none;
    }

    public bool DoTransitions()
    {
      return true;
    }

    public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      return FixedStartMassCollDeferredEvalSeq.CheckDeviceCaps(test, devices, out message);
    }

    public Component() : base()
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
      // Passes false as the flag and no test params, and overwrites the stored intermediate data
      // on each call.
      return new FixedStartMassCollDeferredEvalSeq().Execute(test, repetNr, isLastRepetition, false, null, DebugLevel, out intermediateData);
    }

    public IList<Event> Execute2ndPass(Test test, int repetNr, object data)
    {
      // Data of any other type reaches the sequence as null because of the as cast.
      return new FixedStartMassCollDeferredEvalSeq().Execute2ndPass(test, repetNr, data as IntermediateData);
    }

    private readonly static ILog log = LogManager.GetLogger(typeof(Component));
  }
}
