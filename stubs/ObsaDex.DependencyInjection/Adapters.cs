// Stand-in for the maker's dependency-injection library: only the members this project calls.
// Neither adapter converts implicitly from a container's own types, so a call that passes a
// Unity lifetime manager or injection member binds to the caller's Unity extension methods.
namespace ObsaDex.DependencyInjection
{
    /// <summary>
    /// Container-neutral injection member.
    /// </summary>
    public class UnityInjectionMemberAdapter
    {
    }

    /// <summary>
    /// Container-neutral lifetime manager.
    /// </summary>
    public class UnityLifetimeManagerAdapter
    {
    }
}
