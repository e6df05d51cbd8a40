namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class GetUserGroupsRequest
    {
        /// <summary>
        /// Create a request with a master admin's obsaDexId and an optional page of groups
        /// </summary>
        /// <param name="obsaDexId">master admin's obsadex id, leave as default to use current logged in user</param>
        /// <param name="take">Number of groups to return, if null uses API default length</param>
        /// <param name="from">Continuation token indicating where to start the next page</param>
        public GetUserGroupsRequest(string obsaDexId = "me", int? take = null, string from = null)
        {
            ObsaDexId = obsaDexId;
            Take = take;
            From = from;
        }

        /// <summary>
        /// Setters are private, so a request is fixed once built; build a new one per page, passing
        /// the continuation token as from.
        /// </summary>
        public string ObsaDexId { get; private set; }

        public int? Take { get; private set; }

        public string From { get; private set; }
    }
}
