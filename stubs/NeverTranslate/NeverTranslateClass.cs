// Stand-in for the maker's "never translate" marker library: only the member this project calls.
namespace NeverTranslateNS
{
    public static class NeverTranslateClass
    {
        /// <summary>
        /// Marks a literal as not for translation and returns it unchanged.
        /// </summary>
        public static string NeverTranslate(string text) => text;
    }
}
