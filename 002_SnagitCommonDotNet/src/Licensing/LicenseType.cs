/*
 * Lists license kinds, with style rule SA1300 switched off only around the enum's declaration.
 */
namespace SnagitCommonDotNet.Licensing
{
# pragma warning disable SA1300 // Element should begin with upper-case letter
  public enum LicenseType
#pragma warning restore SA1300 // Element should begin with upper-case letter
  {
    LicenseSingleUser,
    LicenseMultiUser,
    LicenseEval
  }
}
