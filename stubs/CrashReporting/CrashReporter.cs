// Stand-in for the crash-reporting library: only the members this project calls. There is no
// crash service here: the reporter records nothing, sends nothing and asks the user nothing.
using System;
using System.Windows.Media.Imaging;

namespace CrashReporting
{
    public class CrashReporterParameters
    {
        public IntPtr ProductIcon { get; set; }

        public BitmapSource ProductBitmap { get; set; }

        public string CachedCrashDataPath { get; set; }

        public bool SendCrashLater { get; set; }

        public string SubmissionToken { get; set; }

        public string ProductName { get; set; }

        public string PrivacyPolicyUrl { get; set; }

        public string ContactSupportUrl { get; set; }
    }

    public interface ICrashReporter
    {
        void Initialize();

        void Cleanup();

        void GetCrashFeedback( ref bool sendCrash, ref string comments, ref string name, ref string email );
    }

    public class CrashReporterFactory
    {
        public ICrashReporter Create( CrashReporterParameters parameters )
        {
            return new NoCrashReporter();
        }

        /// <summary>
        /// Leaves the feedback values as the caller set them.
        /// </summary>
        private sealed class NoCrashReporter : ICrashReporter
        {
            public void Initialize()
            {
            }

            public void Cleanup()
            {
            }

            public void GetCrashFeedback( ref bool sendCrash, ref string comments, ref string name, ref string email )
            {
            }
        }
    }
}
