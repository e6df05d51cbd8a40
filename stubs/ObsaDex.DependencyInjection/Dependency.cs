// Stand-in for the maker's dependency-injection library: only the members this project calls.
namespace ObsaDex.DependencyInjection
{
    /// <summary>
    /// Holds the application-wide container.
    /// </summary>
    public static class Dependency
    {
        public static IDependencyContainer DependencyContainer { get; set; }
    }
}
