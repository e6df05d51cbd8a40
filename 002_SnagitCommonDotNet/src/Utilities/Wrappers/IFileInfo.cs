/*
 * Exposes the file details the program reads from a directory listing: names, extension, length
 * and UTC creation time.
 */
using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IFileInfo
    {
        string Name { get; }
        string FullName { get; }
        string Extension { get; }
        long Length { get; }
        DateTime CreationTimeUtc { get; }
    }
}
