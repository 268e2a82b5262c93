/*
 * Holds connection settings. BCFBroadcaster is a read-only pair of broadcaster address and port,
 * fixed when it is constructed. ProxySettings is a mutable set of proxy options. Neither class
 * checks its values or opens a connection itself.
 */
using System;
using FenneDor.Config.ConnectionInfoDefinitions;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Data.Market;
using FenneDor.Globals;
using System.Xml.Serialization;

namespace FenneDor.Config.ConnectionInfoDefinitions {
	public class BCFBroadcaster {
		private string broadcasterIP;
		private int broadcasterPort;

		public string BroadcasterIP {
			get { return broadcasterIP; }
		}

		public int BroadcasterPort {
			get { return broadcasterPort; }
		}

		/// <summary>
		/// Both values are stored as given, with no check for null or for port range.
		/// </summary>
		public BCFBroadcaster(
			string broadcasterIP,
			int broadcasterPort) {
			this.broadcasterIP = broadcasterIP;
			this.broadcasterPort = broadcasterPort;
		}
	}

	public class ProxySettings {
		public enum ProxyType { Socks4, Socks5 };

		/// <summary>
		/// A new ProxySettings starts with proxying off, port 80 and SOCKS5. Host, user and
		/// password stay null until they are set.
		/// </summary>
		private bool useProxy = false;
		private string proxyHost;
		private int proxyPort = 80;
		private string proxyUser;
		private string proxyPassword;
		private ProxyType type = ProxyType.Socks5;

		public bool UseProxy {
			get { return useProxy; }
			set { useProxy = value; }
		}

		public string ProxyHost {
			get { return proxyHost; }
			set { proxyHost = value; }
		}

		public int ProxyPort {
			get { return proxyPort; }
			set { proxyPort = value; }
		}

		public string ProxyUser {
			get { return proxyUser; }
			set { proxyUser = value; }
		}

		public string ProxyPassword {
			get { return proxyPassword; }
			set { proxyPassword = value; }
		}

		public ProxyType Type {
			get { return type; }
			set { type = value; }
		}

	}
}
