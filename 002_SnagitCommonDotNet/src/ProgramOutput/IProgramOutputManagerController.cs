/*
 * Declares one check for whether a given executable exists, marked SecurityCritical.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace SnagitCommonDotNet.ProgramOutput
{
  [SecurityCritical]
  public interface IProgramOutputManagerController
  {
    bool ProgramExists(string executable);
  }
}
