using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Action performed on some sort of UI event (Button click, mouse enter, etc) to request focus for a given target element. This is just
  /// a wrapper around WPF's <see cref="UIElement.Focus"/> method that can be used within the XAML
  /// </summary>
  public class FocusElementAction : TargetedTriggerAction<DependencyObject>
  {
    /// <summary>
    /// DP that determines if all the text should be selected after receiving focus (only used if the target of the trigger)
    /// is a textbox 
    /// </summary>
    public static readonly DependencyProperty SelectAllTextProperty = DependencyProperty.Register(nameof(SelectAllText),
      typeof(bool), typeof(FocusElementAction), new PropertyMetadata(false));

    /// <summary>
    /// Determines if all the text should be selected after receiving focus (only used if the target of the trigger)
    /// is a textbox 
    /// </summary>
    public bool SelectAllText
    {
      get => (bool)GetValue(SelectAllTextProperty);
      set => SetValue(SelectAllTextProperty, value);
    }

    protected override void Invoke(object parameter)
    {
      if (!(Target is IInputElement target))
      {
        return;
      }

      // Setting the focused element of the focus scope keeps the logical focus there even if
      // keyboard focus is elsewhere, such as when another window is active.
      FocusManager.SetFocusedElement(FocusManager.GetFocusScope(Target), target);
      // Keyboard focus is then requested; this can fail if the target is disabled, hidden or not
      // focusable.
      target.Focus();
      // SelectAllText has no effect unless the target is a TextBox.
      if (target is TextBox targetTextInput && SelectAllText)
      {
        targetTextInput.SelectAll();
      }
    }
  }
}
