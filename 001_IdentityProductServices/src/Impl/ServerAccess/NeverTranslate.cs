namespace Identity.Product.Services.Impl.ServerAccess
{
    /// <summary>
    /// Names the services know and no translation may touch: a profile data key and a survey ID.
    /// </summary>
    internal static class NeverTranslate
    {
        public const string ProfilePictureUrl = "ProfilePictureUrl";
        public const string TrialTeardownSurvey = "TrialTeardownSurvey";
    }
}
