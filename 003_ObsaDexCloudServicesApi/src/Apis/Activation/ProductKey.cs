namespace ObsaDex.CloudServices.Api.Apis.Activation
{
    /// <summary>
    /// One key of a user's account and what it unlocks.
    /// </summary>
    public class ProductKey
    {
        public string Key { get; set; }

        public KeyItem KeyItem { get; set; }
    }
}
