/*
 * Group member record of four settable strings, with no serialization attributes or behavior.
 */
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class GroupMember
    {
        public string Id { get; set; }

        public string ObsaDexId { get; set; }

        public string EmailAddress { get; set; }

        public string Role { get; set; }
    }
}
