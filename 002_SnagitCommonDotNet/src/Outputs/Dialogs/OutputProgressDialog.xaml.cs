/*
 * Shows progress for one named output as a filling or indeterminate bar, with an optional Cancel
 * button. Closing the window runs the caller's cancel action unless CancelOnClose has been cleared
 * or cancelling was not allowed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
	public partial class OutputProgressDialog : CommonWindow
	{
		private readonly Action _cancelCallback;
		private readonly bool _canCancel;
		private readonly SharingStateViewModel _sharingState;

		public SharingStateViewModel SharingState
		{
			get
			{
				return this._sharingState;
			}
		}

		public bool CancelOnClose
		{
			get { return _cancelOnClose; }
			set { _cancelOnClose = value; }
		}
		/// <summary>
		/// Defaults to true; clearing it lets the window close without running the cancel action.
		/// </summary>
		private bool _cancelOnClose = true;

		public OutputProgressDialog(string outputName, bool isDeterminate, bool canCancel, SharingStateViewModel sharingState, Action cancelAction)
		{
			_sharingState = sharingState;
			InitializeComponent();

			_canCancel = canCancel;
			Title = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarTitle, outputName);
			ProgressBarBody.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarBody, outputName);
			_cancelCallback = cancelAction;

			CancelButton.Visibility = canCancel ? Visibility.Visible : Visibility.Collapsed;
			ProgressBarControl.IsIndeterminate = !isDeterminate;
		}

		/// <summary>
		/// The close is never blocked; the callback only runs alongside it.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (CancelOnClose && _canCancel)
			{
				_cancelCallback();
			}
		}
	}
}
