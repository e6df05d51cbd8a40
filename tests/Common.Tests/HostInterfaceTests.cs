using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.FeatureSwitch;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace Common.Tests
{
    // The base class a plugin's main type derives from; the filter knows it by its name only.
    public class FeaturePlugin
    {
    }

    public class SamplePlugin : FeaturePlugin
    {
    }

    public class HostInterfaceTests
    {
        private sealed class HostFeatureSwitches : IFeatureSwitchController
        {
            public readonly List<string> Asked = new List<string>();

            public bool IsFeatureEnabled( string featureName )
            {
                Asked.Add( featureName );
                return featureName == "DebugMenu";
            }

            public void SetFeatureSwitchEnabled( string featureName, bool enabled ) => Asked.Add( featureName + "=" + enabled );

            public List<string> FeatureNames() => new List<string>( Asked );
        }

        [Fact]
        public void FeatureSwitchesAreAskedOfTheHostByName()
        {
            var host = new HostFeatureSwitches();
            Dependency.DependencyContainer = new SnagitDependencyContainerAdapter();
            Dependency.DependencyContainer.RegisterInstance<IFeatureSwitchController>( host );
            IFeatureSwitch switches = new FeatureSwitchManager();

            Assert.True( switches.IsFeatureEnabled( SwitchedFeature.FEATURE_DEBUG_MENU ) );
            Assert.False( switches.IsFeatureEnabled( SwitchedFeature.TRANSLATE_FEATURE ) );
            switches.SetFeatureSwitchEnabled( SwitchedFeature.FEATURE_D2D11_WARP, true );
            Assert.Equal( new[] { "DebugMenu", "TranslateFeature", "Direct2D11WARP=True" }, switches.FeatureNames() );
        }

        [Fact]
        public void UrlParserSplitsAUrl()
        {
            var parser = Library.Make<IUrlParserInterop>( "Utilities.UrlParserInterop" );
            const string url = "equls://open/path/x?a=1&b=two#c=3";

            Assert.Equal( ( "equls", "open", "path/x" ), ( parser.Scheme( url ), parser.Host( url ), parser.Path( url ) ) );
            Assert.Equal( new[] { "a=1", "b=two" }, parser.QueryParameters( url ) );
            Assert.Equal( new[] { "c=3" }, parser.QueryParameters( "equls://open#c=3" ) );
        }

        [Fact]
        public void MalformedUrlGivesEmptyParts()
        {
            var parser = Library.Make<IUrlParserInterop>( "Utilities.UrlParserInterop" );

            Assert.Equal( ( "", "", "" ), ( parser.Scheme( "not a url" ), parser.Host( "not a url" ), parser.Path( "not a url" ) ) );
            Assert.Empty( parser.QueryParameters( "not a url" ) );
        }

        [Fact]
        public void ManifestKeepsGoodEntriesAndSkipsBadOnes()
        {
            const string manifest = "<root>" +
                "<output id=\"com.test.good\"><version>2.1</version><architectureVersion>1.0</architectureVersion><packageUrl>https://host/p.tscplugin</packageUrl></output>" +
                "<output id=\"com.test.bad\"><version>two</version><architectureVersion>1.0</architectureVersion><packageUrl>https://host/q</packageUrl></output>" +
                "</root>";

            var parser = Library.Make<object>( "Outputs.Utilities.OutputManifestParser", manifest );
            var entry = Assert.Single( (IEnumerable)parser.GetType().GetMethod( "GetManifestEntries" ).Invoke( parser, null ) );

            Assert.Equal( new[] { "com.test.good", "2.1", "1.0", "https://host/p.tscplugin" },
                new[] { "Id", "Version", "ArchitectureVersion", "PackageUrl" }.Select( p => entry.GetType().GetProperty( p ).GetValue( entry ).ToString() ) );
        }

        [Fact]
        public void PluginFilterPicksTheDllWithAFeaturePlugin()
        {
            var filter = Library.Make<ICatalogFilter>( "Outputs.Resolver.PluginFilter" );
            var library = typeof( IUrlParserInterop ).Assembly.Location;
            var plugin = typeof( SamplePlugin ).Assembly.Location;

            Assert.Equal( new[] { plugin }, filter.FilterFiles( new[] { library, "readme.txt", plugin } ) );
            Assert.Empty( filter.FilterFiles( new[] { library } ) );
        }
    }
}
