using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// DataMember has no Name here, so the body uses ObsaDexId and Name exactly as spelled.
    /// </summary>
    [DataContract]
    public class CreateFolderRequest
    {
        [DataMember]
        public string ObsaDexId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
