using SnagitCommonDotNet.Utilities;

using Newtonsoft.Json;

namespace SnagitCommonDotNet.Survey.Model
{
    /// <summary>
    /// Unrecognised strings in JSON deserialize as Undefined instead of failing.
    /// </summary>
    [JsonConverter(typeof(TolerantStringEnumConverter), AnswerSaveState.Undefined)]
    public enum AnswerSaveState
    {
        Undefined       = 0,
        SavedLocally    = 1,
        SavedToUserAnalytics = 2,
        /// <summary>
        /// Tracked in analytics but not to be posted to the web API (SendToApiServer is false).
        /// </summary>
        SkippedToUserAnalytics = 3,
        /// <summary>
        /// Complete is 10, leaving gaps after the intermediate states; persisted values depend on
        /// these numbers.
        /// </summary>
        Complete = 10
    }
}
