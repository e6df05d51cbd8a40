using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior that prevents paste invalid characters for filenames on a <see cref="TextBox" />
  /// </summary>
  public class FileSafePasteBehavior : Behavior<TextBox>
  {
    /// <summary>
    /// Regex expression that matches any one character that the file system does not allow for a file name
    /// </summary>
    private static readonly string _offendingRegEx = @"[" + System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]";

    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }

      // A pasting handler sees the clipboard text before it is inserted and can cancel the paste.
      DataObject.AddPastingHandler(AssociatedObject, OnPaste);
    }

    protected override void OnDetaching()
    {
      if (AssociatedObject == null)
      {
        return;
      }

      DataObject.RemovePastingHandler(this.AssociatedObject, OnPaste);
    }

    /// <summary>
    /// Handles paste events from the user and prevents pasting invalid characters for filenames
    /// </summary>
    /// <param name="sender">Event sender - <see cref="TextBox"/>.</param>
    /// <param name="event">Event arguments - <see cref="DataObjectPastingEventArgs"/> that contains <see cref="string"/>.</param>
    private static void OnPaste(object sender, DataObjectPastingEventArgs @event)
    {
      // Only string data is checked; other formats pass through unchanged.
      var pasteText = @event?.SourceDataObject?.GetData(typeof(string)) as string;
      if (@event == null || pasteText == null)
      {
        return;
      }

      // Leading and trailing whitespace is trimmed before the check, so it never affects the
      // result.
      pasteText = pasteText.Trim();
      if (System.Text.RegularExpressions.Regex.IsMatch(pasteText, _offendingRegEx))
      {
        // Beep to let the user know the paste was rejected
        SystemSounds.Beep.Play();
        // Cancelling stops the whole paste, not just the matched characters.
        @event.CancelCommand();
      }
    }
  }
}
