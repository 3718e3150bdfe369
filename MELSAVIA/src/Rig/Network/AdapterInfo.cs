/*
 * Enumerates the machine's network interfaces into a lazily built static list of description,
 * address and mask entries, and picks adapters from it by description, by loopback address or as a
 * default. NetAdapters fills the list on first access through RefreshNetAdaptersInfo, and
 * LoopbackAdapter, DefaultAdapter and GetNetAdapter all read that cached list, so interface
 * changes appear only after another refresh. Each entry holds one unicast address, so an interface
 * with several addresses yields several entries that share one description.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Web;
using log4net;

namespace MELSAVIA.Rig.Network
{
	/// <summary>
	/// Network adapter info.
	/// </summary>
	public class AdapterInfo
	{
		public string Description;
		public IPAddress IPAddress;
		/// <summary>
		/// Set only from IPv4Mask during a refresh; it stays null for addresses without an IPv4
		/// mask and for interfaces that have no unicast address.
		/// </summary>
		public IPAddress NetMask;

		public AdapterInfo(string description)
		{
			this.Description = description;
		}

		/// <summary>
		/// Get IP broadcast address.
		/// </summary>
		/// <returns></returns>
		public IPAddress GetBroadcastAddress()
		{
			return GetBroadcastAddress(this.IPAddress, this.NetMask);
		}

		/// <summary>
		/// Get IP broadcast address for the given IP address and subnet mask.
		/// </summary>
		/// <param name="ipAddress"></param>
		/// <param name="netMask"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentException">IP address and subnet mask do not match</exception>
		public static IPAddress GetBroadcastAddress(IPAddress ipAddress, IPAddress netMask)
		{
			var IPBytes = ipAddress.GetAddressBytes();
			var maskBytes = netMask.GetAddressBytes();

			if (IPBytes.Length != maskBytes.Length) throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

			var broadcastAddress = new byte[IPBytes.Length];
			for (var i = 0; i < broadcastAddress.Length; i++) broadcastAddress[i] = (byte)((IPBytes[i] & maskBytes[i]) | maskBytes[i] ^ 0xff);

			return new IPAddress(broadcastAddress);
		}


		/// <summary>
		/// Net adapters.
		/// </summary>
		public static List<AdapterInfo> NetAdapters
		{
			get
			{
				if (netAdapters == null) RefreshNetAdaptersInfo();
				return netAdapters;
			}
		} // NetAdapters
		private static List<AdapterInfo> netAdapters;


		/// <summary>
		/// RefreshNetAdaptersInfo.
		/// </summary>
		public static void RefreshNetAdaptersInfo()
		{
			// Reuses the existing list instance, so a list obtained earlier from NetAdapters
			// reflects the refresh.
			if (netAdapters == null) netAdapters = new List<AdapterInfo>();
			else netAdapters.Clear();

			NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
			foreach (NetworkInterface adapter in adapters)
			{
				// Every interface gets an entry even when it has no unicast addresses; that entry
				// keeps a null address and mask.
				AdapterInfo localAdapterAddress = new AdapterInfo(adapter.Description);
				netAdapters.Add(localAdapterAddress);

				IPInterfaceProperties ipInterfaceProperties = adapter.GetIPProperties();
				if (ipInterfaceProperties == null) continue;

				UnicastIPAddressInformationCollection uniCast = ipInterfaceProperties.UnicastAddresses;
				if (uniCast == null) continue;

				foreach (UnicastIPAddressInformation uni in uniCast)
				{
					if (localAdapterAddress == null)
					{
						localAdapterAddress = new AdapterInfo(adapter.Description);
						netAdapters.Add(localAdapterAddress);
					}
					localAdapterAddress.IPAddress = uni.Address;
					if (uni.IPv4Mask != null) localAdapterAddress.NetMask = uni.IPv4Mask;
					// Clearing the reference makes the next unicast address of the same interface
					// create and add a new entry.
					localAdapterAddress = null;
				} // next unicast
			} // next adapter
		} // RefreshNetAdaptersInfo()


		/// <summary>
		/// Loopback adapter.
		/// </summary>
		public static AdapterInfo LoopbackAdapter
		{
			get
			{
				foreach (AdapterInfo net in NetAdapters)
					if (net.IPAddress != null && net.IPAddress.Equals(IPAddress.Loopback)) return net;
				return null;
			}
		} // LoopbackAdapter


		/// <summary>
		/// Default adapter.
		/// </summary>
		public static AdapterInfo DefaultAdapter
		{
			get
			{
				List<AdapterInfo> adapters = NetAdapters;
				AdapterInfo unbindedAdapter = null;
				foreach (AdapterInfo adapter in adapters)
				{
					if (adapter.IPAddress == null || !adapter.IPAddress.Equals(IPAddress.Loopback))
					{
						if (adapter.IPAddress != null) return adapter; else if (unbindedAdapter == null) unbindedAdapter = adapter;
					} // not loopback
				} // next adapter
				if (unbindedAdapter != null) return unbindedAdapter; else return LoopbackAdapter;
			}
		} // DefaultAdapter


		/// <summary>
		/// Get network adapter info by description.
		/// </summary>
		/// <param name="description"></param>
		/// <returns></returns>
		public static AdapterInfo GetNetAdapter(string description)
		{
			foreach (AdapterInfo net in NetAdapters)
			{
				// Returns only an IPv4, non-loopback entry that has a mask and an exact
				// description match. Otherwise the result comes from DefaultAdapter, which may
				// belong to another interface or have no address.
				if (net.Description != description) continue;
				if (net.IPAddress == null) continue;
				if (net.IPAddress.AddressFamily == AddressFamily.InterNetworkV6) continue;
				if (net.IPAddress.Equals(IPAddress.Loopback)) continue;
				if (net.NetMask == null) continue;
				return net;
			}
			return DefaultAdapter;
		}  // GetNetAdapter


		/// <summary>
		/// Urls the path encode.
		/// </summary>
		/// <param name="pathToEncode">The path encode.</param>
		/// <returns></returns>
		public static String UrlPathEncode(string pathToEncode)
		{
			StringBuilder sb = new StringBuilder(pathToEncode.Length * 3);
			sb.Append(pathToEncode);
			// '%' is escaped first so the '%' signs added by the later replacements are not
			// escaped again; for example "a/b?" becomes "a%2Fb%3F" before
			// HttpUtility.UrlPathEncode runs.
			sb.Replace("%", "%" + Convert.ToInt32('%').ToString("X2"));
			sb.Replace("?", "%" + Convert.ToInt32('?').ToString("X2"));
			sb.Replace("&", "%" + Convert.ToInt32('&').ToString("X2"));
			sb.Replace("/", "%" + Convert.ToInt32('/').ToString("X2"));
			sb.Replace("#", "%" + Convert.ToInt32('#').ToString("X2"));
			sb.Replace("\r", "%" + Convert.ToInt32('\r').ToString("X2"));
			sb.Replace("\n", "%" + Convert.ToInt32('\n').ToString("X2"));
			sb.Replace("\t", "%" + Convert.ToInt32('\t').ToString("X2"));
			return HttpUtility.UrlPathEncode(sb.ToString());
		} // UrlPathEncode(...)
	} // AdapterInfo
}
