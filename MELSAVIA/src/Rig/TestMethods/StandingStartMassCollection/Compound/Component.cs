/*
 * Adapts the standing-start mass-collection sequence to the test-method contract for meters of
 * kind КомбинированныеСчетчики. Each Execute call builds a fresh StandingStartMassCollectionSeq.
 * It forwards the test, the repetition number and the last-repetition flag, with true as the
 * fourth argument and null for test parameters. Device checks go to the sequence's static
 * CheckDeviceCaps. The config-taking constructor logs the instance description at warning level.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Compound
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        #region IComponent Members

        public Component() { }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Runs only after base(cfg) has finished, so ToString builds its ClassName(...) text
            // from the config the base received.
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
            return (meters == Common.MetersKind.КомбинированныеСчетчики);
        }

        /// <summary>
        /// Выполнение теста
        /// </summary>
        /// <param name="test">       Объект теста. Содержит начальные данные для теста.</param>
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            var testCase = new StandingStartMassCollectionSeq();
            return testCase.Execute(test, repetNr, isLastRepetition, true, null, DebugLevel);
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
