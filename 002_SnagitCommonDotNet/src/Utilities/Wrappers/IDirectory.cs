/*
 * Declares the directory and file-listing operations callers use. Code that takes an IDirectory
 * works against whatever implementation it is given.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IDirectory
    {
        /// <summary>
        /// Many operations return bool instead of throwing. The meaning of false is left to the
        /// implementation.
        /// </summary>
        bool Move(string source, string destination);
        bool Copy(string source, string destination);
        bool CreateDirectoryIfItDoesntExist(string directoryPath);
        bool DeleteIfExists(string directoryPath);
        /// <summary>
        /// Unlike DeleteIfExists, this returns nothing, so callers cannot tell whether a deletion
        /// happened.
        /// </summary>
        void DeleteIfEmpty(string directoryPath);
        bool Exists(string directoryPath);
        string GetDirectoryRoot(string directoryPath);
        bool CanWriteToDirectory(string directoryPath);
        IEnumerable<string> Enumerate(string path, string pattern);
        /// <summary>
        /// Takes two attribute masks, one to add and one to remove, as raw uint values.
        /// </summary>
        bool EditAttributesOfFolder(string path, uint attributesToAdd, uint attributesToRemove);
        IEnumerable<IFileInfo> GetFileInfo(string directoryPath);
        IEnumerable<string> GetDirectories(string path);
        /// <summary>
        /// The defaults list every file in the top directory only. Pass SearchOption.AllDirectories
        /// to include subfolders.
        /// </summary>
        IEnumerable<string> GetFiles(string path, string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly);
    }
}
