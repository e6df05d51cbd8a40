using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.About
{
	public class AboutDialogViewModel : ViewModelBase, IAboutDialog
	{
		#region Constructors

		/// <summary>
		/// The controller is dereferenced here without a null check, so it must be non-null, while
		/// the later command lambdas tolerate a null controller through ?.
		/// </summary>
		public AboutDialogViewModel(IAboutDialogController controller, IMessageBoxFactory messageBoxFactory)
		{
			_controller = controller;
			_messageBoxFactory = messageBoxFactory;

			// Initialize the display strings immediately on construction
			VersionDisplay = controller.GetVersionString();
			CopyrightDisplay = controller.GetCopyrightString();
			ServerDisplay = controller.GetServerString();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Entry point for native hosts: it re-reads the version string, which the Window overload
		/// does not. It then fills the license and image properties before the window exists, so
		/// the new window's bindings read the finished values.
		/// </summary>
		public void ShowAboutDialog(IntPtr parentHandle)
		{
			VersionDisplay = _controller.GetVersionString();
			ShowAboutDialogInternal();
			AboutDialog aboutWindow = new AboutDialog { DataContext = this };
			aboutWindow.ShowDialog(parentHandle);
		}

		/// <summary>
		/// Same sequence for a WPF owner; VersionDisplay keeps the value read in the constructor.
		/// </summary>
		public void ShowAboutDialog(Window parent)
		{
			ShowAboutDialogInternal();
			AboutDialog aboutWindow = new AboutDialog { DataContext = this };
			aboutWindow.ShowDialog(parent);
		}

		/// <summary>
		/// Called to get license info and image information for display.
		/// </summary>
		private void ShowAboutDialogInternal()
		{
			// Runs on every show and assigns LicenseInfo afresh before appending, so repeated
			// opens rebuild the text rather than growing it.
			SnagitLicenseInfo licInfo = _controller.GetLicenseInfo();

			// A license type outside these three makes the lookup below throw
			// KeyNotFoundException, but only when beta mode is off, since the conditional skips
			// the lookup otherwise.
			Dictionary<LicenseType, string> nameMap = new Dictionary<LicenseType, string>()
			{
				{ LicenseType.LicenseSingleUser, Resources.AboutDlgLicensedCopyMessage },
				{ LicenseType.LicenseMultiUser, Resources.AboutMultiUserLicense },
				{ LicenseType.LicenseEval, Resources.AboutUnregisterdVersion },
			};

			LicenseInfo =_controller.IsBetaMode() ? Resources.AboutBetaVersion : nameMap[licInfo.LicenseType];

			if (_controller.UsePassiveLicensing())
			{
				LicenseInfo += " (P)";
			}

			Uri uri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Resources/Logos/obsadex_logo_flexible.png");

			// Maintenance lines are added only when the expiration text parses under the invariant
			// culture, a maintenance ID is present and the copy is not an evaluation. The date is
			// then shown in the current culture's short format, and each line is joined with a
			// carriage return.
			if(DateTime.TryParse(licInfo.MaintExpirationDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime maintExpirationDate)
				&& !string.IsNullOrEmpty(licInfo.MaintID)
				&& licInfo.LicenseType != LicenseType.LicenseEval)
			{
				LicenseInfo += "\r" + string.Format(Resources.AboutMaintId, licInfo.MaintID);
				LicenseInfo += "\r" + string.Format(Resources.AboutMaintExpiration, maintExpirationDate.ToShortDateString());
			}

			// BeginInit and EndInit bracket the UriSource assignment so the image is initialized
			// once from the pack URI in the resource assembly; the icon and credit images below
			// follow the same pattern.
			BitmapImage logo = new BitmapImage();
			logo.BeginInit();
			logo.UriSource = uri;
			logo.EndInit();
			LogoSource = logo;

			BitmapImage largeIcon = new BitmapImage();
			largeIcon.BeginInit();
			largeIcon.UriSource = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Resources/LargeIcon.ico");
			largeIcon.EndInit();
			LargeIconSource = largeIcon;

			BitmapImage abbyyCredit = new BitmapImage();
			abbyyCredit.BeginInit();
			abbyyCredit.UriSource = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Resources/Third Party/" + Resources.AbbyyLogoFilename);
			abbyyCredit.EndInit();
			AbbyyCreditSource = abbyyCredit;
		}

		#endregion Methods

		#region Members

		/// <summary>
		/// For binding to <see cref="AboutDialog"/> windows content areas.
		/// </summary>
		public bool IsRegistered
		{
			get => _isRegistered;
			set => SetProperty(ref _isRegistered, value);
		}

		public string LicenseInfo
		{
			get => _licenseInfo;
			set => SetProperty(ref _licenseInfo, value);
		}

		public string VersionDisplay
		{
			get => _versionDisplay;
			set => SetProperty(ref _versionDisplay, value);
		}

		public string CopyrightDisplay
		{
			get => _copyrightDisplay;
			set => SetProperty(ref _copyrightDisplay, value);
		}

		public string ServerDisplay
		{
			get => _serverDisplay;
			set => SetProperty(ref _serverDisplay, value);
		}

		public string OrganizationDisplay
		{
			get => _organizationDisplay;
			set => SetProperty(ref _organizationDisplay, value);
		}

		public ImageSource LargeIconSource
		{
			get => _largeIconSource;
			set => SetProperty(ref _largeIconSource, value);
		}

		public ImageSource LogoSource
		{
			get => _logoSource;
			set => SetProperty(ref _logoSource, value);
		}

		public ImageSource AbbyyCreditSource
		{
			get => _abbyyCreditSource;
			set => SetProperty(ref _abbyyCreditSource, value);
		}

		/// <summary>
		/// Binding for the notice credits button.
		/// </summary>
		public RelayCommand OnCreditsCommand => _onCreditsCommand??= new RelayCommand(CreditsNotices);

		/// <summary>
		/// Binding for the the Support command
		/// </summary>
		public RelayCommand<Window> OnSupportCommand => _onSupportCommand??= new RelayCommand<Window>((a) => _controller?.OnSupport(new WindowInteropHelper(a).Handle));

		/// <summary>
		/// Binding for the PrivacyPolicy command
		/// </summary>
		public RelayCommand OnPrivacyPolicyCommand => _onPolicyPolicyCommand ??= new RelayCommand(() => _controller?.OnPrivacyPolicy());

		/// <summary>
		/// Created lazily and cached so every binding read gets the same command instance; running
		/// it with a native handle calls the IntPtr overload of ShowAboutDialog.
		/// </summary>
		public RelayCommand<IntPtr> ShowAboutDialogCommand => _showAboutDialogCommand ?? (_showAboutDialogCommand = new RelayCommand<IntPtr>(ShowAboutDialog));

		/// <summary>
		/// Binding for the detailed info.
		/// </summary>
		public RelayCommand<Window> OnDetailedBuildInfoCommand => _detailedBuildInfoCommand ??= new RelayCommand<Window>(DetailedBuildInfo);

		#endregion Members

		#region EventCallbacks

		/// <summary>
		/// The factory is cast to IMessageBoxFactoryInterop, so a factory that does not implement
		/// that interface throws InvalidCastException here.
		/// </summary>
		private void CreditsNotices()
		{
			((IMessageBoxFactoryInterop)_messageBoxFactory).ShowMessageBox(MessageBoxType.AboutDialogCredits, false);
		}

		/// <summary>
		/// Hidden action: build details open only if a Ctrl key and a Shift key, on either side,
		/// are held when the command runs; otherwise the click does nothing. The window is turned
		/// into its native handle for the controller.
		/// </summary>
		private void DetailedBuildInfo(Window a)
		{
			if((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) &&
				(Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)))
			{
				_controller?.OnDetailedBuildInfo(new WindowInteropHelper(a).Handle);
			}
		}

		#endregion EventCallbacks

		#region Member Data

		private readonly IAboutDialogController _controller;
		private readonly IMessageBoxFactory _messageBoxFactory;
		private bool _isRegistered;
		private string _licenseInfo;
		private string _versionDisplay;
		private string _copyrightDisplay;
		private string _serverDisplay;
		private string _organizationDisplay;
		private ImageSource _largeIconSource;
		private ImageSource _logoSource;
		private ImageSource _abbyyCreditSource;
		private RelayCommand _onCreditsCommand;
		private RelayCommand<Window> _onSupportCommand;
		private RelayCommand _onPolicyPolicyCommand;
		private RelayCommand<IntPtr> _showAboutDialogCommand;
		private RelayCommand<Window> _detailedBuildInfoCommand;

		#endregion Member Data
	}
}
