namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// used by the editor and capture modules to activate built-in outputs (i.e. clipboard, email, android device, etc..)
  /// </summary>
  public interface IBuiltInOutputHandler
  {
    /// <summary>
    /// Takes ids such as the numeric OutputIds values.
    /// </summary>
    void ActivateBuiltInOutput(string id);
  }
}
