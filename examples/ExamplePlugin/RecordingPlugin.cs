using System.Collections.Generic;
using System.ComponentModel.Composition;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace ExamplePlugin
{
    /// <summary>
    /// The base class of a plugin's main type: the host's plugin filter picks the DLL holding a class
    /// derived from one of this name (the SDK stand-in has none).
    /// </summary>
    public abstract class FeaturePlugin
    {
    }

    /// <summary>
    /// A plugin for the example's "plugins" command: its one module records what the host hands it
    /// (the product and server environment, protocol strings of its scheme, the sign-in).
    /// </summary>
    [Export(typeof(IFeature))]
    public class RecordingPlugin : FeaturePlugin, IFeature
    {
        private readonly RecordingModule _module = new RecordingModule();

        public bool IsEnabled => true;

        public void Initialize(IAppContextProvider contexts)
        {
            var plugin = contexts.GetContext<IPluginContext>();
            _module.Received.Add($"started in {plugin.GetProductName()}, server environment {plugin.GetServerEnvironment()}");
            var protocol = contexts.GetContext<IProtocolContext>();
            protocol.ProtocolStringReceived += (sender, e) => _module.Received.Add(e.ProtocolString.StartsWith(protocol.ProtocolScheme + ":")
                ? "protocol: " + e.ProtocolString : "ignored, not " + protocol.ProtocolScheme + ": " + e.ProtocolString);
            var signIn = contexts.GetContext<ISignInContext<OAuthAuthenticationInfo>>();
            signIn.UserSignedIn += (sender, e) => _module.Received.Add($"signed in: {signIn.IsSignedIn()}, client {signIn.GetAuthenticationInfo().ClientId}");
        }

        public IEnumerable<IFeatureModule> GetModules() => new[] { _module };
    }

    public class RecordingModule : IFeatureModule
    {
        public string Name => nameof(RecordingPlugin);

        public List<string> Received { get; } = new List<string>();
    }
}
