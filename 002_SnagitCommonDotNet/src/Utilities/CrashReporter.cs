/*
 * Holds one process-wide crash reporter created from fixed product settings, support and privacy
 * links resolved through IRedirect, and an optional product bitmap. Initialize must run before
 * GetCrashFeedback does anything; Cleanup releases the reporter and clears it, after which both
 * Cleanup and GetCrashFeedback do nothing until the next Initialize.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Redirect;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Utilities
{
    public static class CrashReporter
    {
        public static void Initialize(IntPtr BitmapHandle)
        {
            // A null IRedirect from the container leaves the matching link null.
            string privacyPolicyUrl = DependencyContainer.Resolve<IRedirect>()?.ResolveRedirectToUrl(Redirects.TSPrivacy);
            string supportUrl = DependencyContainer.Resolve<IRedirect>()?.ResolveRedirectToUrl(Redirects.TSSupport);

            var factory = new CrashReporting.CrashReporterFactory();
            string cachedCrashDataPath = "\\cached_crash...big";
            var crashReporterParameters = new CrashReporting.CrashReporterParameters()
            {
                ProductIcon = IntPtr.Zero,
                CachedCrashDataPath = cachedCrashDataPath,
                SendCrashLater = true,
                SubmissionToken = "<crash-report-submission-token>",
                ProductName = "Snagit",
                PrivacyPolicyUrl = privacyPolicyUrl,
                ContactSupportUrl = supportUrl
            };
			try
			{
				// If the handle cannot be converted, the exception is swallowed and the reporter
				// is created without a product bitmap.
				BitmapSource image = Imaging.CreateBitmapSourceFromHBitmap(BitmapHandle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
				crashReporterParameters.ProductBitmap = image;
			}
			catch
            {
            }
            CrashReporter.crashReporter = factory.Create(crashReporterParameters);
			CrashReporter.crashReporter.Initialize();
		}

		public static void Cleanup()
        {
			CrashReporter.crashReporter?.Cleanup();
			CrashReporter.crashReporter = null;
		}

		public static void GetCrashFeedback(ref bool sendCrash, ref string comments, ref string name, ref string email)
		{
			// The ref arguments are passed straight through; with no reporter they keep the
			// caller's values.
			CrashReporter.crashReporter?.GetCrashFeedback(ref sendCrash, ref comments, ref name, ref email);
		}

		private static CrashReporting.ICrashReporter crashReporter;
	}
}
