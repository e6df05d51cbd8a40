/*
 * Carries the clicked button's id and whether the box should close.
 */
using System;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public class CustomMessageBoxEventArgs : EventArgs
    {
        public uint ButtonId;
        public bool Close;
    }
}
