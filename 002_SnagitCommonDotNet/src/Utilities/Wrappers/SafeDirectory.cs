using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Folder operations on the disk; failures are reported as false or as empty results, never
    /// as exceptions.
    /// </summary>
    internal sealed class SafeDirectory : IDirectory
    {
        public bool Move( string source, string destination )
        {
            return FileAccessor.Try( () => System.IO.Directory.Move( source, destination ) );
        }

        /// <summary>
        /// Copies the whole tree, overwriting files already at the destination.
        /// </summary>
        public bool Copy( string source, string destination )
        {
            return FileAccessor.Try( () =>
            {
                System.IO.Directory.CreateDirectory( destination );
                foreach( var dir in System.IO.Directory.GetDirectories( source, "*", SearchOption.AllDirectories ) )
                {
                    System.IO.Directory.CreateDirectory( destination + dir.Substring( source.Length ) );
                }

                foreach( var file in System.IO.Directory.GetFiles( source, "*", SearchOption.AllDirectories ) )
                {
                    File.Copy( file, destination + file.Substring( source.Length ), true );
                }
            } );
        }

        public bool CreateDirectoryIfItDoesntExist( string directoryPath )
        {
            return FileAccessor.Try( () => System.IO.Directory.CreateDirectory( directoryPath ) );
        }

        public bool DeleteIfExists( string directoryPath )
        {
            return FileAccessor.Try( () =>
            {
                if( System.IO.Directory.Exists( directoryPath ) )
                {
                    System.IO.Directory.Delete( directoryPath, true );
                }
            } );
        }

        public void DeleteIfEmpty( string directoryPath )
        {
            FileAccessor.Try( () =>
            {
                if( System.IO.Directory.Exists( directoryPath ) && !System.IO.Directory.EnumerateFileSystemEntries( directoryPath ).Any() )
                {
                    System.IO.Directory.Delete( directoryPath );
                }
            } );
        }

        public bool Exists( string directoryPath )
        {
            return System.IO.Directory.Exists( directoryPath );
        }

        public string GetDirectoryRoot( string directoryPath )
        {
            return System.IO.Directory.GetDirectoryRoot( directoryPath );
        }

        /// <summary>
        /// Writes and removes a probe file, the only sure test of the folder's permissions.
        /// </summary>
        public bool CanWriteToDirectory( string directoryPath )
        {
            return FileAccessor.Try( () =>
            {
                var probe = Path.Combine( directoryPath, Path.GetRandomFileName() );
                File.WriteAllText( probe, string.Empty );
                File.Delete( probe );
            } );
        }

        public IEnumerable<string> Enumerate( string path, string pattern )
        {
            return Exists( path ) ? System.IO.Directory.EnumerateFileSystemEntries( path, pattern ) : Enumerable.Empty<string>();
        }

        public bool EditAttributesOfFolder( string path, uint attributesToAdd, uint attributesToRemove )
        {
            return FileAccessor.Try( () =>
            {
                var info = new DirectoryInfo( path );
                info.Attributes = (FileAttributes)( ( (uint)info.Attributes | attributesToAdd ) & ~attributesToRemove );
            } );
        }

        public IEnumerable<IFileInfo> GetFileInfo( string directoryPath )
        {
            return Exists( directoryPath )
                ? new DirectoryInfo( directoryPath ).GetFiles().Select( f => (IFileInfo)new FileInfoWrapper( f ) ).ToList()
                : new List<IFileInfo>();
        }

        public IEnumerable<string> GetDirectories( string path )
        {
            return Exists( path ) ? System.IO.Directory.GetDirectories( path ) : new string[0];
        }

        public IEnumerable<string> GetFiles( string path, string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly )
        {
            return Exists( path ) ? System.IO.Directory.GetFiles( path, searchPattern, searchOption ) : new string[0];
        }

        private sealed class FileInfoWrapper : IFileInfo
        {
            private readonly FileInfo _info;

            public FileInfoWrapper( FileInfo info )
            {
                _info = info;
            }

            public string Name => _info.Name;
            public string FullName => _info.FullName;
            public string Extension => _info.Extension;
            public long Length => _info.Length;
            public DateTime CreationTimeUtc => _info.CreationTimeUtc;
        }
    }
}
