using Microsoft.WindowsAPICodePack.Taskbar;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    internal sealed class TaskbarManagerWrapper : ITaskbarManager
    {
        public TaskbarManager GetInstance()
        {
            return TaskbarManager.Instance;
        }

        public bool GetIsPlatformSupported()
        {
            return TaskbarManager.IsPlatformSupported;
        }

        public void SetProgressState( TaskbarProgressBarState state )
        {
            TaskbarManager.Instance.SetProgressState( state );
        }

        public void SetProgressValue( int currentValue, int maximumValue )
        {
            TaskbarManager.Instance.SetProgressValue( currentValue, maximumValue );
        }
    }
}
