/*
 * Component that holds the REST endpoint path. The config passed in at construction supplies Path,
 * and Initialize copies it into the field that ApiMessageOp reads when it builds its request.
 */
using log4net;
using Results;
using System.IO;
using System.Net.Http;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network.RestAPI.facade;

namespace MELSAVIA.Rig.Network.RestAPI
{
    public class RestAPIAdapter : ComponentBase, IRestAPIAdapter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RestAPIAdapter));

        private readonly RestAPIadapterCfg restApIadapterCfg;

        private string path;


        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, this.Cfg.ToString(-1));
        }

        public string Path { get => path;  }


        public RestAPIAdapter()
        {
        }

        public RestAPIAdapter(IComponentCfg cfg) : base(cfg)
        {
           // The as cast leaves the field null if cfg is another config type.
           restApIadapterCfg = cfg as RestAPIadapterCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            // Until this runs, Path returns null, so Initialize has to run before an operation
            // reads Path.
            path = restApIadapterCfg.Path;
        }

    }
}
