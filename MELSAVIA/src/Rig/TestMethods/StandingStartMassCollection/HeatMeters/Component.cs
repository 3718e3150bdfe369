/*
 * Adapts the standing-start mass-collection sequence to the test-method contract for meters of
 * kind Теплосчетчики. Unlike the other variants, it keeps the config typed as TestMethodCfg.
 * Execute builds a fresh StandingStartMassCollectionSeq and hands it that config's TestParams
 * object, with false as the fourth argument. Device checks go to the sequence's static
 * CheckDeviceCaps.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        private readonly TestMethodCfg testMethodCfg;

        #region IComponent Members

        public Component() { }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // The as cast leaves testMethodCfg null when cfg is of another type, and the
            // parameterless constructor never sets it. Execute therefore needs a component built
            // from a TestMethodCfg.
            this.testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        #endregion

        #region ITestMethod Members

        /// <summary>
        /// Может ли обрабатывать этот тип счетчиков
        /// </summary>
        public bool CanTest(Common.MetersKind meters)
        {
            // Any other meter kind yields false.
            return (meters == Common.MetersKind.Теплосчетчики);
        }

        /// <summary>
        /// Выполнение теста
        /// </summary>
        /// <param name="test">       Объект теста. Содержит начальные данные для теста.</param>
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            var testCase = new StandingStartMassCollectionSeq();
            return testCase.Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel);
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return StandingStartMassCollectionSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }
    }
}
