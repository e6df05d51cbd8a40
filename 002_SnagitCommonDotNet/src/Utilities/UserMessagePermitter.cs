using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.VideoFromImages;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Utilities
{
	public static class UserMessagePermitter
	{
		/// <summary>
		/// The first blocker found is logged and returns false. A missing container or parent
		/// window wrapper blocks messages. Other services that fail to resolve do not block.
		/// </summary>
		public static bool CanShowMessage()
		{
			var parentWindowWrapper = Dependency.DependencyContainer?.Resolve< IParentWindowWrapper >();
			var commonMessageLogger = Dependency.DependencyContainer?.Resolve< ICommonMessageLogger >();
			if( parentWindowWrapper == null || !parentWindowWrapper.IsWindowForegroundedAndVisible() )
			{
				commonMessageLogger?.LogInfo( "Not showing message because the Snagit UI is not active." );
				return false;
			}

			// If we're capturing, it's possible for any message to pop up at any time.
			// Since that's really disruptive to the user, we should message those in
			//  less 'live' ways, so that we know that the user will see it eventually,
			//  or at least will see it later in the application.
			var appUtilsController = Dependency.DependencyContainer?.Resolve< IAppUtilsController >();
			if( appUtilsController?.IsCaptureActive() == true )
			{
				commonMessageLogger?.LogInfo( "Not showing message because Snagit is actively capturing." );
				return false;
			}

			// The cast requires the registered IVideoFromImagesInterop to be a
			// VideoFromImagesViewModel; any other implementation throws InvalidCastException here.
			var videoFromImagesViewModel = (VideoFromImagesViewModel)Dependency.DependencyContainer?.Resolve< IVideoFromImagesInterop >();
			if( videoFromImagesViewModel?.IsActive == true )
			{
				commonMessageLogger?.LogInfo( "Not showing message because Snagit is actively capturing (VfI)." );
				return false;
			}

			if( appUtilsController?.IsNativeChildWindowOpen() == true )
			{
				commonMessageLogger?.LogInfo( "Not showing messages because there's a capture region open." );
				return false;
			}

			var windowUtil = Dependency.DependencyContainer?.Resolve< IWindowUtil >();
			// Open windows and an active modal window each block messages independently.
			if( windowUtil?.AreWindowsOpen() == true || windowUtil?.IsModalWindowActive() == true )
			{
				commonMessageLogger?.LogInfo( "Not showing messages because there's a Snagit window active." );
				return false;
			}

			return true;
		}
	}
}
