using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior that enforces visibility rules for "editor" child windows. This includes hiding
  /// the window if the editor gets minimized and closing the window if a parent window gets closed
  /// </summary>
  public class EditorChildWindowBehavior : Behavior<Window>
  {
    /// <summary>
    /// Static list of every live editor child window, so the static members below can reach them
    /// all.
    /// </summary>
    private static readonly List<EditorChildWindowBehavior> EditorBehaviors = new List<EditorChildWindowBehavior>();
    private static readonly IParentWindowWrapper ParentWindow;
    private Visibility _editorVisibility;

    #region Constructor

    /// <summary>
    /// Constructor (static used to avoid reallocating event handlers over and over)
    /// </summary>
    static EditorChildWindowBehavior()
    {
      // Resolved once per app domain, so a single WindowClosing handler serves every instance.
      ParentWindow = DependencyContainer.Resolve<IParentWindowWrapper>();
      ParentWindow.WindowClosing += (s, e) => CloseEditors();
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Show or hides our editor child windows
    /// </summary>
    /// <param name="show">True to show the windows, false to hide them</param>
    public static void ShowHideWindows(bool show)
    {
      // A copy is iterated because Close raises Closing, which removes the behavior from
      // EditorBehaviors during the loop.
      new List<EditorChildWindowBehavior>(EditorBehaviors).ForEach(behavior =>
      {
        if (show)
        {
          try
          {
            // Restores the visibility saved when the windows were hidden; a window that is closing
            // throws InvalidOperationException here, and that window is skipped.
            behavior.AssociatedObject.Visibility = behavior._editorVisibility;
          }
          catch (InvalidOperationException)
          {
          }

          return;
        }

        // Modal windows are closed instead of hidden, so no hidden modal dialog is left in place.
        if (behavior.AssociatedObject.IsModal())
        {
          behavior.AssociatedObject.Close();
          return;
        }

        // The current visibility is saved first so that showing again restores it, including a
        // window that was already hidden.
        behavior._editorVisibility = behavior.AssociatedObject.Visibility;
        behavior.AssociatedObject.Visibility = Visibility.Hidden;
      });
    }

    /// <summary>
    /// Closes all registered editor child windows
    /// </summary>
    private static void CloseEditors()
    {
      // Copied for the same reason as above: each Close removes an entry from EditorBehaviors.
      new List<EditorChildWindowBehavior>(EditorBehaviors).ForEach(behavior => behavior.AssociatedObject.Close());
    }

    #endregion

    #region Overridden methods

    protected override void OnAttached()
    {
      // Unregistering on Closing keeps windows that have closed out of later show, hide and close
      // passes.
      AssociatedObject.Closing += OnWindowClosing;
      EditorBehaviors.Add(this);
    }

    protected override void OnDetaching()
    {
      RemoveWindow();
    }

    #endregion

    #region Private methods

    private void OnWindowClosing(object sender, EventArgs e)
    {
      RemoveWindow();
    }

    private void RemoveWindow()
    {
      AssociatedObject.Closing -= OnWindowClosing;
      EditorBehaviors.Remove(this);
    }

    #endregion
  }
}
