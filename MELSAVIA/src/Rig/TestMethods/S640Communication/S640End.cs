/*
 * Wraps the End activity of S640CommSeq as a test method for industrial meters only. It can run
 * alongside the following method when its config's SimultWithEvacuation is set, and never
 * alongside the previous one. Each execution is delegated to a new S640CommSeq with the End
 * activity and the config's process parameters.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640End : ComponentBase, ISimultTestMethod, ITestMethod, IComponent
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(S640End));

        private readonly S640EndCfg myCfg;

        public override string ToString()
        {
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

        public bool SimultWithPrevious => false;
        public bool SimultWithNext => myCfg.SimultWithEvacuation;

        public S640End() { }
        public S640End(IComponentCfg cfg) : base(cfg)
        {
            // The parameterless constructor and a cfg of another type both leave myCfg null, while
            // SimultWithNext and Execute read it.
            myCfg = cfg as S640EndCfg;
        }

        public override void Initialize()
        {
            // Creates the log directory on initialization if it does not exist yet.
            if (!System.IO.Directory.Exists(@"C:\MELSAVIA\SirtLog\"))
                System.IO.Directory.CreateDirectory(@"C:\MELSAVIA\SirtLog\");

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            return new S640CommSeq().Execute(test, repetNr, S640Activity.End, myCfg, myCfg.ProcParams);
        }
    }
}
