/*
 * COM declaration, matched by its GUID, of the Windows Shell association UI interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SnagitCommonDotNet.Utilities
{
    [GuidAttribute("1f76a169-f994-40ac-8fc8-0959e8874710")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplicationAssociationRegistrationUI
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LaunchAdvancedAssociationUI([MarshalAs(UnmanagedType.LPWStr)] string pszAppRegName);
    }
}
