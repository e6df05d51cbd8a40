/*
 * Declares a logging contract with one group of methods per severity, from critical through
 * verbose, plus a group that takes an exception instead of a text message. Each group has a
 * log-only form and two log-and-message forms, one taking a ContextualMessageBoxType and one
 * taking a MessageBoxType, so a caller can choose which kind of message box goes with the log
 * entry. Every method ends with the same three caller-location parameters.
 */
using System.Runtime.CompilerServices;
using System.Security;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Logging
{
  public interface ICommonMessageLogger
  {
    /// <summary>
    /// The caller path, caller name and line number default to null, null and 0, so a caller can
    /// pass just the message.
    /// </summary>
    void LogCritical(
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    /// <summary>
    /// This overload and the next differ only in the type of the first argument, so the type of the
    /// message box value picks the overload at compile time.
    /// </summary>
    void LogAndMessageCritical(
      ContextualMessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageCritical(
      MessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    /// <summary>
    /// The exception methods take the exception object itself in place of a text message, and how
    /// it is formatted is left to the implementation.
    /// </summary>
    void LogException(
      System.Exception ex,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageException(
      ContextualMessageBoxType errorType,
      System.Exception ex,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageException(
      MessageBoxType errorType,
      System.Exception ex,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    /// <summary>
    /// The error, warning, info and verbose groups repeat the critical group's three-method pattern
    /// with identical parameters, so a new severity would follow the same form.
    /// </summary>
    void LogError(
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageError(
      ContextualMessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageError(
      MessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogWarning(
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageWarning(
      ContextualMessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageWarning(
      MessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogInfo(
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageInfo(
      ContextualMessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageInfo(
      MessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogVerbose(
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageVerbose(
      ContextualMessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);

    void LogAndMessageVerbose(
      MessageBoxType errorType,
      string logMsg,
      string callerPath = null,
      string callerName = null,
      int lineNumber = 0);
  }
}
