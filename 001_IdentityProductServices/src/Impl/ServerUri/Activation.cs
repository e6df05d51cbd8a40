/*
 * Five IServerUri implementations each resolve one service endpoint for the current server
 * environment. Each class keeps one lazily created instance, exposed only through the Instance
 * property typed as IServerUri. Each instance also holds a private map from ServerEnum to endpoint
 * text, with every entry wrapped by NeverTranslateClass.NeverTranslate. Callers either pass a
 * ServerEnum to GetUri, which looks up the text and builds a new Uri, or call
 * GetServerUriFromSettings, which forwards the current Settings.Server value to GetUri.
 */
using System;
using System.Collections.Generic;
using static Identity.Product.Services.AccountController;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri
{
	internal class Activation : IServerUri
	{
		/// <summary>
		/// Set on the first read of Instance and reused after that; the private constructor leaves
		/// Instance as the only way to get an object.
		/// </summary>
		private static IServerUri _instance;
		public static IServerUri Instance { get { return _instance ?? (_instance = new Activation()); } }

        /// <summary>
        /// Holds only the Development, Live and Stage keys, so any other ServerEnum value makes
        /// GetUri throw KeyNotFoundException from the indexer.
        /// </summary>
        private readonly Dictionary<ServerEnum, string> _map = new Dictionary<ServerEnum, string>
        {
            { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://e.tsc.io/activate") },
            { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://activate.obsadex.com") },
            { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://s.tsc.io/activate") },
        };

		private Activation()
		{
		}

		public Uri GetUri(ServerEnum server)
		{
			// A new Uri is built from the stored text on every call, so no Uri object is kept or
			// shared between calls.
			return new Uri(_map[server]);
		}

		public Uri GetServerUriFromSettings()
		{
			// Settings.Server is read at call time, so a changed setting takes effect on the next
			// call without rebuilding the singleton.
			return GetUri(Settings.Server);
		}
	}

	internal sealed class Library : IServerUri
	{
		private static Library _instance;
		/// <summary>
		/// The backing field is typed Library, but callers see only the IServerUri members.
		/// </summary>
		public static IServerUri Instance { get { return _instance ?? (_instance = new Library()); } }

        private readonly Dictionary<ServerEnum, string> _map = new Dictionary<ServerEnum, string>
        {
            { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://e.tsc.io/library") },
            { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://library.obsadex.com") },
            { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://s.tsc.io/library") },
        };

		private Library()
		{
		}

        public Uri GetUri(ServerEnum server)
		{
			return new Uri(_map[server]);
		}

		public Uri GetServerUriFromSettings()
		{
			return GetUri(Settings.Server);
		}
	}

	/// <summary>
	/// Public, unlike the other four classes, but its constructor is still private, so outside code
	/// reaches it only through Instance.
	/// </summary>
	public sealed class MyAccount : IServerUri
	{
		private static MyAccount _instance;
		public static IServerUri Instance { get { return _instance ?? (_instance = new MyAccount()); } }

        private readonly Dictionary<ServerEnum, string> _map = new Dictionary<ServerEnum, string>
        {
            { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://e.tsc.io/account") },
            { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://account.obsadex.com") },
            { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://s.tsc.io/account") },
        };

		private MyAccount()
		{
		}

		public Uri GetUri(ServerEnum server)
		{
			return new Uri(_map[server]);
		}
		public Uri GetServerUriFromSettings()
		{
			return GetUri(Settings.Server);
		}
	}

    internal sealed class Signin : IServerUri
    {
        private static Signin _instance;
        /// <summary>
        /// Works the same way as the other singletons: created lazily on first access and then
        /// returned unchanged.
        /// </summary>
        public static IServerUri Instance { get { return _instance ?? (_instance = new Signin()); } }

        private readonly Dictionary<ServerEnum, string> _map = new Dictionary<ServerEnum, string>
        {
            { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://e.tsc.io/auth") },
            { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://login.obsadex.com") },
            { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://s.tsc.io/auth") },
        };

        private Signin()
        {
        }

        public Uri GetUri(ServerEnum server)
        {
            return new Uri(_map[server]);
        }
        
        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }
    }

    /// <summary>
    /// Server URIs used when signing out. These won't match every other server URI.
    /// </summary>
    internal sealed class Signout : IServerUri
    {
        private static Signout _instance;
        public static IServerUri Instance { get { return _instance ?? (_instance = new Signout()); } }

        /// <summary>
        /// Has the same three keys as the other maps, so the same lookup and exception rules apply
        /// to GetUri.
        /// </summary>
        private readonly Dictionary<ServerEnum, string> _map = new Dictionary<ServerEnum, string>
        {
            { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://e.signin.obsadex.com") },
            { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://signin.obsadex.com") },
            { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://s.signin.obsadex.com") },
        };

        private Signout()
        {
        }

        public Uri GetUri(ServerEnum server)
        {
            return new Uri(_map[server]);
        }

        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }
    }
}
