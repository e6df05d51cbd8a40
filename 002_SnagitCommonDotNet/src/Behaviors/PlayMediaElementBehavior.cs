using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Attach this to a <see cref="MediaElement"/> to play it from the start or stop it when <see cref="IsPlaying"/> changes.
  /// </summary>
  public class PlayMediaElementBehavior : Behavior<MediaElement>
  {
    public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register(
      nameof(IsPlaying),
      typeof(bool),
      typeof(PlayMediaElementBehavior),
      new PropertyMetadata(false, StartStopPropertyChanged));

    /// <summary>
    /// Determines if the media is supposed to start or stop
    /// </summary>
    public bool IsPlaying
    {
      get => (bool)GetValue(IsPlayingProperty);
      set => SetValue(IsPlayingProperty, value);
    }

    /// <summary>
    /// Handles a change in the desired media playing state
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="args">Arguments about what changed</param>
    private static void StartStopPropertyChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // Fires for any change of IsPlaying, including one set in XAML before the behavior is
      // attached.
      if (!(sender is PlayMediaElementBehavior target))
      {
        return;
      }

      target.UpdatePlayingState();
    }

    /// <summary>
    /// Updates the state of the media to match <see cref="IsPlaying"/>
    /// </summary>
    private void UpdatePlayingState()
    {
      // A value set before attachment is not applied here, and OnAttached does not apply it later.
      if (AssociatedObject == null)
      {
        return;
      }

      // Play and Pause only take effect when the MediaElement's LoadedBehavior is Manual.
      if (IsPlaying)
      {
        // Position is reset in both branches, so playing always starts from the beginning and
        // stopping rewinds.
        AssociatedObject.Position = TimeSpan.Zero;
        AssociatedObject.Play();
      }
      else
      {
        AssociatedObject.Position = TimeSpan.Zero;
        AssociatedObject.Pause();
      }
    }
  }
}
