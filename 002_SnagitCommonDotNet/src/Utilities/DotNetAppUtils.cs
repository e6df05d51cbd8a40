using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using SnagitCommonDotNet.Registry;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonControls;
using WPFCommonControls.Themes;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///     Contains utilities for .NET application start up and initialization.
	/// </summary>
	public abstract partial class DotNetAppUtils : IDotNetAppUtils
	{
		private readonly IRegistryConfig _registry;

		protected DotNetAppUtils(IRegistryConfig registry)
		{
			_registry = registry;
		}

		/// <summary>
		///		Creates the main application object for the executable that derives from System.Windows.Application and 
		///		loads any themes that the application will need. 
		/// </summary>
		/// <returns>The application object that has been loaded with its themes.</returns>
		protected abstract Application CreateApplication();

		/// <summary>
		///		The type of application for the user interface components.
		/// </summary>
		/// <returns>The asocciated application type.</returns>
		public virtual ApplicationType ApplicationType()
		{
			return SnagitCommonDotNet.Utilities.ApplicationType.Common;
		}

		/// <summary>
		///     Make sure that the application object is created.
		/// </summary>
		public void EnsureApplication()
		{
			// Both switches are set before the Application is created so network calls use the
			// system TLS defaults and strong crypto.
			AppContext.SetSwitch("System.Net.DontEnableSystemDefaultTlsVersions", false);
			AppContext.SetSwitch("System.Net.DontEnableSchUseStrongCrypto", false);

			Application app = CreateApplication();
			// The app stays alive when windows close; only an explicit Shutdown ends it.
			app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
			app.Exit += AppExit;

			// Must be set before any window renders to take effect process-wide.
			if(_registry.GetValue(BoolItem.ForceSoftwareRendering))
			{
				RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
			}

			FontUtils.SetDefaultApplicationFont();
		}

		private void AppExit(object sender, ExitEventArgs e)
		{
			var app = (Application)sender;
			// Unsubscribing first keeps the Shutdown call below from running this handler again.
			app.Exit -= AppExit;
			app.Shutdown(); // Explicitly call Shutdown to prevent lingering UI after returning from main
		}

		/// <summary>
		///		Loads any themes that the will be used in the application. Classes that derive
		///		from this class must call this method from <see cref="CreateApplication"/>.
		/// </summary>
		public void LoadThemes(int themeNum)
		{
			// Force the ApplicationThemeSwitcher to be WPF-Only
			ApplicationThemeSwitcher switcher = ApplicationThemeSwitcher.Instance;
			switcher.IsWPFEmbedded = true;

			switcher.Load(new Uri("/SnagitCommonDotNet;component/Themes/Generic.xaml", UriKind.Relative));
			// Throws if themeNum is outside the range of AvailableThemes.
			switcher.CurrentTheme = switcher.AvailableThemes[themeNum];
		}

		public void InitializeColorPicker(ColorPickerMode defaultMode)
		{
			ColorPicker.SetDefaultMode(defaultMode);
			// Subscribed before the first load; a reload that changes the swatches may fire this
			// handler and write the file back.
			ColorPicker.MyColorsSwatchesChanged += ColorPicker_MyColorSwatchesChanged;
			ReloadColorPickerMyColors();
		}

		public void ReloadColorPickerMyColors()
		{
			// If colors are identical, don't update
			MyColors colors = MyColorSerialization.Instance.DeserializeFromFile();
			// Skipping identical lists avoids a change event that would re-save the file and
			// notify other processes again.
			if(ColorPicker.MyColorsSwatches.SequenceEqual(colors.Colors))
			{
				return;
			}

			// Must be done on the Main Thread
			Application.Current.Dispatcher.Invoke(
				() => { ColorPicker.SetMyColors(colors.Colors); });
		}

		private static void ColorPicker_MyColorSwatchesChanged(object sender, EventArgs e)
		{
			// Save first, then tell the capture and editor processes to reload from the file.
			var colors = new MyColors { Colors = ColorPicker.MyColorsSwatches.ToList() };
			MyColorSerialization.Instance.SerializeToFile(colors);

			IIPCNotifyController notify = DependencyContainer.Resolve<IIPCNotifyController>();
			notify.SendIPCNotify(IPCNotifyProcess.processSnagItCapture, IPCNotifyWhich.ipcColorPickerReloadMyColors,
				string.Empty, false);

			notify.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcColorPickerReloadMyColors,
				string.Empty, false);
		}

		/// <summary>
		///		Sets the UI culture for the application 
		/// </summary>
		/// <param name="languageCode">Language code that aligns with the localized resource language</param>
		public void SetUICulture(string languageCode)
		{
			try
			{
				// Sets both the current thread and the default for threads created later.
				var culture = new CultureInfo(languageCode);
				Thread.CurrentThread.CurrentUICulture = culture;
				CultureInfo.DefaultThreadCurrentUICulture = culture;
			}
			catch(CultureNotFoundException)
			{
				// Unknown language codes fall back to FallBackLanguage; a null code is not caught
				// here.
				var culture = new CultureInfo(FallBackLanguage);
				Thread.CurrentThread.CurrentUICulture = culture;
				CultureInfo.DefaultThreadCurrentUICulture = culture;
			}
		}
	}
}
