/*
 * Runs one document through an output plugin and keeps the shared sharing state, taskbar progress
 * and power settings in step with it. OutputAsync blocks sleep, runs PerformOutput, shows any
 * exception in a message box, and in its finally resets progress, frees the thumbnail handle and
 * allows sleep again. PerformOutput builds file metadata, starts progress with a new cancellation
 * source, lets the plugin prepare, then runs it on the thread its ThreadingMode asks for before
 * deleting temporary files and reporting the result. The plugin gets this object as its listener,
 * so ReportOutputProgress updates progress while it runs, and CancelOutput and
 * ForceCleanupAfterOutput can act on the output in flight.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Taskbar;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Outputs
{
    public class Outputter : IOutputter, IOutputterInterop, IOutputListener, IDisposable
    {
        private readonly IOutputController _outputController;
        private readonly SharingStateViewModel _sharingState;
        private readonly IShareHistory _shareHistory;
        private readonly IToaster _toaster;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IFileAccessor _fileAccessor;
        private readonly ITaskbarManager _taskbarManager;
        private readonly IObsaDexOutputUtils _tscOutputUtils;
        private readonly IPowerOptions _powerOptions;
        private readonly IThreadSafeFeatureProvider _featureProvider;

        /// <summary>
        /// Replaced by StartOutputInProgress for each output; PerformOutput passes its token to the
        /// plugin, and CancelOutput cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set by ForceCleanupAfterOutput and consumed once after an output ends; the lock keeps
        /// the set and the check-and-reset from interleaving.
        /// </summary>
        private bool _shouldCleanupAfterOutput;
        private readonly object _cleanupAfterOutputLock = new object();

        public Outputter(IOutputController controller, SharingStateViewModel sharingState,
            IShareHistory shareHistory, IToaster toaster, IMessageBoxFactory messageBoxFactory,
            IFileAccessor fileAccessor, ITaskbarManager taskbarManager,
            IObsaDexOutputUtils tscOutputUtils, IPowerOptions powerOptions, IThreadSafeFeatureProvider featureProvider)
        {
            _outputController = controller;
            _sharingState = sharingState;
            _shareHistory = shareHistory;
            _toaster = toaster;
            _messageBoxFactory = messageBoxFactory;
            _fileAccessor = fileAccessor;
            _taskbarManager = taskbarManager;
            _tscOutputUtils = tscOutputUtils;
            _powerOptions = powerOptions;
            _featureProvider = featureProvider;
        }

        /// <summary>
        /// Disposes only the cancellation source of the latest output and clears it, so
        /// CancelOutput does nothing afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Exceptions from preparing or running the output become an error message box rather than
        /// propagating; the finally block runs on success, early return and failure alike, so
        /// progress state is reset and sleep is allowed again each time.
        /// </summary>
        public async Task OutputAsync(ObsaDexOutput output, DocumentInfo docInfo)
        {
            try
            {
                _powerOptions.PreventSleep();
                await PerformOutput(output, docInfo);
            }
            catch (Exception e)
            {
                _messageBoxFactory.ShowOkMessageBox(e.Message, Resources.ShareFailedErrorDialogTitle,
                    CustomMessageBoxIconType.Error);
            }
            finally
            {
                CompleteOutput(docInfo);

                _powerOptions.AllowSleep();
            }
        }

        /// <summary>
        /// The host names the output by its id; an unknown id outputs nothing.
        /// </summary>
        void IOutputterInterop.OutputAsync(string id, DocumentInfo docInfo)
        {
            // The first output whose id matches case-insensitively is used; with no match the call
            // does nothing.
            var output = _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x =>
                string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
            if (output != null)
            {
                // The task is discarded so the host call returns at once; errors are shown by
                // OutputAsync's own catch.
                _ = OutputAsync(output, docInfo);
            }
        }

        private async Task PerformOutput(ObsaDexOutput output, DocumentInfo docInfo)
        {
            // A screencast output needs PrepareScreencast to succeed; otherwise the document is
            // dropped here and nothing is output. Only this local copy becomes null, so the
            // caller's CompleteOutput still gets the original and frees its thumbnail.
            if (output.PluginId == Constants.SCREENCAST_OUTPUT_ID && !_outputController.PrepareScreencast())
            {
                docInfo = null;
            }

            if (docInfo != null)
            {
                var fileMetaData = CreateFileMetadata(docInfo);
                var icon = _tscOutputUtils.GetIconForOutput(output);
                _sharingState.ActiveOutputIcon = icon;
                _sharingState.VideoDocumentBeingOutput = docInfo.IsVideo ? docInfo.FilePath : null;

                // Must come before TryOutput, because it creates the cancellation source whose
                // token every threading branch below reads.
                StartOutputInProgress(output.CanReportProgress, output.CanCancel);
                _outputController.TrackOutput(output.PluginId);

                var result = new OutputResultInfo();

                // If the plugin declines, the method returns before cleanup and result handling;
                // the caller still resets the progress state.
                var canOutput = await output.TryPrepareOutputAsync(docInfo.DocumentName);
                if (!canOutput)
                {
                    return;
                }

                // For a mode not listed, result stays the empty OutputResultInfo made above.
                switch (output.ThreadingMode)
                {
                    case OutputThreadingMode.MainThread:
                        // Runs synchronously on the calling thread; one file is passed in, so the
                        // first result is its result.
                        result = output.TryOutput(new[] { fileMetaData },
                            this, _cancellationTokenSource.Token).FirstOrDefault();
                        break;
                    case OutputThreadingMode.STAWorkerThread:
                        // Exceptions cannot cross threads, so the worker stores any exception here
                        // and it is rethrown after the join.
                        Exception threadException = null;
                        var thread = new Thread(() =>
                        {
                            try
                            {
                                result = output.TryOutput(new[] { fileMetaData },
                                    this, _cancellationTokenSource.Token).FirstOrDefault();
                            }
                            catch (Exception ex)
                            {
                                threadException = ex;
                            }
                        });
                        thread.SetApartmentState(ApartmentState.STA);

                        thread.Start();
                        // Join runs on a thread-pool task so this method awaits it instead of
                        // blocking the calling thread.
                        await Task.Factory.StartNew(() => thread.Join());
                        if (threadException != null)
                        {
                            // Rethrows with the worker's original stack trace, so OutputAsync's
                            // catch reports it like any other failure.
                            ExceptionDispatchInfo.Capture(threadException).Throw();
                        }
                        break;
                    case OutputThreadingMode.BackgroundWorkerThreadAsync:
                        var outputResults = await output.TryOutputAsync(new[] { fileMetaData },
                            this, _cancellationTokenSource.Token);
                        result = outputResults.FirstOrDefault();
                        break;
                }

                // The file is deleted if the document asks for it or ForceCleanupAfterOutput was
                // called during the output; the flag is reset so a forced cleanup applies to one
                // output only.
                lock (_cleanupAfterOutputLock)
                {
                    if (docInfo.ShouldCleanupFile || _shouldCleanupAfterOutput)
                    {
                        _fileAccessor.DeleteIfExists(docInfo.FilePath);
                        _shouldCleanupAfterOutput = false;
                    }
                }

                OutputCompleted(docInfo, output.Name, icon, result);
            }
        }


        /// <summary>
        /// Acts only on Successful and Failed; any other result value is ignored.
        /// </summary>
        private void OutputCompleted(DocumentInfo docInfo, string pluginName, BitmapSource icon,
            OutputResultInfo result)
        {
            if (result.Result == OutputResult.Successful)
            {
                if (result.ClipboardData != null)
                {
                    // Copies the data so it stays on the clipboard after the application exits,
                    // retrying twice 200 ms apart if the clipboard is busy.
                    System.Windows.Forms.Clipboard.SetDataObject(result.ClipboardData, true, 2, 200);
                }

                if (!string.IsNullOrEmpty(result.OutputLocation))
                {
                    // Share history gets an entry only when the plugin reports where the output
                    // went.
                    _shareHistory.AddShareEvent(docInfo.DocumentName, pluginName, result.OutputLocation,
                        docInfo.ThumbnailHandle);
                }

                if (!string.IsNullOrEmpty(result.Message))
                {
                    _toaster.ShowToaster(pluginName, result.Message, icon, result.OutputLocation,
                        result.OpenOutputDestinationAction);
                }
            }
            else if (result.Result == OutputResult.Failed)
            {
                // A failure is shown only when the plugin supplied a message.
                if (!string.IsNullOrEmpty(result.Message))
                {
                    ((IMessageBoxFactoryInterop)_messageBoxFactory).ShowContextualMessageBox(
                        ContextualMessageBoxType.PluginOutputError, result.Message);
                }
            }
        }

        /// <summary>
        /// Can be called from another thread while an output runs; PerformOutput reads the flag
        /// under the same lock.
        /// </summary>
        public void ForceCleanupAfterOutput()
        {
            lock (_cleanupAfterOutputLock)
            {
                _shouldCleanupAfterOutput = true;
            }
        }

        /// <summary>
        /// Cancels only while an output is running and its plugin declared it cancellable; the
        /// source is null before the first output, hence the null check.
        /// </summary>
        public void CancelOutput()
        {
            if (_sharingState.CanCancelOutput && _sharingState.OutputInProgress)
            {
                _cancellationTokenSource?.Cancel();
            }
        }

        /// <summary>
        /// The checks run in order and each match overwrites the last, so a document flagged both
        /// as animated GIF and video gets VideoMetadata; with no flag set the result is null.
        /// </summary>
        private static FileMetadata CreateFileMetadata(DocumentInfo docInfo)
        {
            FileMetadata metadata = null;

            if (docInfo.IsImage)
            {
                // The format comes from the file extension, while video below is always given as
                // MP4.
                metadata = new ImageMetadata(
                    docInfo.FilePath,
                    docInfo.FileSize,
                    docInfo.Dimensions,
                    FileFormatUtils.GetFileFormatFromExtension(System.IO.Path.GetExtension(docInfo.FilePath)));
            }

            if (docInfo.IsAnimatedGif)
            {
                metadata = new AnimatedGifMetadata(
                    docInfo.FilePath,
                    docInfo.FileSize,
                    docInfo.Dimensions);
            }

            if (docInfo.IsVideo)
            {
                metadata = new VideoMetadata(
                    docInfo.FilePath,
                    TimeSpan.FromSeconds(docInfo.DurationInSeconds),
                    docInfo.FileSize,
                    docInfo.Dimensions,
                    FileFormat.MP4);
            }

            return metadata;
        }

        private void StartOutputInProgress(bool canReportProgress, bool canCancel)
        {
            // A fresh source per output means a cancel from an earlier output cannot affect this
            // one.
            _cancellationTokenSource = new CancellationTokenSource();

            // Plugins that cannot report progress get an indeterminate bar both in the sharing
            // state and on the taskbar.
            _sharingState.ProgressIsIndeterminate = !canReportProgress;
            _sharingState.CanCancelOutput = canCancel;
            _sharingState.OutputProgress = 0;
            _sharingState.OutputInProgress = true;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                _taskbarManager.SetProgressState(canReportProgress
                    ? TaskbarProgressBarState.Normal
                    : TaskbarProgressBarState.Indeterminate);
            }

            // Makes WPF re-query CanExecute so commands bound to the sharing state update now that
            // an output is running.
            CommandManager.InvalidateRequerySuggested();
        }

        public void ReportOutputProgress(int progress, int fileIdx)
        {
            // Progress arriving after CompleteOutput has cleared OutputInProgress is dropped.
            if (!_sharingState.OutputInProgress)
            {
                return;
            }

            _sharingState.OutputProgress = progress;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                // The taskbar value is out of 100, so a report of 45 shows the bar 45% full.
                _taskbarManager.SetProgressValue(progress, 100);
            }
        }

        private void CompleteOutput(DocumentInfo docInfo)
        {
            // The document's GDI thumbnail handle is released here once the output is over; a zero
            // handle is skipped.
            if (docInfo != null && docInfo.ThumbnailHandle != IntPtr.Zero)
            {
                GDI32.DeleteObject(docInfo.ThumbnailHandle);
            }

            _sharingState.OutputInProgress = false;
            _sharingState.VideoDocumentBeingOutput = null;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                // Clears the taskbar progress that StartOutputInProgress set, and the requery
                // below lets bound commands see that no output is running.
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }

            CommandManager.InvalidateRequerySuggested();
        }
    }
}
