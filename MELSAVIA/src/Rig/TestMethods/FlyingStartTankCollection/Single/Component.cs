/*
 * Exposes the flying-start tank collection sequence as a test method for single meters. CanTest
 * accepts only MetersKind.Single, and the device check goes to the sequence's static
 * CheckDeviceCaps. Execute runs a new sequence with this config's parameters in the single slot
 * and null in the compound slot.
 */
using MELSAVIA.Rig.Generic;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using Test = Config.Entities.Test;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Single
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        /// <summary>
        /// Set only by the constructor that takes a config. It is null when that config is not this
        /// namespace's TestMethodCfg, and Execute reads TestParams from it.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod Members

        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Single;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            return FlyingStartTankCollectionSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion Members

        public Component()
            : base()
        {

        }
        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            // Logs the description at warning level; for a config named X it gives the class name
            // followed by (Name=X).
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }


        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Makes a new sequence object for each call. The fifth argument stays null because
            // CanTest admits only single meters.
            return new FlyingStartTankCollectionSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams, null, DebugLevel);
        }

    }
}
