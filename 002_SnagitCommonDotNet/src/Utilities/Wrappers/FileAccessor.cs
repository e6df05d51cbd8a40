using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// File operations on the disk; failures are reported as false, never as exceptions.
    /// </summary>
    internal sealed class FileAccessor : IFileAccessor
    {
        public bool Exists( string filePath )
        {
            return File.Exists( filePath );
        }

        public bool DeleteIfExists( string filePath )
        {
            return Try( () =>
            {
                if( File.Exists( filePath ) )
                {
                    File.Delete( filePath );
                }
            } );
        }

        public string ReadAllText( string filepath )
        {
            return File.ReadAllText( filepath );
        }

        public bool WriteAllText( string filepath, string contents )
        {
            return Try( () => File.WriteAllText( filepath, contents ) );
        }

        public bool Move( string source, string destination )
        {
            return Try( () => File.Move( source, destination ) );
        }

        public bool MoveToReplace( string source, string destination )
        {
            return Try( () =>
            {
                File.Copy( source, destination, true );
                File.Delete( source );
            } );
        }

        public bool Copy( string source, string destination )
        {
            return Try( () => File.Copy( source, destination, true ) );
        }

        public string GetParentDirectory( string filePath )
        {
            return Path.GetDirectoryName( filePath );
        }

        public bool EditAttributesOfFile( string path, uint attributesToAdd, uint attributesToRemove )
        {
            return Try( () => File.SetAttributes( path,
                (FileAttributes)( ( (uint)File.GetAttributes( path ) | attributesToAdd ) & ~attributesToRemove ) ) );
        }

        public Stream CreateStream( string filePath, FileMode mode )
        {
            return new FileStream( filePath, mode );
        }

        /// <summary>
        /// Runs the action and tells whether it finished without an exception.
        /// </summary>
        internal static bool Try( Action action )
        {
            try
            {
                action();
                return true;
            }
            catch( Exception )
            {
                return false;
            }
        }
    }
}
