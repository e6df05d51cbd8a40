using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Only obsaDexId is read; any other fields in the reply are ignored.
    /// </summary>
    [DataContract]
    public class ProvisionUserResponse
    {
        [DataMember(Name = "obsaDexId")]
        public string ObsaDexId { get; set; }
    }
}
