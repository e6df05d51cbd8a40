using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Survey
{
    /// <summary>
    /// Survey responses for a single user on a single survey
    /// </summary>
    public class UserSurveyResponses
    {
        /// <summary>
        /// The unique id of the survey.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string SurveyId { get; set; }

        /// <summary>
        /// The questions the user has responded to.  If the user has finished the survey,
        /// this list will contain a response for every question in the survey.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public List<UserSurveyResponse> SurveyResponses { get; set; }
    }
}
