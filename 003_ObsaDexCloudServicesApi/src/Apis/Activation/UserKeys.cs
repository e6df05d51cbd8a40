using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Activation
{
    /// <summary>
    /// All product keys held by one user's account.
    /// </summary>
    public class UserKeys : List<ProductKey>
    {
    }
}
