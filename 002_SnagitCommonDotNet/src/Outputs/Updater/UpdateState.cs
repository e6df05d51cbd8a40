namespace SnagitCommonDotNet.Outputs.Updater
{
  /// <summary>
  /// Usual flow: None, Available, InProgress, then PendingRestart until a restart.
  /// </summary>
  public enum UpdateState
  {
    /// <summary>
    /// Nothing going on. The default state.
    /// </summary>
    None,

    /// <summary>
    /// An update is available and waiting for the user to act on
    /// </summary>
    Available,

    /// <summary>
    /// Update has been submitted to the server and the update is in progress
    /// </summary>
    InProgress,

    /// <summary>
    /// The update has successfully gone through but we need to restart before the changes are live.
    /// </summary>
    PendingRestart,
  }
}
