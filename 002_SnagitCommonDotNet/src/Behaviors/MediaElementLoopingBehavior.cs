using System;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// <see cref="Behavior{MediaElement}"/> that Loops back to the beginning of a <see cref="MediaElement"/> when is has ended.
  /// </summary>
  public class MediaElementLoopingBehavior : Behavior<MediaElement>
  {
    protected override void OnAttached()
    {
      AssociatedObject.MediaEnded += OnMediaEnded;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.MediaEnded -= OnMediaEnded;
    }

    private void OnMediaEnded(object sender, EventArgs e)
    {
      if (null == AssociatedObject)
      {
        return;
      }

      AssociatedObject.Position = TimeSpan.Zero;
    }
  }
}
