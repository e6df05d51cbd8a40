/*
 * Mirrors three static System.Environment methods as instance members, so callers can be given any
 * implementation.
 */
namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IEnvironment
    {
        string GetFolderPath(System.Environment.SpecialFolder specialFolder);
        string ExpandEnvironmentVariables(string name);
        string GetEnvironmentVariable(string name, System.EnvironmentVariableTarget target);
    }
}
