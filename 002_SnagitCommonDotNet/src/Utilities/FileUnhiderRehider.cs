using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Temporarily removes the hidden attribute from a file, protected with using()
	/// </summary>
	public sealed class FileUnhiderRehider : IDisposable
	{
		private readonly string m_file;

		public FileUnhiderRehider( string file )
		{
			if( File.Exists( file ) )
			{
				var attributes = File.GetAttributes( file );
				// Check that the hidden flag is set
				if( ( attributes & FileAttributes.Hidden ) == FileAttributes.Hidden )
				{
					File.SetAttributes( file, attributes & ~FileAttributes.Hidden );
					// m_file is set only when this instance removed the flag, so Dispose re-hides
					// only files that were hidden before.
					m_file = file;
				}
			}
		}

		public void Dispose()
		{
			// A file deleted inside the using block is skipped instead of throwing.
			if( !string.IsNullOrEmpty( m_file ) && File.Exists( m_file ) )
			{
				File.SetAttributes( m_file, File.GetAttributes( m_file ) | FileAttributes.Hidden );
			}
		}
	}
}
