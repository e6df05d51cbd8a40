using System.Runtime.InteropServices;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The Windows class that shows the default-apps settings for one application.
    /// </summary>
    [ComImport]
    [Guid( "1968106d-f3b5-44cf-890e-116fcb9ecef1" )]
    public class ApplicationAssociationRegistrationUI
    {
    }
}
