/*
 * Single-meter variant of the test method that runs StandingStartMassCollectionAdvanceSeq with no
 * test parameters. As an IProcedureCameraShowAfter, it also tells the procedure which components
 * can act as its collector: any that implement IProcedureCameraCollect, such as the
 * StandingStartMassCollectionAdvanceCollect single component.
 */
using Common;
using Config.Entities;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using log4net;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.Single
{
    public class Component : ComponentBase, ITestMethod, Sequences.IProcedureCameraShowAfter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
        public bool IsSupportedCollector(Generic.IComponent component)
        {
            // A type test only; the candidate's configuration and meter kind are not checked.
            return (component is Sequences.IProcedureCameraCollect);
        }
        #region  ITestMethod

        public bool CanTest(MetersKind meters)
        {
            // Accepts only MetersKind.Single, as does the collect component.
            return (meters == MetersKind.Single);
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
        {
            return StandingStartMassCollectionAdvanceSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        #region CompoundComponentBase

        public Component()
        { }

        public Component(Generic.IComponentCfg cfg)
            : base(cfg)
        {
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr
                                  , bool isLastRepetition
                                  ) 
        {
            
            // Passes false and null. The HeatMeters variant also passes false but supplies
            // parameters from its config.
            return (new StandingStartMassCollectionAdvanceSeq()).Execute(test, repetNr, isLastRepetition, false, null, DebugLevel);
        }

        #endregion
    }
}
