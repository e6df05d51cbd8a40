/*
 * Declares the single-file operations the program uses: existence checks, text read and write,
 * moves, copies, attribute edits and opening streams.
 */
using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IFileAccessor
    {
        bool Exists(string filePath);
        bool DeleteIfExists(string filePath);
        string ReadAllText(string filepath);
        bool WriteAllText(string filepath, string contents);
        bool Move(string source, string destination);
        /// <summary>
        /// Declared next to Move as a separate operation. The difference between the two lies in
        /// the implementation.
        /// </summary>
        bool MoveToReplace(string source, string destination);
        bool Copy(string source, string destination);
        string GetParentDirectory(string filePath);
        /// <summary>
        /// Takes the same add and remove uint masks as IDirectory.EditAttributesOfFolder.
        /// </summary>
        bool EditAttributesOfFile(string path, uint attributesToAdd, uint attributesToRemove);
        /// <summary>
        /// The returned Stream is IDisposable, so the caller that receives it disposes it when
        /// done.
        /// </summary>
        Stream CreateStream(string filePath, FileMode mode);
    }
}
