using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
  /// <summary>
  /// Provides a set of Features (Who's reference should be passed into ObsaDexExtensibilityFramework)
  /// with a thread-safe way to add and fetch new features.
  ///
  /// This basically provides an API for the FeatureResolver to use to add new features.
  /// `GetModules` is thread-safe, meaning it can be called from any thread without stomping out
  /// other threads that may be calling `AddFeature`s.
  /// </summary>
  public interface IThreadSafeFeatureProvider
  {
    /// <summary>
    /// Accepts a number of features, and adds them to the Collection, without locking the
    /// collection which would clear out the items.
    /// IMPORTANT: this requires Imports of `ObsaDex.ExtensibilityFramework`
    /// </summary>
    void AddFeatures(IEnumerable<IFeature> features);

    /// <summary>
    /// Fetches all modules of a given type, based on the generic
    /// passed (If no modules of the given type exists, an empty list is returned).
    /// The returned IEnumerable is thread-safe despite other threads calling AddFeatures.
    /// </summary>
    IReadOnlyList<T> GetModules<T>()
      where T : IFeatureModule;

    /// <summary>
    /// Event exectuted whenever new modules have been added, allowing
    /// consumers to access if they need to really wait until they are available.
    /// </summary>
    event EventHandler<ModulesAddedEventArgs> ModulesAdded;
  }
}
