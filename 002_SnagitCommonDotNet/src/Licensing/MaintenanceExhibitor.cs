using System;
using System.Threading;
using System.Windows.Threading;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Exibits the maintenance window upon request.
    /// </summary>
    public class MaintenanceExhibitor : ILicensingInterop, IDisposable
    {
        private readonly ICommonMessageLogger m_Logger;

        /// <summary>
        /// Tracks how long to wait, since a license attempt failed, before retrying to display the maintenance window.
        /// </summary>
        private Timer m_RetryTimer;

        /// <summary>
        /// Dispatcher to use when executing delayed work.
        /// </summary>
        private readonly Dispatcher m_Dispatcher;

        /// <summary>
        /// Tracks whether a call to <see cref="OnApplicationFocused"/> should trigger the delayed maintenance work.
        /// </summary>
        private bool m_MaintenanceTimerEnabled;

        /// <summary>
        /// Holds onto the results of <see cref="RetryGracePeriodInSeconds"/> so we only hit the registry once.
        /// </summary>
        private int m_RetryGracePeriodInSeconds;

        public MaintenanceExhibitor()
        {
            // Falls back to the current thread's dispatcher when no WPF Application is running.
            m_Dispatcher = System.Windows.Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            m_Logger = Dependency.DependencyContainer?.Resolve<ICommonMessageLogger>();
        }

        /// <summary>
        /// Displays the maintenance window without delay.
        /// </summary>
        /// <param name="licenseInfo">A final singular final license to consume.</param>
        public void Present(SnagitLicenseInfo licenseInfo)
        {
            DisplayMaintenance(licenseInfo);
        }

        /// <summary>
        /// Attempts to display the maintenance window, but with less overhead when possible.
        /// </summary>
        /// <param name="licenseInfo">A final singular final license to consume.</param>
        public void OnRefreshMaintenanceInfo(SnagitLicenseInfo licenseInfo)
        {
            if (licenseInfo == null)
                return;

            ShowMaintenanceIfConditionsAreRight(licenseInfo);
        }

        /// <summary>
        /// Called when a 'previously deactivated' instance of Snagit has become focused again.
        /// Fires the pending maintenance timer immediately if one is running (IWM-1395).
        /// </summary>
        public void OnApplicationFocused()
        {
            if (!m_MaintenanceTimerEnabled)
                return;

            m_Logger?.LogInfo("Offline Activation - Premature maintenance delay expired, attempting to show maintenance window after application focus.");
            // Fires the pending timer right away; Timeout.Infinite keeps it from repeating.
            m_RetryTimer?.Change(0, Timeout.Infinite);
        }

        /// <summary>
        /// Starts the timer off that we wait before displaying the maintenance screen during an offline activation failure (IWM-1522).
        /// </summary>
        private void RestartMaintenanceTimer(SnagitLicenseInfo licenseInfo)
        {
            // Each call creates a new Timer without disposing any earlier one, and the earlier
            // timer can still fire.
            m_MaintenanceTimerEnabled = true;

            // The callback runs on a thread-pool thread, which is why OnMaintenanceTimeout
            // marshals back to the dispatcher before touching UI.
            m_RetryTimer = new Timer(state => OnMaintenanceTimeout(licenseInfo), null,
                (int)TimeSpan.FromSeconds(RetryGracePeriodInSeconds).TotalMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Gets the configured delay we should use between license attempt failures, before we display the maintenance window.
        /// </summary>
        private int RetryGracePeriodInSeconds
        {
            get
            {
                if (m_RetryGracePeriodInSeconds > 0)
                    return m_RetryGracePeriodInSeconds;

                // The delay is at least 1 second even when the registry value is 0 or negative,
                // and it is read only once; for example, a stored value of 0 becomes 1.
                return m_RetryGracePeriodInSeconds = Math.Max(1, RegistryConfig.GetValue(IntItem.RetryMaintenanceInfoDisplayDelay));
            }
        }

        /// <summary>
        /// Handles the timeout of our delay timer. From which point we set off to show (or not) the maintenance screen.
        /// </summary>
        private void OnMaintenanceTimeout(SnagitLicenseInfo licenseInfo)
        {
            // The timer is disposed before the check runs again; if messages are still blocked,
            // ShowMaintenanceIfConditionsAreRight creates a fresh one.
            Close();

            m_MaintenanceTimerEnabled = false;

            // IWM-1395: In the event that a previously deactivated instance of Snagit is focused
            // and OnApplicationFocused failed to present the maintenance window... we bring it back here on the dispatcher.
            m_Dispatcher?.Invoke(() =>
            {
                ShowMaintenanceIfConditionsAreRight(licenseInfo);
            });
        }

        /// <summary>
        /// Displays the maintenance window if the conditions are right.
        /// </summary>
        /// <param name="licenseInfo">Object which holds the maintenance information.</param>
        private void ShowMaintenanceIfConditionsAreRight(SnagitLicenseInfo licenseInfo)
        {
            // While user messages are blocked, the check is retried after the grace period rather
            // than dropped.
            if (!UserMessagePermitter.CanShowMessage())
            {
                RestartMaintenanceTimer(licenseInfo);
                return;
            }

            if (MaintenanceMessagePermitter.CanShowMessage(licenseInfo))
            {
                DisplayMaintenance(licenseInfo);
            }
        }

        /// <summary>
        /// Present the maintenance window to the user.
        /// </summary>
        /// <param name="licenseInfo">Object which holds the maintenance information.</param>
        private void DisplayMaintenance(SnagitLicenseInfo licenseInfo)
        {
            // If the factory cannot be resolved, the window is still shown, but with a null
            // DataContext.
            var factory = Dependency.DependencyContainer?.Resolve<IMaintenanceViewModelFactory>();
            var window = new MaintenanceWindow
            {
                DataContext = factory?.MakeViewModel(licenseInfo)
            };

            // licenseInfo must not be null here; Present does not check it.
            m_Logger?.LogInfo("Offline Activation - Displaying maintenance expiration window. Maintenance ID: " 
                + licenseInfo.MaintID + ". Maintenance Expiration: " 
                + licenseInfo.MaintExpirationDate + ". URL: " 
                + licenseInfo.MaintenanceWebViewUrl + ".");

            window.Show();
        }

        /// <summary>
        /// Releases the retry timer.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
        
        /// <summary>
        /// Disposes the retry timer, if any.
        /// </summary>
        private void Close()
        {
            m_RetryTimer?.Dispose();
            m_RetryTimer = null;
        }
    }
}
