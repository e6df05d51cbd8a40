/*
 * Immutable progress report for one file upload, giving bytes sent so far against the total; two
 * reports with the same name and counts compare equal.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class UploadProgressEventArgs : EventArgs, IEquatable<UploadProgressEventArgs>
    {
        public UploadProgressEventArgs(string fileName, long totalBytes, long bytesSent)
        {
            FileName = fileName;
            TotalBytes = totalBytes;
            BytesSent = bytesSent;
        }

        public string FileName { get; private set; }

        public long TotalBytes { get; private set; }

        public long BytesSent { get; private set; }

        /// <summary>
        /// Null gives false; otherwise all three values must match, and FileName is compared by
        /// ordinal string equality.
        /// </summary>
        public bool Equals(UploadProgressEventArgs other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return FileName == other.FileName &&
                   TotalBytes == other.TotalBytes &&
                   BytesSent == other.BytesSent;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the three hashes together with multiply-by-397 and XOR, with overflow
                // wrapping under unchecked; a null FileName contributes 0, so two reports with
                // null names still hash alike, as Equals requires.
                return (((FileName != null ? FileName.GetHashCode() : 0) * 397) ^ TotalBytes.GetHashCode()) * 397 ^ BytesSent.GetHashCode();
            }
        }
    }
}
