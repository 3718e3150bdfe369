/*
 * Component that exposes the configured FTP directory through IFTPAdapter. Path is null until
 * Initialize copies it from the config, so later config edits show only after Initialize runs
 * again.
 */
using Common;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Network.AdapterFTP
{
	public class NetFtpAdapter : ComponentBase, IFTPAdapter
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(NetFtpAdapter));
		private readonly NetFtpadapterCfg netFtpadapterCfg;

		private string path;

		public NetFtpAdapter() { }

		public NetFtpAdapter(IComponentCfg cfg) : base(cfg)
		{
			netFtpadapterCfg = cfg as NetFtpadapterCfg;
			log.Warn(ToString());
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public string Path { get { return path; } }

		public override void Initialize()
		{
			this.path = netFtpadapterCfg.Path;
		}
	}
}
