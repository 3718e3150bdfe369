/*
 * Adapts the standing-start mass-collection sequence to the test-method contract for meters of
 * kind Электроэнергии. Each Execute call builds a fresh StandingStartMassCollectionSeq and
 * forwards the test, the repetition number and the last-repetition flag. It passes false as the
 * fourth argument and null for test parameters, so no per-method parameters reach the sequence.
 * Device checks go to the sequence's static CheckDeviceCaps.
 */
using System;
using System.Collections.Generic;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Single
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        #region IComponent Members

        public Component() { }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Runs only after base(cfg) has finished, so the warning-level log shows the
            // ClassName(...) text built from that config.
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
            return (meters == Common.MetersKind.Электроэнергии);
        }

        /// <summary>
        /// Выполнение теста
        /// </summary>
        /// <param name="test">Объект теста. Содержит начальные данные для теста.</param>
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            var testCase = new StandingStartMassCollectionSeq();
            return testCase.Execute(test, repetNr, isLastRepetition, false, null, DebugLevel);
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
