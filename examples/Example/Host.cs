/*
 * Builds one Host object, starts the library's dependency container, and registers that Host under
 * six controller interfaces, so every library service resolved afterwards that asks for one of
 * them reaches the same object and its state. RunHostAsync then makes sure a registry key under
 * the current user exists and runs the job named by the command on the arguments in a, passing
 * results to Show. The Host fields that jobs set, ManifestUrl and User, are the ones its callbacks
 * answer with, so a job sets them before calling into the library. RunHostAsync returns false for
 * an unknown command and true after any job finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using SnagitCommonDotNet.EffectVms;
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

namespace Example
{
    /// <summary>
    /// The native host's part for the desktop library: starts it, registers the host callbacks the jobs
    /// below call, and runs one job per command through what it resolves from the library's container.
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// The nine names the switch in RunHostAsync accepts; any other command reaches its default
        /// case and returns false.
        /// </summary>
        private static readonly string[] HostCommands = { "registry", "environment", "features", "url", "plugins", "manifest", "surveys", "effect", "languages" };

        /// <summary>
        /// Reads the static container that RunHostAsync fills, so it is only called after the host
        /// registrations there.
        /// </summary>
        private static T Resolve<T>() => Dependency.DependencyContainer.Resolve<T>();

        // Commands take an enum's names only; Enum.Parse would also take any number.
        private static T Named<T>(string name, StringComparison comparison = StringComparison.Ordinal) =>
            (T)Enum.Parse(typeof(T), Enum.GetNames(typeof(T)).FirstOrDefault(n => n.Equals(name, comparison)) ?? throw new ArgumentException($"no {typeof(T).Name} {name}"));

        /// <summary>
        /// Arguments are read by position without length checks, so a command run without the
        /// arguments it indexes throws before doing anything; only "languages" can run with none.
        /// </summary>
        private static async Task<bool> RunHostAsync(string command, string[] a)
        {
            // One instance behind all six interfaces: a value a job writes here, such as User, is
            // what the library later reads back through any of them.
            var host = new Host();
            DependencyInjection.Initialize();
            var container = Dependency.DependencyContainer;
            container.RegisterInstance<IFeatureSwitchController>(host);
            container.RegisterInstance<IRedirect>(host);
            container.RegisterInstance<IOutputController>(host);
            container.RegisterInstance<ISignInContextController>(host);
            container.RegisterInstance<ITrackerbirdController>(host);
            container.RegisterInstance<IObsaDexIdentityWrapperController>(host);
            // The installer makes the user's version key; the library only writes into it.
            Registry.CurrentUser.CreateSubKey(typeof(RegistryKeyPath).GetField(nameof(RegistryKeyPath.SnagitVersion)).GetCustomAttribute<DescriptionAttribute>().Description).Dispose();
            switch (command)
            {
                case "registry":
                    var config = Resolve<IRegistryConfig>();
                    // Tries BoolItem, IntItem and StringItem in that order and parses the name in
                    // the first enum that has it, with case-sensitive matching; the result is the
                    // boxed enum value, whose runtime type picks the typed setter and getter
                    // below.
                    var item = new[] { typeof(BoolItem), typeof(IntItem), typeof(StringItem) }.Where(t => Enum.GetNames(t).Contains(a[0]))
                        .Select(t => Enum.Parse(t, a[0])).FirstOrDefault() ?? throw new ArgumentException("no registry item " + a[0]);
                    // A second argument writes first, so the value shown afterwards reads back
                    // what was just set; bool.Parse takes "true" or "false" in any casing, and
                    // int.Parse throws on anything non-numeric.
                    if (a.Length > 1)
                    {
                        switch (item)
                        {
                            case BoolItem flag: config.SetValue(flag, bool.Parse(a[1])); break;
                            case IntItem number: config.SetValue(number, int.Parse(a[1])); break;
                            // Only the three enums can yield item, so whatever is not a BoolItem
                            // or IntItem here is a StringItem.
                            default: config.SetValue((StringItem)item, a[1]); break;
                        }
                    }
                    // The attribute sits on the enum field of that name; the key is shown as root,
                    // then path and name joined with no separator.
                    var attribute = item.GetType().GetField(a[0]).GetCustomAttribute<ConfigItemAttribute>();
                    Show("item", $"{attribute.KeyRoot} {attribute.KeyPath}{attribute.KeyName}{(attribute.ReadOnly ? ", read-only" : "")}");
                    // The cast to object gives the three branches of the conditional one common
                    // type.
                    Show("value", item is BoolItem b ? config.GetValue(b) : item is IntItem n ? config.GetValue(n) : (object)config.GetValue((StringItem)item));
                    break;
                case "environment":
                    var environments = Resolve<IServerEnvironmentManager>();
                    Show("environment", environments.GetServerEnvironment().ToString());
                    // a[0] is the redirect target and a[1] an optional new environment; the
                    // environment is shown before and after the switch, and the redirect is looked
                    // up only after any switch.
                    if (a.Length > 1)
                    {
                        // Case-insensitive here, unlike the feature names, so any casing of a
                        // ServerEnvironment name is accepted.
                        environments.SetServerEnvironment(Named<ServerEnvironment>(a[1], StringComparison.OrdinalIgnoreCase));
                        Show("switched to", environments.GetServerEnvironment().ToString());
                    }
                    Show("redirect", Resolve<IRedirectUrl>().FromTarget(a[0])?.AbsoluteUri ?? "none for a blank target");
                    break;
                case "features":
                    var switches = FeatureSwitchManager.Instance();
                    // Each argument is "Name=on" to enable; "Name=off", "Name=yes" or a bare
                    // "Name" all disable, since only an exact "on" after the "=" counts.
                    foreach (var pair in a.Select(s => s.Split('=')))
                    {
                        switches.SetFeatureSwitchEnabled(Named<SwitchedFeature>(pair[0]), pair.Length > 1 && pair[1] == "on");
                    }
                    // Lists every SwitchedFeature, not just the ones set, each labelled with its
                    // feature name and restart flag and mapped to IsFeatureEnabled.
                    Show("features", Enum.GetValues(typeof(SwitchedFeature)).Cast<SwitchedFeature>()
                        .ToDictionary(f => $"{f} ({f.GetFeatureName()}{(f.GetRestartRequired() ? ", needs a restart" : "")})", switches.IsFeatureEnabled));
                    Show("set in the host", switches.FeatureNames());
                    break;
                case "url":
                    var parser = Resolve<IUrlParserInterop>();
                    // All four parts are taken from the same string a[0] and shown together as one
                    // object.
                    Show("url", new { Scheme = parser.Scheme(a[0]), Host = parser.Host(a[0]), Path = parser.Path(a[0]), Query = parser.QueryParameters(a[0]) });
                    break;
                case "plugins":
                    // A relative directory is made absolute against the current working directory
                    // before the library scans it.
                    await Resolve<IFeatureResolver>().ResolveFeaturesInDirectoryAsync(Path.GetFullPath(a[0]));
                    if (a.Length > 1)
                    {
                        Resolve<IProtocolContextInterop>().FireProtocolEvent(a[1]);
                    }
                    if (a.Length > 2)
                    {
                        // User is set before OnSignedIn so that sign-in handlers asking the host
                        // get IsUserSignedIn true and the client id from this argument.
                        host.User = a[2];
                        Resolve<ISignInContextInterop>().OnSignedIn();
                    }
                    // Modules are listed after the optional protocol and sign-in events, so a
                    // recording module already holds what it received.
                    Show("modules", Resolve<IThreadSafeFeatureProvider>().GetModules<IFeatureModule>());
                    break;
                case "manifest":
                    // The host's update check (IOutputUpdater) also needs the output icons (WPF) and the hidden
                    // architecture version, so the library's own downloader and parser run here, by name.
                    host.ManifestUrl = a[0];
                    // Both types are looked up by full name in the assembly that defines
                    // IOutputController, and the downloader is built by the container like any
                    // other service.
                    var library = typeof(IOutputController).Assembly;
                    var downloader = container.Resolve(library.GetType("SnagitCommonDotNet.Outputs.Utilities.IOutputDownloader"));
                    // The method is called with no arguments and its result cast to Task<string>
                    // before awaiting.
                    var xml = await (Task<string>)downloader.GetType().GetMethod("DownloadOutputManifestXmlAsync").Invoke(downloader, null);
                    if (xml == "")
                    {
                        Show("manifest", "none: the download failed");
                        break;
                    }
                    // The parser is built through its constructor that takes the manifest text,
                    // then GetManifestEntries is called on it by name.
                    var manifest = Activator.CreateInstance(library.GetType("SnagitCommonDotNet.Outputs.Utilities.OutputManifestParser"), xml);
                    Show("entries", manifest.GetType().GetMethod("GetManifestEntries").Invoke(manifest, null));
                    break;
                case "surveys":
                    // The UI culture is set before LoadSurveys runs; a[1] must be exactly "trial"
                    // for trial mode, anything else means not trial.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(a[0]);
                    var trial = a[1] == "trial";
                    var surveys = Resolve<ISurveyLoader>().LoadSurveys("surveys.json", trial);
                    Show("surveys", surveys.Select(s => new { s.Id, s.Question, s.Answers }));
                    if (a.Length > 3)
                    {
                        var survey = surveys.FirstOrDefault(s => s.Id == a[2]) ?? throw new ArgumentException("no survey " + a[2]);
                        // Selected is the answer's position in Answers, or -1 when the text
                        // matches none; "skip" is the only unmatched text allowed, e.g. with
                        // Answers ["Yes","No"], "No" gives 1 and "skip" gives -1 with the skip
                        // flag set.
                        survey.Selected = Array.IndexOf(survey.Answers, a[3]);
                        if (survey.Selected < 0 && a[3] != "skip")
                        {
                            throw new ArgumentException($"{a[2]} has no answer {a[3]}");
                        }
                        var persistence = Resolve<ISurveyPersistence>();
                        // The answer is saved before the sync, and the answered and skipped flags
                        // are read back by survey id only after both.
                        Show("saved", persistence.SaveAnswer(new SurveyAnswer(survey, a[3] == "skip", trial)).ToString());
                        Show("synced", persistence.SyncToRemote());
                        Show("answered, skipped", (persistence.IsQuestionAnswered(survey.Id), persistence.IsQuestionSkipped(survey.Id)).ToString());
                    }
                    break;
                case "effect":
                    // Called only to reject names that are not EffectType names; its result is not
                    // used.
                    Named<EffectType>(a[0]);
                    // The characters after the first six of the effect name are appended to the
                    // EffectSettings type name to find a settings subclass; when no type has that
                    // name the base EffectSettings is created.
                    var settings = (EffectSettings)Activator.CreateInstance(typeof(EffectSettings).Assembly.GetType(typeof(EffectSettings).FullName + a[0].Substring(6)) ?? typeof(EffectSettings));
                    foreach (var pair in a.Skip(1).Select(s => s.Split('=')))
                    {
                        var property = settings.GetType().GetProperty(pair[0]) ?? throw new ArgumentException($"{a[0]} has no setting {pair[0]}");
                        // Conversion uses the invariant culture, so "1.5" parses the same whatever
                        // the current culture.
                        property.SetValue(settings, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(pair[1]));
                    }
                    // Only primitive, enum and string properties are shown, formatted with the
                    // invariant culture.
                    Show("settings", settings.GetType().GetProperties().Where(p => p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))
                        .ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(settings), CultureInfo.InvariantCulture)));
                    break;
                case "languages":
                    if (a.Length > 0)
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(a[0]);
                    }
                    var languages = Resolve<ISupportedLanguageProvider>();
                    var cultures = Resolve<ICultureRetriever>();
                    Show("supported", languages.GetSupportedLanguages().Select(c => $"{c.Name} {languages.GetTwoToThreeLetterCodeMapping(c.TwoLetterISOLanguageName)}"));
                    Show("machine", cultures.GetLocalMachineCultureInfo().DisplayName);
                    var ui = cultures.GetCurrentAppUICulture();
                    // Maps the app culture's two-letter code to the product's three-letter one; an
                    // empty result is shown as "none".
                    var code = languages.GetTwoToThreeLetterCodeMapping(ui.TwoLetterISOLanguageName);
                    Show("app", $"{ui.DisplayName}, product language code: {(code != "" ? code : "none")}");
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The host callbacks the jobs call, answering from what the commands give them; members no job
        /// calls throw.
        /// </summary>
        private sealed class Host : IFeatureSwitchController, IRedirect, IOutputController, ISignInContextController,
            ITrackerbirdController, IObsaDexIdentityWrapperController
        {
            // Switches live for this run only, as the controller's contract says.
            private readonly Dictionary<string, bool> _switches = new Dictionary<string, bool>();
            /// <summary>
            /// Survey ids this host has posted during the run; HasSurveyAnswer only checks
            /// presence, so posting an id twice changes nothing it reports.
            /// </summary>
            private readonly List<string> _posted = new List<string>();

            /// <summary>
            /// Set by the manifest job before the library asks for it; null in every other job.
            /// </summary>
            public string ManifestUrl { get; set; }

            /// <summary>
            /// Null until the plugins job gets a third argument; it decides both IsUserSignedIn and
            /// GetClientId.
            /// </summary>
            public string User { get; set; }

            /// <summary>
            /// A name never set reads as disabled.
            /// </summary>
            public bool IsFeatureEnabled(string featureName) => _switches.TryGetValue(featureName, out var enabled) && enabled;

            /// <summary>
            /// Setting a name again overwrites its earlier value.
            /// </summary>
            public void SetFeatureSwitchEnabled(string featureName, bool enabled) => _switches[featureName] = enabled;

            public List<string> FeatureNames() => _switches.Keys.ToList();

            /// <summary>
            /// Reports the running executable's assembly name as the product name.
            /// </summary>
            public string GetProductName() => Assembly.GetEntryAssembly().GetName().Name;

            public string GetOutputManifestUrl() => ManifestUrl;

            public string GetClientId() => User;

            public bool IsUserSignedIn() => User != null;

            // Tokens come from the identity service's sign-in, which this host does not run.
            public string GetAccessToken() => null;

            public string GetSignInToken() => null;

            public string GetRefreshToken() => null;

            public string GetClientSecret() => null;

            public void SetCustomProperty(int index, string propertyValue) => Console.WriteLine($"host: analytics property {index} = {propertyValue}");

            /// <summary>
            /// Prints the answer, records the id and always reports success.
            /// </summary>
            public bool PostSurveyAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing)
            {
                Console.WriteLine($"host: posted {surveyId}: {questionText} {answerText}");
                _posted.Add(surveyId);
                return true;
            }

            public bool HasSurveyAnswer(string surveyId) => _posted.Contains(surveyId);

            /// <summary>
            /// From here on, the members no job calls all throw NotSupportedException.
            /// </summary>
            public bool IsSignedIn => throw new NotSupportedException();
            public string ResolveRedirectToUrl(string redirect) => throw new NotSupportedException();
            public bool LaunchRedirect(string redirect) => throw new NotSupportedException();
            public bool LaunchHelpRedirect(string redirect) => throw new NotSupportedException();
            public bool LaunchRedirectWithParameter(string targetName, string parameterName, string parameterValue) => throw new NotSupportedException();
            public bool PrepareScreencast() => throw new NotSupportedException();
            public void NotifyOutputInstalled(string outputId) => throw new NotSupportedException();
            public void TryToRestartSnagit() => throw new NotSupportedException();
            public void TrackOutput(string outputId) => throw new NotSupportedException();
            public bool VerifySignature(string dllPath) => throw new NotSupportedException();
            public bool SignOut() => throw new NotSupportedException();
            public void SignInAsync() => throw new NotSupportedException();
            public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) => throw new NotSupportedException();
            public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) => throw new NotSupportedException();
            public string GetNextManualReachOutMessage() => throw new NotSupportedException();
            public bool SyncWithServer(bool forceSync) => throw new NotSupportedException();
            public void RestartTracking() => throw new NotSupportedException();
            public string GetUserFullName => throw new NotSupportedException();
            public string GetUserEmail => throw new NotSupportedException();
            public string GetUserProfilePictureUrl => throw new NotSupportedException();
            public void RefuseTrialSurveyCompletion() => throw new NotSupportedException();
        }
    }
}
