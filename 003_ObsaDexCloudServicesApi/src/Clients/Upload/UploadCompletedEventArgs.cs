/*
 * Carries the file name of a finished upload; only this assembly can construct it, and the name
 * cannot change afterwards.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class UploadCompletedEventArgs : EventArgs
    {
        internal UploadCompletedEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
