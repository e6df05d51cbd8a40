// Stand-in for the maker's resource assembly: only the strings this project reads; each value is its key's own name.
namespace CommonManagedRes
{
    public static class IdentityProductSDK
    {
        public static string KeysFoundLabel => nameof(KeysFoundLabel);
        public static string CouldNotFindKeyTitle => nameof(CouldNotFindKeyTitle);
        public static string CouldNotFindKeyMessage => nameof(CouldNotFindKeyMessage);
        public static string FoundPrevVersionKey => nameof(FoundPrevVersionKey);
        public static string KeyEnteredForPrevVersion => nameof(KeyEnteredForPrevVersion);
    }
}
