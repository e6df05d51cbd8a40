/*
 * Group reply holding an id, a name, and member and video entries as plain string lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class GroupResponse
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<string> Members { get; set; }

        public List<string> Videos { get; set; }
    }
}
