/*
 * Chooses between the machine-wide HKLM and per-user HKCU roots for config items.
 */
namespace SnagitCommonDotNet.Registry
{ 
    public enum RegistryKeyRoot
    {
        HKLM,
        HKCU
    }
}
