using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Create a new user with the given email address and display name, requesting a particular obsadex ID
    /// </summary>
    [DataContract]
    public class ProvisionUserRequest
    {
        [DataMember(Name = "obsaDexId")]
        public string ObsaDexId { get; set; }

        [DataMember(Name = "emailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        public override string ToString()
        {
            // Only email and display name are written; the requested ObsaDexId is left out of
            // this text.
            return "email: " + EmailAddress + "; displayName: " + DisplayName + ";";
        }
    }
}
