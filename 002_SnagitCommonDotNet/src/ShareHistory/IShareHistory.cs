/*
 * Opens the share history window and records shares along with a native bitmap handle.
 */
using System;

namespace SnagitCommonDotNet.ShareHistory
{ 
    public interface IShareHistory
    {
        void OpenShareHistoryWindow();

        void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap);
    }
}
