/*
 * Shows the result of installing an output. It binds to the installed output and exposes its icon.
 * In restart mode it offers Restart Now or Later; otherwise it shows only OK. The caller reads
 * DialogResult to learn whether a restart was asked for.
 */
using System.IO.Packaging;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNetRes;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
	/// <summary>
	/// Interaction logic for OutputInstalledDialog.xaml
	/// </summary>
	public partial class OutputInstalledDialog : CommonWindow
	{
		private readonly BitmapSource _outputIcon;

		public BitmapSource OutputIcon
		{
			get
			{
				return this._outputIcon;
			}
		}

		public OutputInstalledDialog(ObsaDexOutput output, BitmapSource icon, bool promptForRestart)
		{
			this.DataContext = output;
			// The icon is stored before InitializeComponent, and OutputIcon raises no change
			// notification, so this is the only value the markup will ever see.
			this._outputIcon = icon;

			this.InitializeComponent();

			// In restart mode Enter picks Restart Now and Escape picks Later; otherwise the single
			// OK button takes both keys.
			if (promptForRestart)
			{
				// This will need to restart for the update to complete
				Title = SnagitCommonDotNetRes.Resources.OutputUpdateWindowTitle;
				WindowDescription.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowDescription;
				RestartNowButton.Visibility = Visibility.Visible;
				RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.OutputUpdateRestartLater;
				RestartNowButton.IsDefault = true;
				RestartLaterOkButton.IsCancel = true;
			}
			else
			{
				Title = SnagitCommonDotNetRes.Resources.OutputInstalledWindowTitle;
				RestartNowButton.Visibility = Visibility.Collapsed;
				RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.Ok;
				RestartLaterOkButton.IsDefault = true;
				RestartLaterOkButton.IsCancel = true;
			}
		}

		/// <summary>
		/// Only this button sets DialogResult to true; Later or OK, as the cancel button, closes a
		/// modal dialog with false.
		/// </summary>
		private void OnRestartNowClicked(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
