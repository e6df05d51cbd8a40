// Stand-in for the maker's plugin SDK (extensibility framework): only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// A plugin module that shares captured files somewhere.
    /// </summary>
    public abstract class ObsaDexOutput : IFeatureModule
    {
        public abstract string Id { get; }

        public abstract string PluginId { get; }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract Version Version { get; }

        public abstract bool CanShowOptions { get; }

        public abstract bool HasMenu { get; }

        public abstract bool SupportsImages { get; }

        public abstract bool SupportsVideos { get; }

        public abstract bool SupportsAnimatedGifs { get; }

        public abstract bool CanReportProgress { get; }

        public abstract bool CanCancel { get; }

        public abstract OutputThreadingMode ThreadingMode { get; }

        public abstract IEnumerable<FileFormat> SupportedFileFormats { get; }

        public abstract void ShowOptions();

        public abstract IEnumerable<IOutputMenuItem> GetMenu();

        public abstract Task<bool> TryPrepareOutputAsync( string documentName );

        public abstract IEnumerable<OutputResultInfo> TryOutput( FileMetadata[] files, IOutputListener listener,
            CancellationToken cancellationToken );

        public abstract Task<IEnumerable<OutputResultInfo>> TryOutputAsync( FileMetadata[] files,
            IOutputListener listener, CancellationToken cancellationToken );
    }

    /// <summary>
    /// The thread the host runs an output's TryOutput on.
    /// </summary>
    public enum OutputThreadingMode
    {
        MainThread,
        STAWorkerThread,
        BackgroundWorkerThreadAsync
    }

    public enum OutputResult
    {
        Successful,
        Failed,
        Cancelled
    }

    /// <summary>
    /// What an output reports back for one file.
    /// </summary>
    public class OutputResultInfo
    {
        public OutputResult Result { get; set; }

        public object ClipboardData { get; set; }

        public string OutputLocation { get; set; }

        public string Message { get; set; }

        public Action OpenOutputDestinationAction { get; set; }
    }

    public interface IOutputListener
    {
        void ReportOutputProgress( int progress, int fileIndex );
    }

    public interface IOutputMenuItem
    {
    }

    public enum MenuItemOutputTiming
    {
        BeforeOutput,
        AfterOutput,
        DuringOutput
    }

    /// <summary>
    /// A menu entry whose callback runs before, during or after the output.
    /// </summary>
    public class ButtonOutputMenuItem : IOutputMenuItem
    {
        public string Text { get; set; }

        public MenuItemOutputTiming OutputTiming { get; set; }

        public Action Callback { get; set; }
    }

    public enum FileFormatType
    {
        Image,
        Video
    }

    /// <summary>
    /// A file format with its kind and file extensions.
    /// </summary>
    public sealed class FileFormat
    {
        public static readonly FileFormat PNG = new FileFormat( FileFormatType.Image, ".png" );
        public static readonly FileFormat JPG = new FileFormat( FileFormatType.Image, ".jpg", ".jpeg" );
        public static readonly FileFormat GIF = new FileFormat( FileFormatType.Image, ".gif" );
        public static readonly FileFormat BMP = new FileFormat( FileFormatType.Image, ".bmp" );
        public static readonly FileFormat TIF = new FileFormat( FileFormatType.Image, ".tif", ".tiff" );
        public static readonly FileFormat MP4 = new FileFormat( FileFormatType.Video, ".mp4" );

        internal static readonly FileFormat[] All = { PNG, JPG, GIF, BMP, TIF, MP4 };

        private readonly FileFormatType _type;
        private readonly string[] _extensions;

        private FileFormat( FileFormatType type, params string[] extensions )
        {
            _type = type;
            _extensions = extensions;
        }

        public bool IsOfType( FileFormatType type )
        {
            return _type == type;
        }

        public IEnumerable<string> GetExtensions()
        {
            return _extensions;
        }
    }

    public static class FileFormatUtils
    {
        /// <summary>
        /// The format with the given extension (with or without the dot, any case), or null.
        /// </summary>
        public static FileFormat GetFileFormatFromExtension( string extension )
        {
            var ext = "." + ( extension ?? string.Empty ).TrimStart( '.' ).ToLowerInvariant();
            return FileFormat.All.FirstOrDefault( format => format.GetExtensions().Contains( ext ) );
        }
    }

    /// <summary>
    /// Describes a file handed to an output.
    /// </summary>
    public abstract class FileMetadata
    {
        protected FileMetadata( string filePath, double fileSize, Size dimensions, FileFormat format )
        {
            FilePath = filePath;
            FileSize = fileSize;
            Dimensions = dimensions;
            Format = format;
        }

        public string FilePath { get; }

        public double FileSize { get; }

        public Size Dimensions { get; }

        public FileFormat Format { get; }
    }

    public class ImageMetadata : FileMetadata
    {
        public ImageMetadata( string filePath, double fileSize, Size dimensions, FileFormat format )
            : base( filePath, fileSize, dimensions, format )
        {
        }
    }

    public class AnimatedGifMetadata : FileMetadata
    {
        public AnimatedGifMetadata( string filePath, double fileSize, Size dimensions )
            : base( filePath, fileSize, dimensions, FileFormat.GIF )
        {
        }
    }

    public class VideoMetadata : FileMetadata
    {
        public VideoMetadata( string filePath, TimeSpan duration, double fileSize, Size dimensions, FileFormat format )
            : base( filePath, fileSize, dimensions, format )
        {
            Duration = duration;
        }

        public TimeSpan Duration { get; }
    }
}
