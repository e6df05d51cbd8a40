/*
 * Backs a debug menu with three commands that crash the app on purpose, in native code, in interop
 * or in managed code. Each command is created on first access and cached in its field; the native
 * and interop commands resolve their controller from the container every time they run.
 */
using System;
using System.Linq;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
    public class DebugMenuCrashViewModel : ViewModelBase
    {
        public DebugMenuCrashViewModel()
        {
        }

        public RelayCommand OnCrashInNativeCommand => _onCrashInNativeCommand ?? (_onCrashInNativeCommand = new RelayCommand(() =>
		{
			DependencyContainer.Resolve<ICrashInNativeController>().DoCrashInNative();
		}));

		private void ThrowException()
        {
            // Nothing here catches this, so the exception propagates to whatever executes the
            // managed-crash command.
            throw new ApplicationException("Crash in managed code requested from the debug menu.");
        }

		public RelayCommand OnCrashInInteropCommand => _onCrashInInteropCommand ?? (_onCrashInInteropCommand = new RelayCommand(() =>
		{
			DependencyContainer.Resolve<ICrashInInteropController>().DoCrashInInterop();
		}));

		public RelayCommand OnCrashInManagedCommand => _onCrashInManagedCommand ?? (_onCrashInManagedCommand = new RelayCommand(OnCrashInManagedCommandRun));

        private void OnCrashInManagedCommandRun()
        {
            ThrowException();
        }

        private RelayCommand _onCrashInManagedCommand;
		private RelayCommand _onCrashInNativeCommand;
		private RelayCommand _onCrashInInteropCommand;
    }
}
