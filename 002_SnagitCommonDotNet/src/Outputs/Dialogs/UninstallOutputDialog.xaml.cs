/*
 * Asks whether to uninstall a named output, offering to uninstall, to uninstall and restart, or to
 * cancel. The choice is stored in Result before the window closes, so the caller can read it
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
	public partial class UninstallOutputDialog
	{
		/// <summary>
		/// Built once per dialog from the system question icon; Int32Rect.Empty takes the whole
		/// icon at its own size.
		/// </summary>
		private readonly System.Windows.Media.ImageSource _questionIcon =
			Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Question.Handle, Int32Rect.Empty,
				BitmapSizeOptions.FromEmptyOptions());

		public UninstallOutputDialog(string outputName)
		{
			this.InitializeComponent();

			AreYouSureTextBlock.Text = string.Format(SnagitCommonDotNetRes.Resources.OptionsOutputsUninstallPrompt, outputName);
		}

		public ImageSource QuestionIcon
		{
			get
			{
				return this._questionIcon;
			}
		}

		/// <summary>
		/// Closing the window without using a button leaves Result at the enum's default value.
		/// </summary>
		public UninstallOutputDialogResult Result { get; private set; }

		private void OnUninstallAndRestartClicked(object sender, RoutedEventArgs e)
		{
			this.Result = UninstallOutputDialogResult.UninstallAndRestart;
			this.Close();
		}

		private void OnUninstallClicked(object sender, RoutedEventArgs e)
		{
			this.Result = UninstallOutputDialogResult.Uninstall;
			this.Close();
		}

		private void OnCancelClicked(object sender, RoutedEventArgs e)
		{
			this.Result = UninstallOutputDialogResult.Cancel;
			this.Close();
		}
	}
}
