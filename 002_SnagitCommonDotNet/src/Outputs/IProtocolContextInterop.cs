namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// An interop that allows us to invoke protocol events from C# common lib
  /// </summary>
  public interface IProtocolContextInterop
  {
    /// <summary>
    /// Passes a protocol string through to native handlers.
    /// </summary>
    void FireProtocolEvent(string protocolStr);
  }
}
