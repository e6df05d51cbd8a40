/*
 * Modal dialog offering sign-in. The sign-in button only raises SignedInClicked for outside code,
 * and SignedInSuccessful closes the dialog with a true result. The close button closes it with
 * false.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet;

public partial class ScreencastInfoDialog
{
    #region Events

    public event EventHandler SignedInClicked;

    #endregion

    #region Constructors

    public ScreencastInfoDialog()
    {
        InitializeComponent();
    }

    #endregion

    #region Methods

    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }

    private void Window_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMove();
    }

    public void SignedInSuccessful()
    {
        // Marshals the activation and close onto the UI thread, since the call can arrive from
        // outside the dialog's own handlers.
        UtilityMethods.CallOnUIThread(() =>
        {
            Activate();
            DialogResult = true;
            Close();
        }, false);
    }

    private void BtnSignIn_OnClick(object sender, RoutedEventArgs e)
    {
        SignedInClicked?.Invoke(sender, e);
    }
    #endregion
}
