using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace SnagitCommonDotNet.Utilities
{
	public static class Directory
	{
		[DllImport( "kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true )]
		public static extern SafeFileHandle CreateFile( string lpFileName,
		                                                int dwDesiredAccess, int dwShareMode, IntPtr securityAttributes,
		                                                int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile );

		[DllImport( "kernel32.dll", EntryPoint = "GetFinalPathNameByHandleW", CharSet = CharSet.Unicode, SetLastError = true )]
		public static extern int GetFinalPathNameByHandle(
			[In] SafeFileHandle hFile, [Out] StringBuilder lpszFilePath,
			[In] int cchFilePath,      [In] int dwFlags );

		/// <summary>
		/// Gets the actual path from path given. This means that it is trying to figure out if the path given is a share drive path, and if it is, it will translate it to the path on the
		/// share drive machine. E.G. If we have a share drive called Share mapped to S: and have a directory c:\DstTest under I: (this is mapped to the local machine's sharing).
		/// S:\DstTest will return c:\DstTest because that's how Window's names that directory locally.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string ActualPathFromLocalPath( string path )
		{
			// A missing folder returns an empty string rather than throwing, so callers must read
			// empty as "could not resolve".
			if( System.IO.Directory.Exists( path ) == false )
				return "";

			const int genericRead             = unchecked( (int)0x80000000 );
			const int fileShareRead           = 1;
			const int openExisting            = 3;
			// Backup semantics is what lets CreateFile open a directory handle; without it,
			// opening a folder fails and the method returns empty.
			const int fileFlagBackupSemantics = 0x02000000;
			// Asks for the path as it was opened, not the normalized form.
			const int fileNameOpened          = 8;

			// some of the code below comes from http://stackoverflow.com/a/3037524
			using( SafeFileHandle safeHandle = CreateFile( path,
			                                               genericRead,
			                                               fileShareRead,
			                                               IntPtr.Zero,
			                                               openExisting,
			                                               fileFlagBackupSemantics,
			                                               IntPtr.Zero ) )
			{
				if( safeHandle.IsInvalid == false )
				{
					const int         capacity = 512;
					StringBuilder      sb       = new StringBuilder( capacity );
					int                flags    = fileNameOpened;
					// If the path fits, the return value excludes the terminator. A value at or
					// above the capacity means the buffer was too small, so the text is dropped
					// and empty is returned. A failed call returns 0, which passes the check and
					// also yields empty text.
					int                size     = GetFinalPathNameByHandle( safeHandle, sb, sb.Capacity, flags );
					if( size < sb.Capacity )
						return sb.ToString();
				}
			}

			return "";
		}

		public static bool PathIsNetworkPath( string path )
		{
			// A path that cannot be resolved becomes empty, so it never counts as a network path.
			string actualPath = ActualPathFromLocalPath( path );
			if( actualPath.StartsWith( @"\\?\" ) )
				return actualPath.StartsWith( @"\\?\UNC\", StringComparison.OrdinalIgnoreCase );
			return actualPath.StartsWith( @"\\" );
		}
	}
}
