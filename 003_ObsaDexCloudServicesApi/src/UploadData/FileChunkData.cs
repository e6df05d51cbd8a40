/*
 * Holds one chunk's bytes along with the name and total size of the file it came from.
 */
using System.IO;

namespace UploadData
{
	internal class FileChunkData
	{
		private readonly byte[] dataRead;
		private string fileName;
		private long fullDataSize;

		public FileChunkData(string fileName, long fullFileSize, byte[] dataRead)
		{
			FileName = fileName;
			FullDataSize = fullFileSize;
			this.dataRead = dataRead;
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			private set
			{
				fileName = value;
			}
		}

		public int DataSize
		{
			get
			{
				return dataRead.Length;
			}
		}

		public long FullDataSize
		{
			get
			{
				return fullDataSize;
			}
			private set
			{
				fullDataSize = value;
			}
		}

		/// <summary>
		/// Each call returns a new stream over the same byte array, positioned at its start.
		/// </summary>
		public Stream GetStream()
		{
			return new MemoryStream(dataRead);
		}
	}
}
