/*
 * Main reads leading "--name value" pairs. A command listed in HostCommands goes to RunHostAsync
 * before any URL or token is needed. Any other command requires a base URL, and Main then creates
 * one HttpClient and one client-credentials token provider in static fields that RunAsync and its
 * helpers read. TryAsync runs each command and turns its outcome into the exit code. Each cloud
 * command builds its clients and orders its calls so that a write comes before the read that shows
 * it; every result is printed through Show.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Assessment;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Apis.Survey;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Account;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Example
{
    /// <summary>
    /// Runs one job per command against the cloud services at one base URL (every service there), as
    /// a caller of the cloud-service clients does, and prints what comes back. Options, before the
    /// command: --url (or CLOUD_BASE_URL), --client and --secret (or CLOUD_CLIENT_ID and
    /// CLOUD_CLIENT_SECRET) for the client-credentials token; the client id is the caller's user id.
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// Printed when no URL or command is given, and again by TryAsync whenever RunAsync or
        /// RunHostAsync reports an unknown command.
        /// </summary>
        private const string Usage = "usage: Example.exe [--url <base>] [--client <id>] [--secret <secret>] <command> [arguments]\n"
            + "commands: upload <file> | file <id> | copy <id> | chown <id> <newOwner> | delete <id> | metadata <id> [<name> <value>]\n"
            + "  | thumbnail <id> [<fileName>] | collections [<name> <title> <description>] | assets <collection> [<name> <content>]\n"
            + "  | present [<fileId>] | profile <obsaDexId> [<key>=<value> ...] | survey <surveyId> <product> [<question> <answer>]\n"
            + "  | assessment <title> [<newOwnerOfCopy>]\n"
            + "desktop-library commands (no --url): registry <item> [<value>] | environment <redirectTarget> [Dev|Stage|Live]\n"
            + "  | features [<feature>=on|off ...] | url <url> | plugins <folder> [<protocolString> [<user>]] | manifest <url>\n"
            + "  | surveys <culture> trial|paid [<surveyId> <answer>|skip] | effect <effectType> [<setting>=<value> ...] | languages [<culture>]";

        /// <summary>
        /// Main assigns these fields only on the cloud path, after the host-command check, so they
        /// are still null while a host command runs.
        /// </summary>
        private static string _url;
        private static string _clientId;
        private static string _secret;
        /// <summary>
        /// Disposed when Main's using block ends; the token provider and every client that RunAsync
        /// builds share this single instance.
        /// </summary>
        private static HttpClient _http;
        private static IOauth2AccessTokenProvider _tokens;

        public static async Task<int> Main(string[] args)
        {
            var options = 0;
            while (options + 1 < args.Length && args[options].StartsWith("--"))
            {
                options += 2;
            }
            string Option(string name, string variable)
            {
                // Searches only within the option words, so a later argument spelled "--url" is
                // never taken as an option. When the option is absent, the environment variable is
                // used, and that can be null.
                var at = Array.IndexOf(args, "--" + name, 0, options);
                return at >= 0 ? args[at + 1] : Environment.GetEnvironmentVariable(variable);
            }
            var rest = args.Skip(options).ToArray();
            // Host commands are dispatched before the URL check, so they run even when no base URL
            // is configured.
            if (rest.Length > 0 && HostCommands.Contains(rest[0]))
            {
                return await TryAsync(rest[0], () => RunHostAsync(rest[0], rest.Skip(1).ToArray()));
            }
            _url = Option("url", "CLOUD_BASE_URL");
            // With neither the option nor the variable set, fixed placeholder credentials are
            // used.
            _clientId = Option("client", "CLOUD_CLIENT_ID") ?? "example";
            _secret = Option("secret", "CLOUD_CLIENT_SECRET") ?? "example-secret";
            if (_url == null || rest.Length == 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            _url = _url.TrimEnd('/') + "/";

            using (_http = new HttpClient())
            {
                // Built inside the using block so that it shares the one HttpClient; RunAsync
                // reaches both through the static fields.
                _tokens = new ClientCredentialAccessTokenProvider(new AccessTokenRequestConfig(_clientId, _secret, _url, null, null), _http);
                return await TryAsync(rest[0], () => RunAsync(rest[0], rest.Skip(1).ToArray()));
            }
        }

        /// <summary>
        /// Runs a command: 0 when done, 2 (with the usage) for an unknown command, 1 when it failed.
        /// </summary>
        private static async Task<int> TryAsync(string command, Func<Task<bool>> run)
        {
            try
            {
                // A false result means the command name was not recognised; this returns 2 and
                // prints the usage.
                if (!await run())
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                return 0;
            }
            catch (Exception e)
            {
                // Unwraps one level so that the inner error's type and message are what get
                // printed.
                e = e is TargetInvocationException ? e.InnerException : e;
                // The commands read a[0], a[1] and so on directly, so too few arguments surface
                // here as an IndexOutOfRangeException and are reported as a missing argument.
                var message = e is IndexOutOfRangeException ? "missing argument (run without a command for the usage)" : e.GetType().Name + ": " + e.Message;
                // Joins the message's lines with spaces so that each failure prints on a single
                // line.
                Console.Error.WriteLine($"{command} failed: {string.Join(" ", message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))}");
                return 1;
            }
        }

        /// <summary>
        /// One case per command; false for a command it does not know.
        /// </summary>
        private static async Task<bool> RunAsync(string command, string[] a)
        {
            var root = new Uri(_url);
            // The storage and asset clients are built before the switch, so they are constructed
            // even for commands that never use them, and even for an unknown command.
            var storage = new StorageClientFactory(_url, _http).Create(_tokens);
            var assets = new AssetClient(new AssetConfig(_url, _clientId, _secret, null, _url, ApiScopes.CollectionsModify), _http);
            switch (command)
            {
                case "upload":
                    // The stream is open only for the duration of the upload; the name sent is the
                    // last segment of the path.
                    using (var stream = File.OpenRead(a[0]))
                    {
                        Show("uploaded", await storage.UploadAndCompleteAsync(stream, Path.GetFileName(a[0])));
                    }
                    break;
                case "file":
                    Show("file", await storage.GetFileMetadataAsync(a[0]));
                    break;
                case "copy":
                    Show("copy", await storage.CopyFileAsync(a[0]));
                    break;
                case "chown":
                    Show("file", await storage.ChangeFileOwnerAsync(a[0], a[1]));
                    break;
                case "delete":
                    await storage.DeleteFileAsync(a[0]);
                    Show("deleted", a[0]);
                    break;
                case "metadata":
                    var metadata = new FileMetadataApi(_tokens, root, _http);
                    // With a name and a value given, the entry is written first, so the read that
                    // follows already includes it.
                    if (a.Length > 2)
                    {
                        await metadata.SetAsync(a[0], new MetadataEntry { Name = a[1], Value = a[2] });
                    }
                    Show("metadata", await metadata.GetAsync(a[0]));
                    break;
                case "thumbnail":
                    var thumbnail = await new ThumbnailApi(root, root, _tokens, _http)
                        .CreateThumbnailAsync(a[0], new ThumbnailRequestInfo(a.Length > 1 ? a[1] : "thumbnail.png"));
                    Show("thumbnail", thumbnail.Url);
                    // Readiness is checked once, immediately after creation, with no waiting.
                    Show("ready", await thumbnail.IsReadyAsync(_http));
                    break;
                case "collections":
                    // Three arguments create a collection first; the listing that follows includes
                    // it.
                    if (a.Length > 2)
                    {
                        await assets.CreateCollectionAsync(a[0], a[1], a[2]);
                    }
                    Show("collections", await assets.GetAllCollectionsAsync());
                    break;
                case "assets":
                    if (a.Length > 2)
                    {
                        // The new asset runs from today until 30 days later, with a[1] as its name
                        // and a[2] as its content.
                        Show("created", await assets.CreateAssetAsync(a[0], a[1], DateTime.Today, DateTime.Today.AddDays(30), a[2]));
                    }
                    Show("assets", await assets.GetAssetsInCollectionAsync(a[0]));
                    break;
                case "present":
                    // Without a file id, the media is created and completed with a null
                    // MediaFileId.
                    await PresentAsync(a.Length > 0 ? a[0] : null);
                    break;
                case "profile":
                    var profiles = new ProfileApi(_tokens, _url, _http);
                    if (a.Length > 1)
                    {
                        // Each argument after the id is split at its first '=', so a value may
                        // itself contain '='. An argument with no '=' makes pair[1] throw, which
                        // is reported as a missing argument; a repeated key makes ToDictionary
                        // throw.
                        var data = a.Skip(1).Select(pair => pair.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => new ProfileItem(pair[1]));
                        await profiles.UpsertProfileAsync(new UserProfile(a[0], UserProfile.DefaultProfileName, data));
                    }
                    Show("profiles", await profiles.GetProfilesAsync(a[0]));
                    // Reads the same id through the account client as well, so both views of the
                    // user are printed.
                    Show("user", await new AccountClient(_tokens, _url, _http).GetUserForObsaDexIdAsync(a[0]));
                    break;
                case "survey":
                    // With four arguments, an answer is recorded before the read. The read always
                    // uses a[0] and a[1], so this command needs at least two arguments.
                    if (a.Length > 3)
                    {
                        // The answer is posted under the caller's client id, the same id the read
                        // below asks for.
                        await StandInPostAsync($"surveys/{a[0]}/users/{_clientId}",
                            new { QuestionText = a[2], AnswerText = a[3], Language = "en", Platform = "Mono", Product = a[1], DownloadSource = "example" });
                    }
                    Show("survey", await new SurveyApi(_tokens, new ApiConfig(_url), _http).GetSurveyResponsesAsync(a[1], _clientId, a[0]));
                    break;
                case "assessment":
                    await AssessmentAsync(a[0], a.Length > 1 ? a[1] : null);
                    break;
                default:
                    // Returning false makes TryAsync print the usage and exit with 2.
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Provisions the caller, puts a media (of an uploaded file, if given) in a new folder, shares it
        /// with a new group and deletes it again.
        /// </summary>
        private static async Task PresentAsync(string fileId)
        {
            var present = new PresentApiFactory(new ApiConfig(_url), _http);
            var users = present.CreateUserApi(_tokens);
            var folders = present.CreateFolderApi(_tokens);
            var media = present.CreateMediaApi(_tokens);
            var groups = present.CreateGroupApi(_tokens);
            // Provisioning comes first so that the caller exists before any folder or media is
            // created for it.
            Show("provisioned", await users.EnsureUserIsProvisionedByObsaDexIdAsync(_clientId));
            Show("profile", await users.GetProfileAsync());
            var folder = await folders.CreateFolderAsync(_clientId, "Example");
            var made = await media.CreateAsync(new CreateMediaRequest { Title = "Example", ParentFolderHash = folder.Hash, MediaFileId = fileId });
            // Completes the media with the same file id it was created with.
            await media.CompleteAsync(made.Hash, new CompleteMediaRequest { MediaFileId = fileId });
            Show("media", await media.GetAsync(made.Hash));
            // Format "N" gives 32 hex digits without hyphens, so each run uses a group name it has
            // not used before.
            var group = Guid.NewGuid().ToString("N");
            await groups.AddMemberToGroupAsync("viewer@example.com", "Viewer", group);
            await groups.AddMediaToGroupAsync(made.Hash, group);
            Show("group members", await groups.GetGroupMembersAsync(group));
            // The media leaves the group before it is deleted; the group itself is not removed.
            await groups.RemoveMediaFromGroupAsync(made.Hash, group);
            Show("folder", await folders.GetRootFolderAsync(_clientId));
            await media.DeleteAsync(made.Hash);
            Show("media deleted", made.Hash);
            Show("instance", await present.CreateInstanceInformationApi().GetInstanceInformationAsync());
        }

        /// <summary>
        /// Creates an assessment, records one finished response as the caller, reads it back every way,
        /// copies it (handing the copy to newOwner, if given), clears and deletes it.
        /// </summary>
        private static async Task AssessmentAsync(string title, string newOwner)
        {
            var assessments = new AssessmentApi(_tokens, _url, _http);
            var id = (await assessments.CreateAssessmentAsync(new CreateAssessmentRequestModel { Title = title })).Id;
            // Set before the response is posted, so the response below carries a viewer id.
            await assessments.SetRequireUserIdAsync(id, true);
            // The response carries the caller's id, which the per-viewer read two lines below
            // filters on, plus a finish time.
            await StandInPostAsync($"v3/assessments/{id}/responses", new { ObsaDexId = _clientId, QuizFinishTime = DateTime.UtcNow });
            Show("assessment", await assessments.GetAssessmentAsync(id));
            Show("responses", (await assessments.GetAssessmentResponsesAsync(id)).GetResponsesByObsaDexId(_clientId));
            Show("analytics", await assessments.GetAnalyticsReportAsync(id));
            Show("details csv", await assessments.GetAssessmentDetailsCsvAsync(id));
            Show("analytics csv", await assessments.GetAssessmentAnalyticsCsvAsync(id));
            var copy = await assessments.CopyAssessmentAsync(id, new CopyAssessmentRequestModel { Title = title + " (copy)" });
            Show("copy", copy);
            if (newOwner != null)
            {
                // Only the copy changes owner, so the original stays with the caller for the clear
                // and delete steps below.
                await assessments.TransferAssessmentOwnershipAsync(copy.Id, newOwner);
                Show("copy handed to", newOwner);
            }
            // Responses are cleared before the assessment itself is deleted.
            Show("cleared", await assessments.ClearAssessmentDataAsync(id));
            Show("deleted", await assessments.DeleteAssessmentAsync(id, false));
        }

        /// <summary>
        /// Posts to a write endpoint only the stand-in has (a user's survey answer, a viewer's assessment
        /// response), so that the reads above have data.
        /// </summary>
        private static Task StandInPostAsync(string path, object body) =>
            _http.ExecuteRequestAsync(new Uri(new Uri(_url), path), HttpMethod.Post, body, _tokens);

        /// <summary>
        /// Strings print as they are; anything else prints as indented JSON with Version values
        /// written as strings, and null prints as "null".
        /// </summary>
        private static void Show(string label, object value) =>
            Console.WriteLine(label + ": " + (value as string ?? JsonConvert.SerializeObject(value, Formatting.Indented, new VersionConverter())));
    }
}
