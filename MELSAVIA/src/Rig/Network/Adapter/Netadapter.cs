/*
 * Represents a network adapter component whose address data is read at initialization. The
 * configured Description selects the adapter from AdapterInfo after a refresh, and its IP address,
 * netmask and broadcast address are cached in fields for the read-only properties. Until
 * Initialize has run, those properties return null.
 */
using System;
using System.Net;
using MELSAVIA.Rig.GenericDevices;
using log4net;

namespace MELSAVIA.Rig.Network.Adapter
{
	public class Netadapter : ComponentBase, INetworkAdapter, Generic.IComponent
	{
        public override string ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}


		public IPAddress IPAddress { get { return ipAddress; } }
		public IPAddress NetMask { get { return netMask; } }
		public IPAddress BroadcastAddress { get { return broadcastAddress; } }


		private readonly NetadapterCfg netadapterCfg;
		private IPAddress ipAddress;
		private IPAddress netMask;
		private IPAddress broadcastAddress;
		private static readonly ILog log = LogManager.GetLogger(typeof(Netadapter));


		/// <summary>
		/// Leaves the config null; Factory.DummyComponent uses this constructor.
		/// </summary>
		public Netadapter()
		{
		}


		public Netadapter(Generic.IComponentCfg cfg)
			: base(cfg)
		{
			this.netadapterCfg = cfg as NetadapterCfg;
			log.Warn(ToString());
		}


		public override void Initialize()
		{
			// The adapter list is refreshed before the lookup so that GetNetAdapter searches
			// current adapter data.
			AdapterInfo.RefreshNetAdaptersInfo();
			AdapterInfo adapterInfo = AdapterInfo.GetNetAdapter(netadapterCfg.Description);
			this.ipAddress = adapterInfo.IPAddress;
			this.netMask = adapterInfo.NetMask;
			this.broadcastAddress = adapterInfo.GetBroadcastAddress();
		}
	}
}
