/*
 * Wraps the Start activity of S640CommSeq as a test method for industrial meters only. It can run
 * alongside the previous method when its config's SimultWithPurging is set, and never alongside
 * the next one. Each execution runs a new S640CommSeq with the Start activity and the config's
 * process parameters.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640Start : ComponentBase, ISimultTestMethod, ITestMethod, IComponent
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(S640Start));

        private readonly S640StartCfg myCfg;

        public override string ToString()
        {
            // If Cfg is this component's S640StartCfg, the index -1 matches no case there and
            // selects its one-line summary of the name and file exchange settings.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
        public bool CanTest(Common.MetersKind meters)
        {
            return meters == Common.MetersKind.IndustrialMeters;
        }
        public bool DoTransitions()
        {
            return false;
        }
        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool SimultWithPrevious => myCfg.SimultWithPurging;
        public bool SimultWithNext => false;

        public S640Start() { }
        public S640Start(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as S640StartCfg;
        }

        public override void Initialize()
        {
            if (!System.IO.Directory.Exists(@"C:\MELSAVIA\SirtLog\"))
                System.IO.Directory.CreateDirectory(@"C:\MELSAVIA\SirtLog\");

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            return new S640CommSeq().Execute(test, repetNr, S640Activity.Start, myCfg, myCfg.ProcParams);
        }
    }
}
