/*
 * View model for the video-from-images mode. It tracks whether the mode is active, the current
 * position and a background color, and sends IPC notifications to the editor process for previous
 * image, next image and color changes. The controller is resolved once from the dependency
 * container; if the container is null, the sends are skipped.
 */
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.VideoFromImages
{
    public class VideoFromImagesViewModel : ViewModelBase, IVideoFromImagesInterop
    {
        private bool isAvtive;
        private VideoFromImagesPosition position;
        public Color _backgroundColor;

        public readonly Color DefaultBackgroundColor = Color.FromRgb(35, 40, 47);

        private readonly IIPCNotifyController ipcNotifyController = Dependency.DependencyContainer?.Resolve<IIPCNotifyController>();

        public VideoFromImagesViewModel()
        {
            _backgroundColor = DefaultBackgroundColor;
        }

        public void PreviousImage()
        {
            ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcGoPreviousImage, 0, false, false, false);
        }

        public void NextImage()
        {
            ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcGoNextImage, 0, false, false, false);
        }

        public void ChangeColor(Color backgroundColor)
        {
            // The local property is updated, raising its notification, before the editor is told.
            BackgroundColor = backgroundColor;
            var ba = backgroundColor.B;
            var bg = backgroundColor.G;
            // Packs blue into bits 16 to 23, green into bits 8 to 15 and red into bits 0 to 7. For
            // example, the default 35, 40, 47 gives 47*65536 + 40*256 + 35 = 3090467.
            var color = (ba << 16) + (bg << 8) + backgroundColor.R;
            ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcChangeVfiBackgroundColor, color, false, false, false);
        }
        public bool IsActive
        {
            get => isAvtive;
            set => SetProperty(ref isAvtive, value);
        }

        public VideoFromImagesPosition Position
        {
            get => position;
            set => SetProperty(ref position, value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }

        public void OnCurrentStateChanged(VideoFromImagesStates state)
        {
            // Any state other than Off counts as active.
            IsActive = !(state == VideoFromImagesStates.Off);
        }

        public void OnCurrentImageChanged(VideoFromImagesPosition pos)
        {
            Position = pos;
        }
    }
}
