/*
 * Starts the shared library the way its host does and checks the services it then offers through
 * the dependency container: registry items, redirect URLs, languages, feature switches, URL
 * parsing, plugin discovery, output manifests, and loading and saving surveys. Each test's
 * constructor initializes the container and registers one Host object as each of six host callback
 * interfaces. It then calls Dispose to clear anything an earlier run left behind, and only after
 * that creates empty version keys in both hives. Host records the calls the library makes into it,
 * and SamplePlugin records what the library hands a plugin. Dispose removes the keys, saved survey
 * state and the written survey file, and restores the UI culture, so no test sees another's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace Common.Tests
{
    // The base class a plugin's main type derives from; the plugin filter knows it by its name only.
    public class FeaturePlugin
    {
    }

    // A plugin found in this assembly's folder: it records what the host hands plugins.
    [Export( typeof( IFeature ) )]
    public class SamplePlugin : FeaturePlugin, IFeature, IFeatureModule
    {
        /// <summary>
        /// Entries arrive in order: the product name at Initialize, then each protocol string and
        /// each sign-in the library raises. The plugin test compares the whole list, so an extra
        /// event would break it.
        /// </summary>
        public readonly List<string> Received = new List<string>();

        public bool IsEnabled => true;

        /// <summary>
        /// The product name is read at once, so it is always the first entry; the other two entries
        /// come only from the event handlers subscribed here.
        /// </summary>
        public void Initialize( IAppContextProvider contexts )
        {
            Received.Add( contexts.GetContext<IPluginContext>().GetProductName() );
            contexts.GetContext<IProtocolContext>().ProtocolStringReceived += ( s, e ) => Received.Add( e.ProtocolString );
            var signIn = contexts.GetContext<ISignInContext<OAuthAuthenticationInfo>>();
            // The authentication info is read when the event fires, not at Initialize, so it
            // reflects the sign-in state at that moment. With the host's User set to "alice" and
            // no environment switch, this gives "alice Live".
            signIn.UserSignedIn += ( s, e ) => Received.Add( signIn.GetAuthenticationInfo().ClientId + " " + signIn.GetAuthenticationInfo().Environment );
        }

        /// <summary>
        /// The plugin is its own only module, so the provider's module list holds exactly this
        /// instance, and the test recovers it with Assert.IsType.
        /// </summary>
        public IEnumerable<IFeatureModule> GetModules() => new[] { this };
    }

    // Each test starts the library as the host does: Initialize(), then the host's callbacks in the
    // container. Mono keeps the registry in files: HKLM goes to a folder of this run, HKCU to the
    // user's store, and both version keys are made and removed here as the installer would. The key
    // is named with the library's trailing backslash: Mono caches keys by the name they were opened with.
    public class StartTests : IDisposable
    {
        private const string VersionKey = @"Software\ObsaDex\SnagIt\22\";

        /// <summary>
        /// One object serves all six callback interfaces, so a test sets User, ManifestUrl or
        /// PostWorks and reads Calls in one place. Members no test reaches throw
        /// NotSupportedException, so an unexpected call from the library fails the test instead of
        /// passing silently.
        /// </summary>
        private sealed class Host : IFeatureSwitchController, IRedirect, IOutputController, ISignInContextController,
            ITrackerbirdController, IObsaDexIdentityWrapperController
        {
            /// <summary>
            /// An ordered log of feature-switch queries and sets, custom-property writes and survey
            /// posts. The tests compare it whole, so any extra call the library makes changes their
            /// expected lists.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Ids of surveys whose post succeeded; HasSurveyAnswer answers from this list, which
            /// is how a later save learns an answer is already on the server.
            /// </summary>
            public readonly List<string> Answered = new List<string>();
            public string ManifestUrl;
            public string User;
            /// <summary>
            /// When false, PostSurveyAnswer still logs the call but records no answer and returns
            /// false, which lets a test make the first post fail.
            /// </summary>
            public bool PostWorks = true;

            public bool IsFeatureEnabled( string featureName )
            {
                Calls.Add( featureName );
                // Only "DebugMenu" is on: the feature test expects true for the debug-menu switch
                // and false for the others.
                return featureName == "DebugMenu";
            }

            public void SetFeatureSwitchEnabled( string featureName, bool enabled ) => Calls.Add( featureName + "=" + enabled );
            /// <summary>
            /// Returns a copy of Calls, so it holds every logged entry, not only switch names; in
            /// the feature test only switch entries have been logged by then.
            /// </summary>
            public List<string> FeatureNames() => new List<string>( Calls );
            public string GetProductName() => "Host";
            public string GetOutputManifestUrl() => ManifestUrl;
            public string GetClientId() => User;
            /// <summary>
            /// Setting User alone signs a test in: the sign-in checks and the client id all read
            /// this one field.
            /// </summary>
            public bool IsUserSignedIn() => User != null;
            public string GetAccessToken() => null;
            public string GetSignInToken() => null;
            public string GetRefreshToken() => null;
            public string GetClientSecret() => null;
            /// <summary>
            /// Logged as "index=value", e.g. "1=school" when the first survey's second answer is
            /// saved.
            /// </summary>
            public void SetCustomProperty( int index, string propertyValue ) => Calls.Add( index + "=" + propertyValue );

            public bool PostSurveyAnswer( string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing )
            {
                Calls.Add( $"post {surveyId}: {questionText} {answerText} {optUserIntoEmailMarketing}" );
                if ( PostWorks )
                {
                    Answered.Add( surveyId );
                }
                return PostWorks;
            }

            public bool HasSurveyAnswer( string surveyId ) => Answered.Contains( surveyId );
            public bool IsSignedIn => User != null;
            public bool LaunchRedirect( string redirect ) => throw new NotSupportedException();
            public bool LaunchHelpRedirect( string redirect ) => throw new NotSupportedException();
            public bool LaunchRedirectWithParameter( string target, string name, string value ) => throw new NotSupportedException();
            public string ResolveRedirectToUrl( string redirect ) => throw new NotSupportedException();
            public bool PrepareScreencast() => throw new NotSupportedException();
            public void NotifyOutputInstalled( string outputId ) => throw new NotSupportedException();
            public void TryToRestartSnagit() => throw new NotSupportedException();
            public void TrackOutput( string outputId ) => throw new NotSupportedException();
            public bool VerifySignature( string dllPath ) => throw new NotSupportedException();
            public bool SignOut() => throw new NotSupportedException();
            public void SignInAsync() => throw new NotSupportedException();
            public void TrackEventUnderGroup( TrackerGroup g, TrackerEvent e ) => throw new NotSupportedException();
            public void TrackEventUnderGroupNum( TrackerGroup g, TrackerEvent e, double num ) => throw new NotSupportedException();
            public string GetNextManualReachOutMessage() => throw new NotSupportedException();
            public bool SyncWithServer( bool forceSync ) => throw new NotSupportedException();
            public void RestartTracking() => throw new NotSupportedException();
            public string GetUserFullName => throw new NotSupportedException();
            public string GetUserEmail => throw new NotSupportedException();
            public string GetUserProfilePictureUrl => throw new NotSupportedException();
            public void RefuseTrialSurveyCompletion() => throw new NotSupportedException();
        }

        private readonly Host _host = new Host();
        /// <summary>
        /// Captured at construction so Dispose can undo the cultures the tests set on this thread.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;
        /// <summary>
        /// The survey loader reads its files from this folder beside the library assembly, so tests
        /// write test-surveys.json here and Dispose deletes it.
        /// </summary>
        private readonly string _resources = Path.Combine( Path.GetDirectoryName( typeof( SurveyLoader ).Assembly.Location ), "resources" );

        static StartTests()
        {
            // A static constructor runs once before any instance, so the registry folder is set
            // before any test touches Registry.
            Environment.SetEnvironmentVariable( "MONO_REGISTRY_PATH", Path.Combine( Path.GetTempPath(), "Common.Tests.registry" ) );
        }

        public StartTests()
        {
            DependencyInjection.Initialize();
            Dependency.DependencyContainer.RegisterInstance<IFeatureSwitchController>( _host );
            Dependency.DependencyContainer.RegisterInstance<IRedirect>( _host );
            Dependency.DependencyContainer.RegisterInstance<IOutputController>( _host );
            Dependency.DependencyContainer.RegisterInstance<ISignInContextController>( _host );
            Dependency.DependencyContainer.RegisterInstance<ITrackerbirdController>( _host );
            Dependency.DependencyContainer.RegisterInstance<IObsaDexIdentityWrapperController>( _host );
            // Runs cleanup first, against leftovers from a run that stopped midway.
            // DeleteSubKeyTree with false and File.Delete don't throw when nothing is there.
            // Resolving ISurveyPersistence needs the container filled, so this comes after the
            // registrations.
            Dispose();
            // CreateSubKey returns an open key, which is disposed at once; the empty keys mean
            // every item starts from its default.
            Registry.CurrentUser.CreateSubKey( VersionKey ).Dispose();
            Registry.LocalMachine.CreateSubKey( VersionKey ).Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree( VersionKey, false );
            Registry.LocalMachine.DeleteSubKeyTree( VersionKey, false );
            // Erases saved answers so skipped or answered state doesn't carry into the next test.
            Resolve<ISurveyPersistence>().Clear();
            File.Delete( Path.Combine( _resources, "test-surveys.json" ) );
            Thread.CurrentThread.CurrentUICulture = _culture;
        }

        private static T Resolve<T>() => Dependency.DependencyContainer.Resolve<T>();

        [Fact]
        public void RegistryItemsHaveDefaultsUserValuesAndMachinePolicies()
        {
            var config = Resolve<IRegistryConfig>();
            // With empty keys each item reads its default: true, Live as an int, and an empty
            // string.
            Assert.Equal( ( true, (int)ServerEnvironment.Live, "" ),
                ( config.GetValue( BoolItem.AllowOutputManager ), config.GetValue( IntItem.ServerEnvironment ), config.GetValue( StringItem.AccessoryInstallPath ) ) );

            config.SetValue( BoolItem.EmailOutputOptionsUseHtml, true );
            Assert.True( config.GetValue( BoolItem.EmailOutputOptionsUseHtml ) );
            // The item is stored under a value name that differs from its enum name, as DWORD 1,
            // in the user's key.
            Assert.Equal( 1, Registry.CurrentUser.OpenSubKey( VersionKey ).GetValue( "UseHTMLClipboard" ) );

            // A policy is read from HKLM only, whatever the user's key holds.
            Registry.CurrentUser.OpenSubKey( VersionKey, true ).SetValue( "AllowOutputManager", 0, RegistryValueKind.DWord );
            // The user's key now holds 0, yet the policy still reads its default, since only HKLM
            // is consulted.
            Assert.True( config.GetValue( BoolItem.AllowOutputManager ) );
            // Setting a policy item writes to HKLM, where it is then stored as 0.
            config.SetValue( BoolItem.AllowOutputManager, false );
            Assert.False( config.GetValue( BoolItem.AllowOutputManager ) );
            Assert.Equal( 0, Registry.LocalMachine.OpenSubKey( VersionKey ).GetValue( "AllowOutputManager" ) );

            config.SetValue( IntItem.CaptureCount, 5 );
            // This item ignores SetValue: it still reads 0 and nothing is written to the user's
            // key.
            Assert.Equal( 0, config.GetValue( IntItem.CaptureCount ) );
            Assert.Null( Registry.CurrentUser.OpenSubKey( VersionKey ).GetValue( "CaptureCount" ) );
        }

        [Fact]
        public void SwitchedServerEnvironmentMovesTheRedirectHost()
        {
            var environments = Resolve<IServerEnvironmentManager>();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "de-DE" );
            Assert.Equal( "https://www.obsadex.com/redirect.aspx?target=sh32zgiwtqm1&app=snagit&version=deu&release=22.1.0.20078",
                Resolve<IRedirectUrl>().FromTarget( Redirects.HelpPreset ).AbsoluteUri );

            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "ko-KR" );
            // Select is lazy, so each SetServerEnvironment runs while Assert.Equal enumerates, and
            // each pair is read straight after its own switch. The undefined value 7 reads back
            // unchanged but yields the live host.
            var hosts = new[] { ServerEnvironment.Dev, ServerEnvironment.Stage, (ServerEnvironment)7 }.Select( e =>
            {
                environments.SetServerEnvironment( e );
                return ( environments.GetServerEnvironment(), Resolve<IRedirectUrl>().FromTarget( "t" ).Host );
            } );
            Assert.Equal( new[] { ( ServerEnvironment.Dev, "www.dev.obsadex.com" ), ( ServerEnvironment.Stage, "www.stage.obsadex.com" ), ( (ServerEnvironment)7, "www.obsadex.com" ) }, hosts );
            // Korean has no three-letter code (see the mapping test), so the version parameter
            // carries "20" instead.
            Assert.Contains( "&version=20&", Resolve<IRedirectUrl>().FromTarget( "t" ).Query );
            // A whitespace-only target gives null rather than a URL.
            Assert.Null( Resolve<IRedirectUrl>().FromTarget( " " ) );
        }

        [Fact]
        public void SupportedLanguagesHaveProductCodes()
        {
            var languages = Resolve<ISupportedLanguageProvider>();

            Assert.Equal( new[] { "en-US", "de-DE", "es-ES", "fr-FR", "ja-JP", "zh-CN" }, languages.GetSupportedLanguages().Select( c => c.Name ) );
            Assert.Equal( new[] { "enu", "deu", "esp", "fra", "jpn", "chs", "" }, new[] { "en", "de", "es", "fr", "ja", "zh", "ko" }.Select( languages.GetTwoToThreeLetterCodeMapping ) );
        }

        [Fact]
        public void FeatureSwitchesAreAskedOfTheHostByName()
        {
            // Built directly, not resolved, yet its queries land in _host.Calls, so it reaches the
            // host controller registered in the container.
            IFeatureSwitch switches = new FeatureSwitchManager();

            Assert.True( switches.IsFeatureEnabled( SwitchedFeature.FEATURE_DEBUG_MENU ) );
            Assert.False( switches.IsFeatureEnabled( SwitchedFeature.TRANSLATE_FEATURE ) );
            switches.SetFeatureSwitchEnabled( SwitchedFeature.FEATURE_D2D11_WARP, true );
            // The host sees the switches' own string names, not the enum names, and a set is
            // logged as "name=True" from the bool's ToString.
            Assert.Equal( new[] { "DebugMenu", "TranslateFeature", "Direct2D11WARP=True" }, switches.FeatureNames() );
        }

        [Fact]
        public void UrlParserSplitsAUrlAndGivesEmptyPartsForAMalformedOne()
        {
            var parser = Resolve<IUrlParserInterop>();
            const string url = "equls://open/path/x?a=1&b=two#c=3";

            Assert.Equal( ( "equls", "open", "path/x" ), ( parser.Scheme( url ), parser.Host( url ), parser.Path( url ) ) );
            // The fragment is not part of the query, so c=3 is left out here.
            Assert.Equal( new[] { "a=1", "b=two" }, parser.QueryParameters( url ) );
            // With no query at all, parameters come from the fragment instead.
            Assert.Equal( new[] { "c=3" }, parser.QueryParameters( "equls://open#c=3" ) );
            // A malformed URL gives empty strings and an empty list, never null or an exception.
            Assert.Equal( ( "", "", "" ), ( parser.Scheme( "not a url" ), parser.Host( "not a url" ), parser.Path( "not a url" ) ) );
            Assert.Empty( parser.QueryParameters( "not a url" ) );
        }

        [Fact]
        public async Task PluginInAFolderGetsTheProtocolStringAndTheSignIn()
        {
            // Set before the plugin loads and the sign-in fires, so the handler reads "alice" as
            // the client id.
            _host.User = "alice";
            // The folder holds every DLL of this run; only this one has a type derived from FeaturePlugin.
            await Resolve<IFeatureResolver>().ResolveFeaturesInDirectoryAsync( Path.GetDirectoryName( typeof( SamplePlugin ).Assembly.Location ) );
            // The events fire in the same order the plugin's Received list expects after the
            // product name.
            Resolve<IProtocolContextInterop>().FireProtocolEvent( "equls://open/x" );
            Resolve<ISignInContextInterop>().OnSignedIn();

            var plugin = Assert.IsType<SamplePlugin>( Assert.Single( Resolve<IThreadSafeFeatureProvider>().GetModules<IFeatureModule>() ) );
            Assert.Equal( new[] { "Host", "equls://open/x", "alice Live" }, plugin.Received );
        }

        [Fact]
        public async Task ManifestFromTheHostsUrlKeepsGoodEntriesAndSkipsBadOnes()
        {
            const string manifest = "<?xml version=\"1.0\"?><root>" +
                "<output id=\"com.test.good\"><version>2.1</version><architectureVersion>1.0</architectureVersion><packageUrl>https://host/p.tscplugin</packageUrl></output>" +
                "<output id=\"com.test.bad\"><version>two</version><architectureVersion>1.0</architectureVersion><packageUrl>https://host/q</packageUrl></output>" +
                "</root>";
            // Binding port 0 makes the OS choose a free loopback port; it is read, then released
            // so HttpListener can take it.
            var probe = new TcpListener( IPAddress.Loopback, 0 );
            probe.Start();
            _host.ManifestUrl = $"http://127.0.0.1:{( (IPEndPoint)probe.LocalEndpoint ).Port}/";
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add( _host.ManifestUrl );
            server.Start();
            // Serves one request only: the first download gets the manifest, and once the listener
            // closes, the second download finds no server.
            _ = server.GetContextAsync().ContinueWith( c => c.Result.Response.Close( Encoding.UTF8.GetBytes( manifest ), false ) );

            // The downloader and parser are internal: they are reached by name, the downloader through the container.
            var library = typeof( IOutputController ).Assembly;
            // The interface is internal, so its Type is looked up by name and the instance is
            // resolved from the container by that runtime type.
            var downloader = Dependency.DependencyContainer.Resolve( library.GetType( "SnagitCommonDotNet.Outputs.Utilities.IOutputDownloader" ) );
            Task<string> Download() => (Task<string>)downloader.GetType().GetMethod( "DownloadOutputManifestXmlAsync" ).Invoke( downloader, null );
            // The parser takes the downloaded XML string as its constructor argument.
            var parser = Activator.CreateInstance( library.GetType( "SnagitCommonDotNet.Outputs.Utilities.OutputManifestParser" ), await Download() );
            // Only one entry survives: the second one's version "two" is not a number, so it is
            // skipped rather than failing the parse.
            var entry = Assert.Single( (IEnumerable)parser.GetType().GetMethod( "GetManifestEntries" ).Invoke( parser, null ) );
            Assert.Equal( new[] { "com.test.good", "2.1", "1.0", "https://host/p.tscplugin" },
                new[] { "Id", "Version", "ArchitectureVersion", "PackageUrl" }.Select( p => entry.GetType().GetProperty( p ).GetValue( entry ).ToString() ) );

            server.Close();
            // A failed download yields an empty string, not an exception.
            Assert.Equal( "", await Download() );
        }

        [Fact]
        public void SurveysAreLoadedForTrialOrPaidUsersInTheUiLanguageWhenItsSetMatches()
        {
            var loader = Resolve<ISurveyLoader>();
            // The second argument selects the set: true gives surveys "use" and "first_use", false
            // gives a single survey.
            Assert.Equal( new[] { "use", "first_use" }, loader.LoadSurveys( "surveys.json", true ).Select( s => s.Id ) );
            Assert.Equal( new[] { "cp_1_use" }, loader.LoadSurveys( "surveys.json", false ).Select( s => s.UserAnalyticsQuestionId ) );
            // A missing file gives null rather than an empty list.
            Assert.Null( loader.LoadSurveys( "missing.json", true ) );

            // The loader accepts single-quoted keys and strings. Only the English q2 carries
            // ShowTrialUser false.
            File.WriteAllText( Path.Combine( _resources, "test-surveys.json" ),
                "{'en':[{'Id':'q1','Question':'Role?','Answers':['Dev','PM']},{'Id':'q2','Question':'Size?','Answers':['1','2'],'ShowTrialUser':false}]," +
                "'de':[{'Id':'q1','Question':'Rolle?','Answers':['Entw','PM']},{'Id':'q2','Question':'Größe?','Answers':['1','2']}]," +
                "'fr':[{'Id':'q1','Question':'Rôle?','Answers':['Dev']},{'Id':'q2','Question':'Taille?','Answers':['1','2']}]," +
                "'es':[{'Id':'q1','Question':'Rol?'},{'Id':'q2','Question':'Tamaño?','Answers':['1','2']}]}" );
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "de-DE" );
            // The German q2 has no ShowTrialUser, yet with true only q1 loads, so the flag comes
            // from the English entry.
            var german = Assert.Single( loader.LoadSurveys( "test-surveys.json", true ) );
            // Each survey keeps the English question and answers beside the translated ones.
            Assert.Equal( ( "Rolle?", "Role?", "PM" ), ( german.Question, german.QuestionEn, german.AnswersEn[1] ) );
            // With false, q2 loads at index 1 with its German text.
            Assert.Equal( "Größe?", loader.LoadSurveys( "test-surveys.json", false )[1].Question );
            // The French set has an answer too few and the Spanish set no answers, so English is shown.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "fr-FR" );
            Assert.Equal( "Role?", loader.LoadSurveys( "test-surveys.json", true )[0].Question );
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "es-ES" );
            Assert.Equal( "Role?", loader.LoadSurveys( "test-surveys.json", true )[0].Question );
        }

        [Fact]
        public void AnswerIsSavedTrackedAndPostedOnceAFailedPostIsRetriedBySync()
        {
            var persistence = Resolve<ISurveyPersistence>();
            var surveys = Resolve<ISurveyLoader>().LoadSurveys( "surveys.json", true );
            var survey = surveys[0];
            survey.Selected = 1;

            _host.PostWorks = false;
            // The post fails, so the answer stops at analytics: the host logs "1=school" and the
            // first post.
            Assert.Equal( AnswerSaveState.SavedToUserAnalytics, persistence.SaveAnswer( new SurveyAnswer( survey, false, true ) ) );
            _host.PostWorks = true;
            // Sync retries the stored answer, and this time the post succeeds and is recorded as
            // answered.
            Assert.True( persistence.SyncToRemote() );
            // Now the host already has the answer, so this save neither posts nor writes the
            // property again. That is why Calls holds exactly three entries: the property, the
            // failed post and the synced post.
            Assert.Equal( AnswerSaveState.Complete, persistence.SaveAnswer( new SurveyAnswer( survey, false, true ) ) );
            Assert.Equal( new[] { "1=school", "post use: How will you use the app? School True", "post use: How will you use the app? School True" }, _host.Calls );
            Assert.True( persistence.IsQuestionAnswered( "use" ) );

            // An answer to another survey is posted too, though the user has answered one already.
            surveys[1].Selected = 1;
            Assert.Equal( AnswerSaveState.Complete, persistence.SaveAnswer( new SurveyAnswer( surveys[1], false, true ) ) );
            // The second survey's answer is posted even though "use" is already answered.
            Assert.Equal( "post first_use: Is this your first time using the app? No True", _host.Calls.Last() );
        }

        [Fact]
        public void SkippedAnswerStaysLocalAndOneNotForTheServerStopsAtAnalytics()
        {
            var persistence = Resolve<ISurveyPersistence>();
            var surveys = Resolve<ISurveyLoader>().LoadSurveys( "surveys.json", true );
            surveys[1].SendToApiServer = false;
            surveys[1].Selected = 0;

            // A skipped answer makes no host call at all and is only kept locally.
            Assert.Equal( AnswerSaveState.SavedLocally, persistence.SaveAnswer( new SurveyAnswer( surveys[0], true ) ) );
            // With SendToApiServer off, only the analytics property "2=yes" is written and nothing
            // is posted.
            Assert.Equal( AnswerSaveState.SkippedToUserAnalytics, persistence.SaveAnswer( new SurveyAnswer( surveys[1] ) ) );
            // Only the first survey counts as skipped, though the second one's state is named
            // SkippedToUserAnalytics.
            Assert.True( persistence.IsQuestionSkipped( "use" ) && !persistence.IsQuestionSkipped( "first_use" ) );
            Assert.Equal( new[] { "2=yes" }, _host.Calls );
        }
    }
}
