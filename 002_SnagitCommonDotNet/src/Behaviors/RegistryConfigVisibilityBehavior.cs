using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// If a value defined in Registry is equal to the target value 'X' then make the associated UIElement visible,
  /// otherwise collapse it
  /// </summary>
  public class RegistryConfigVisibilityBehavior : Behavior<UIElement>
  {
    private BoolItem _registryItem;
    private bool _visibleValue;

    #region Constructor

    public RegistryConfigVisibilityBehavior()
    {
      // By default the element is shown when the stored value is true.
      VisibleValue = true;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Registry value to be checked
    /// </summary>
    public BoolItem RegistryItem
    {
      get => _registryItem;
      set => _registryItem = value;
    }

    /// <summary>
    /// The value to check against (if registry value equals this value, UI element becomes visible)
    /// </summary>
    public bool VisibleValue
    {
      get => _visibleValue;
      set => _visibleValue = value;
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// Set visibility according to what's in the registry
    /// </summary>
    protected override void OnAttached()
    {
      // Read once on attach; later changes to the stored value do not update the visibility.
      var value = RegistryConfig.GetValue(RegistryItem);
      // Collapsed rather than Hidden, so a hidden element takes no layout space.
      AssociatedObject.Visibility = value == VisibleValue ? Visibility.Visible : Visibility.Collapsed;
    }

    #endregion
  }
}
