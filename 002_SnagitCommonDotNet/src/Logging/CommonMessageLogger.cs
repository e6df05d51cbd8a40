/*
 * Sends every entry to the static Log under one category, with caller path and name joined into a
 * single source string. Each LogAndMessage method logs at its own level first and only then shows
 * a box, so the entry is written before any box appears. The ContextualMessageBoxType overloads
 * pass the text to the box. The MessageBoxType overloads show the box with no data, so their text
 * is kept only in the log.
 */
using System;
using ObsaDex.Logging;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Logging
{
    /// <summary>
    /// Writes entries to the program's log; each LogAndMessage variant then shows the given box,
    /// with the logged text (or the exception's message) as the box's data.
    /// </summary>
    internal sealed class CommonMessageLogger : ICommonMessageLogger
    {
        /// <summary>
        /// Every entry written here carries this category, whatever its level.
        /// </summary>
        private const string Category = "SnagitCommonDotNet";

        private readonly IMessageBoxFactory _messageBoxFactory;

        public CommonMessageLogger( IMessageBoxFactory messageBoxFactory )
        {
            _messageBoxFactory = messageBoxFactory;
        }

        /// <summary>
        /// Critical has no level of its own: it is logged as an error with a prefix, so "disk full"
        /// is written as "Critical: disk full".
        /// </summary>
        public void LogCritical( string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Error( "Critical: " + logMsg, Category, Source( callerPath, callerName ), lineNumber );

        public void LogException( Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Exception( ex, Category, Source( callerPath, callerName ), lineNumber );

        public void LogError( string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Error( logMsg, Category, Source( callerPath, callerName ), lineNumber );

        /// <summary>
        /// Warning and verbose entries are written without lineNumber; the parameter is accepted
        /// and then ignored.
        /// </summary>
        public void LogWarning( string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Warning( logMsg, Category, Source( callerPath, callerName ) );

        public void LogInfo( string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Info( logMsg, Category, Source( callerPath, callerName ), lineNumber );

        public void LogVerbose( string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 ) =>
            Log.Verbose( logMsg, Category, Source( callerPath, callerName ) );

        /// <summary>
        /// The two overloads of each LogAndMessage method write the same log entry and differ only
        /// in the kind of box they show.
        /// </summary>
        public void LogAndMessageCritical( ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogCritical( logMsg, callerPath, callerName, lineNumber );
            // The box receives logMsg without the "Critical: " prefix that the log entry carries.
            _messageBoxFactory.ShowContextualMessageBox( errorType, logMsg );
        }

        public void LogAndMessageCritical( MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogCritical( logMsg, callerPath, callerName, lineNumber );
            // This overload passes nothing but the type, so the box shows its own fixed text and
            // logMsg appears only in the log.
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        public void LogAndMessageException( ContextualMessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogException( ex, callerPath, callerName, lineNumber );
            // Only the exception's Message goes to the box; the full exception is written to the
            // log.
            _messageBoxFactory.ShowContextualMessageBox( errorType, ex.Message );
        }

        public void LogAndMessageException( MessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogException( ex, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        public void LogAndMessageError( ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogError( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowContextualMessageBox( errorType, logMsg );
        }

        public void LogAndMessageError( MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogError( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        public void LogAndMessageWarning( ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogWarning( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowContextualMessageBox( errorType, logMsg );
        }

        public void LogAndMessageWarning( MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogWarning( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        public void LogAndMessageInfo( ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogInfo( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowContextualMessageBox( errorType, logMsg );
        }

        public void LogAndMessageInfo( MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogInfo( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        public void LogAndMessageVerbose( ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogVerbose( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowContextualMessageBox( errorType, logMsg );
        }

        public void LogAndMessageVerbose( MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0 )
        {
            LogVerbose( logMsg, callerPath, callerName, lineNumber );
            _messageBoxFactory.ShowMessageBox( errorType );
        }

        /// <summary>
        /// A null callerName gives callerPath alone, which may itself be null. Otherwise the result
        /// is "path:name": "A.cs" and "Run" give "A.cs:Run", and a null path with "Run" gives
        /// ":Run" because null concatenates as empty.
        /// </summary>
        private static string Source( string callerPath, string callerName ) =>
            callerName == null ? callerPath : callerPath + ":" + callerName;
    }
}
