namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Keeps the machine and display awake while an output runs.
    /// </summary>
    public interface IPowerOptions
    {
        void PreventSleep();
        void AllowSleep();
    }
}
