namespace ObsaDex.CloudServices.Api.Apis.Activation
{
    /// <summary>
    /// Sent by name, e.g. "SingleUser".
    /// </summary>
    public enum LicenseType
    {
        Unknown,
        SingleUser,
        MultiUser
    }
}
