/*
 * Adds to the interop factory four kinds of box: one with a button handler, one with contextual
 * data, one with a button list the host describes, and a plain OK box with an icon.
 */
using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public interface IMessageBoxFactory : IMessageBoxFactoryInterop
    {
        /// <summary>
        /// The check-box flag defaults to false, so callers that omit it do not ask for the check
        /// box.
        /// </summary>
        ShowMessageResult ShowMessageBox( MessageBoxType messageBoxType,
            EventHandler<CustomMessageBoxEventArgs> buttonSelectedEventHandler,
            bool showDontShowAgainCheckBox = false );

        ShowMessageResult ShowContextualMessageBox( ContextualMessageBoxType messageBoxType, List<string> data );

        /// <summary>
        /// Returns the raw id of the pressed button.
        /// </summary>
        uint ShowMessageBox( string message, string title, List<ButtonInfo> buttons, bool showDontShowAgainCheckBox,
            out bool dontShowAgainChecked );

        void ShowOkMessageBox( string message, string title, CustomMessageBoxIconType iconType );
    }
}
