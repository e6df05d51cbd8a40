// Stand-in for the maker's plugin SDK (extensibility framework): only the members this project calls.
using System;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// Names the id of the plugin an assembly holds.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class )]
    public sealed class PluginMetadataAttribute : Attribute
    {
        public PluginMetadataAttribute( string pluginId )
        {
            PluginId = pluginId;
        }

        public string PluginId { get; }
    }

    /// <summary>
    /// Marks a host service handed to plugins.
    /// </summary>
    public interface IAppContext
    {
    }

    /// <summary>
    /// Hands the host's contexts to a feature.
    /// </summary>
    public interface IAppContextProvider
    {
        /// <summary>
        /// The first context added that is a T, or null.
        /// </summary>
        T GetContext<T>() where T : class;
    }

    public interface IPluginContext : IAppContext
    {
        IntPtr GetParentWindowHwnd();

        string GetPreferencesDirectory( string id );

        string GetPreferencesDirectory( string pluginId, string moduleId );

        string GetProductName();

        string GetServerEnvironment();
    }

    public interface ISignInContext<T> : IAppContext
    {
        event EventHandler<EventArgs> UserSignedIn;

        T GetAuthenticationInfo();

        void LaunchSignIn();

        bool IsSignedIn();

        void ForceReauthorization();
    }

    /// <summary>
    /// OAuth client data plus delegates that read the current tokens.
    /// </summary>
    public class OAuthAuthenticationInfo
    {
        private readonly Func<string> _accessToken;
        private readonly Func<string> _signInToken;
        private readonly Func<string> _refreshToken;

        public OAuthAuthenticationInfo( string clientId, string clientSecret, string environment,
            Func<string> accessToken, Func<string> signInToken, Func<string> refreshToken )
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Environment = environment;
            _accessToken = accessToken;
            _signInToken = signInToken;
            _refreshToken = refreshToken;
        }

        public string ClientId { get; }

        public string ClientSecret { get; }

        public string Environment { get; }

        public string AccessToken => _accessToken?.Invoke();

        public string SignInToken => _signInToken?.Invoke();

        public string RefreshToken => _refreshToken?.Invoke();
    }

    public interface IProtocolContext : IAppContext
    {
        string ProtocolScheme { get; }

        event EventHandler<ProtocolEventArgs> ProtocolStringReceived;
    }

    public class ProtocolEventArgs : EventArgs
    {
        public ProtocolEventArgs( string protocolString )
        {
            ProtocolString = protocolString;
        }

        public string ProtocolString { get; }
    }
}
