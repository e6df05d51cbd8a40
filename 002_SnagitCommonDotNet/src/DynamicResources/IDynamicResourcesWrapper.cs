namespace SnagitCommonDotNet.DynamicResources
{
  /// <summary>
  /// Wraps dynamic resources; DownloadResources should run at startup before GetResource is relied
  /// on.
  /// </summary>
  public interface IDynamicResourcesWrapper
  {
    /// <summary>
    /// Call when the application is started. This will download resources from the dynamic
    /// resources dll to use through the application.
    /// </summary>
    void DownloadResources();

    /// <summary>
    /// retrieves a dynamic resource.  if the requested id isn't in the resource object, the default value is returned instead.
    /// </summary>
    string GetResource(string resourceId, string defaultValue);
  }
}
