namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The trial data the host's licensing wrapper hands over; no member is read here.
    /// </summary>
    public class SnagitTrialInfo
    {
    }
}
