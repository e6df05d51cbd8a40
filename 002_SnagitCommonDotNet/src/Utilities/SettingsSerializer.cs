using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Loads and saves settings files in the major-version user settings folder, copying them in
	/// from older settings folders on first use. Load and save failures become default(T) or false
	/// instead of exceptions.
	/// </summary>
	internal sealed class SettingsSerializer< T > : ISettingsSerializer< T >
	{
		private readonly ISnagitPaths                  m_snagitPaths;
		private readonly IDirectory                    m_directory;
		private readonly IFileAccessor                 m_fileAccessor;
		private readonly Wrappers.ISerializer< T > m_serializer;

		public SettingsSerializer( ISnagitPaths snagitPaths,
		                           IDirectory         directory,
		                           IFileAccessor      fileAccessor,
		                           Wrappers.ISerializer< T > serializer )
		{
			m_snagitPaths  = snagitPaths;
			m_directory    = directory;
			m_fileAccessor = fileAccessor;
			m_serializer   = serializer;
			// The target folder is created up front so later copies and writes have a folder to
			// land in.
			m_directory.CreateDirectoryIfItDoesntExist( snagitPaths.UserSettingsDirectoryMajorSpecific );
		}

		/// <summary>
		/// This is a convenience method so clients can do everything that is required to
		/// return an object of a certain type. When this method is executed and there's no object found, it will try and
		/// migrate from earlier versions, if it fails to do that, it returns default, if it succeeds in doing that, this method
		/// will return the deserialized object. Clients can provide a logic to determine if there's any changes needed in migration
		/// There's a cleanup function that is executed after migration, if a client want to handle each
		/// file type differently as a result of the different files in the old versions (AddinList.xml has a lot of differences)
		/// </summary>
		/// <param name="fileName">Name of the file that we should look for</param>
		/// <param name="migrationLogic">Provide a logic to determine if there's any modification needed for migration</param>
		/// <param name="oldFileNames"> Old file names that you might be migrating from, see DST notes below. </param>
		/// <param name="modifyFileAfterMigrateAction"></param>
		/// <returns></returns>
		public T MigrateAndDeserialize( string fileName,
		                                Action< T > migrationLogic = null,
		                                IReadOnlyCollection< string > oldFileNames = null,
		                                Action< string > modifyFileAfterMigrateAction = null )
		{
			var targetFileLocation = Path.Combine( m_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName );
			// An existing current file always wins. A corrupt current file therefore yields
			// default and is never replaced from an older version.
			if( m_fileAccessor.Exists( targetFileLocation ) )
				return LoadSafely( targetFileLocation );

			// Order matters: the file must be copied in before the hook rewrites it, and the hook
			// must run before the file is loaded.
			if( MigrateFromOldSettings( fileName, oldFileNames ) == false )
				return default( T );

			modifyFileAfterMigrateAction?.Invoke( targetFileLocation );

			var objectToReturn = LoadSafely( targetFileLocation );

			// This runs even when loading failed and the object is default(T). The changed object
			// is not saved here.
			migrationLogic?.Invoke( objectToReturn );

			return objectToReturn;
		}

		public T DeserializeFromXml( string xml )
		{
			try
			{
				return m_serializer.DeserializeXml( xml );
			}
			catch
			{
				return default( T );
			}
		}

		public T DeserializeWithoutMigrating( string fileName )
		{
			var targetFileLocation = Path.Combine( m_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName );
			return LoadSafely( targetFileLocation );
		}

		private bool MigrateFromOldSettings( string fileName, IReadOnlyCollection< string > oldFileNames )
		{
			var targetFileLocation = Path.Combine( m_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName );
			// Renamed files are looked for first in the current folder. Then each old directory is
			// tried in turn, current name before old names. The first successful copy ends the
			// search.
			if( oldFileNames != null )
			{
				// Because it's possible that the file names have changed. DST notes are a great example of this.
				if( oldFileNames.Any( x => MigrateFromOldDirectory( x, m_snagitPaths.UserSettingsDirectoryMajorSpecific, targetFileLocation ) ) )
					return true;
			}

			foreach( string oldDirectory in m_snagitPaths.OldSettingsDirectories )
			{
				if( MigrateFromOldDirectory( fileName, oldDirectory, targetFileLocation ) )
					return true;

				if( oldFileNames != null &&
				    oldFileNames.Any( x => MigrateFromOldDirectory( x, oldDirectory, targetFileLocation ) ) )
					return true;
			}

			return false;
		}

		private bool MigrateFromOldDirectory( string fileName, string osddDirectory, string targetFileLocation )
		{
			var migrateFromLocation = Path.Combine( osddDirectory, fileName );
			// Success depends on the copy result, so an old file that exists but cannot be copied
			// moves on to the next candidate.
			return m_fileAccessor.Exists( migrateFromLocation ) &&
			       m_fileAccessor.Copy( migrateFromLocation, targetFileLocation );
		}

		/// <summary>
		/// Any exception, including a missing or malformed file, becomes default(T).
		/// </summary>
		private T LoadSafely( string targetFileLocation )
		{
			try
			{
				return m_serializer.Deserialize( targetFileLocation );
			}
			catch
			{
				return default( T );
			}
		}

		public bool Serialize( string fileName, T objectToSerialize )
		{
			var serializedSuccessfully = false;
			// Any exception reports false; callers learn only that the save failed, not why.
			try
			{
				string fileNameAndPathToWriteTo = Path.Combine( m_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName );
				serializedSuccessfully = m_serializer.Serialize(
					fileNameAndPathToWriteTo,
					false,
					objectToSerialize );
			}
			catch( Exception )
			{
				// Squelch for now
			}

			return serializedSuccessfully;
		}

		/// <summary>
		///     This method takes a folder in same directory as is expected for Snagit 11 (i.e. user settings folder in major
		///     specific user folder user settings folder) and migrates it to that location.
		///     This method assumes that it is looking in the exact same location that this method
		///     is expected to write to but in an earlier version.
		///     Example:
		///     User has Snagit 11 installed with {user}/AppData/Local/ObsaDex/Snagit/11/MyNewFolder
		///     and
		///     {user}/AppData/Local/ObsaDex/Snagit/12/MyNewFolder
		///     The MyNewFolder will get migrated if it doesn't already exist.
		/// </summary>
		/// <param name="folderName">The folder to migrate.</param>
		/// <returns>
		///     true if we had to migrate. False is we found the folder is already there and didn't copy anything.
		/// </returns>
		public bool MigrateFolder( string folderName )
		{
			bool foundPopulatedFolder = false;

			string targetFolderLocation = Path.Combine( m_snagitPaths.UserSettingsDirectoryMajorSpecific, folderName );
			// An existing target folder, even an empty one, blocks migration and returns false.
			if( m_directory.Exists( targetFolderLocation ) == false )
			{
				foreach( string oldDirectory in m_snagitPaths.OldSettingsDirectories )
				{
					var migrateFromLocation = Path.Combine( oldDirectory, folderName );
					if( m_directory.Exists( migrateFromLocation ) )
					{
						// Only the first old directory holding the folder is copied; later ones
						// are ignored.
						m_directory.Copy( migrateFromLocation, targetFolderLocation );
						foundPopulatedFolder = true;
						break;
					}
				}
			}

			return foundPopulatedFolder;
		}
	}
}
