using System.Collections.Generic;
using System.Linq;

namespace SnagitCommonDotNet.Licensing
{
  /// <summary>
  /// Persists maintenance data on this machine; SerializeInfo may throw argument exceptions that
  /// the caller must handle.
  /// </summary>
  public interface IMaintenanceInfoCache
  {
    /// <summary>
    /// This method serializes a list of serialziable objects to the designated location on this machine.
    /// Expect argument exceptions if the ProgramDataDirectory doesn't exist
    /// it will become the responsibility of the caller to handle all exceptions from this method when calling
    /// </summary>
    void SerializeInfo(List<MaintenanceCacheData> data);

    /// <summary>
    /// This method deserializes a list of serialziable objects from the designated location on this machine/
    /// </summary>
    List<MaintenanceCacheData> DeserializeInfo();
  }
}
