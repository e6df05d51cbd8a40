namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The trial data the host hands over; no member of it is read in this library.
    /// </summary>
    public class SnagitTrialInfo
    {
    }
}
