using System;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Survey
{
    /// <summary>
    /// A user's response to a question on a single survey
    /// </summary>
    public class UserSurveyResponse
    {
        /// <summary>
        /// The text of the answer the user provided to the question
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string AnswerText { get; set; }

        /// <summary>
        /// The text of the question
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string QuestionText { get; set; }

        /// <summary>
        /// Unique ID of the client that sent the survey response
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string ClientId { get; set; }

        /// <summary>
        /// ObsaDex ID of the user who answered the survey
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string ObsaDexId { get; set; }

        /// <summary>
        /// The user's email, if the user has provided ObsaDex ID.
        /// </summary>
        [JsonProperty(Required = Required.AllowNull)]
        public string Email { get; set; }

        /// <summary>
        /// Desired interface language for the client application in [langcode-REGION] format.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string Language { get; set; }

        /// <summary>
        /// The platform on which the client was running, for example "Mac"
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string Platform { get; set; }

        /// <summary>
        /// The product name of the application on which the survey was presented
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string Product { get; set; }

        /// <summary>
        /// The date and time the user downloaded the product. If the user has a 
        /// ObsaDex ID, this entry will be the same as the UserAccount.CreateDate.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public DateTime DownloadDate { get; set; }

        /// <summary>
        /// The download source for the product.  Typically this will be a URL, but could
        /// be other tag-like things.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public string DownloadSource { get; set; }

        /// <summary>
        /// Set to true if the user is opted in to working with ObsaDex on email marketing
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public bool IsUserOptedInForEmailMarketing { get; set; }
    }
}
