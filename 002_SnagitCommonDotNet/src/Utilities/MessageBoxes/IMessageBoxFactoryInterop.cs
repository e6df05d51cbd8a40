namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// The message boxes the native host shows through .NET.
    /// </summary>
    public interface IMessageBoxFactoryInterop
    {
        ShowMessageResult ShowMessageBox( MessageBoxType messageBoxType, bool showDontShowAgainCheckBox = false );

        ShowMessageResult ShowContextualMessageBox( ContextualMessageBoxType messageBoxType, string data );
    }
}
