using System.IO;

namespace ObsaDex.CloudServices.Api.SystemWrapper
{
	/// <summary>
	/// Wrapper around .NET MemoryStream.
	/// </summary>
	public class MemoryStreamWrap : IReadOnlyStreamWrap, System.IDisposable
	{
		/// <summary>
		/// This is null after Dispose, or when built from a Stream that is not a MemoryStream.
		/// Length and Read then throw NullReferenceException.
		/// </summary>
		private MemoryStream memoryStream;

		/// <summary>
		/// Gets the length of the underlying memory stream.
		/// </summary>
		public long Length
		{
			get
			{
				return memoryStream.Length;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		public MemoryStreamWrap()
		{
			Initialize();
		}

		/// <summary>
		/// Initialize the wrapper as a new MemoryStream instance.
		/// </summary>
		public void Initialize()
		{
			memoryStream = new MemoryStream();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public MemoryStreamWrap(Stream stream)
		{
			Initialize(stream);
		}

		/// <summary>
		/// Initialize the wrapper with a <see cref="Stream"/>.
		/// The stream is converted to a MemoryStream; if it is not one,
		/// the wrapped stream is null.
		/// </summary>
		/// <param name="stream">A .NET <see cref="Stream" /> instance.</param>
		public void Initialize(Stream stream)
		{
			// The "as" cast makes no copy. Any other stream type leaves the wrapper holding null,
			// and later Length or Read calls throw.
			memoryStream = stream as MemoryStream;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="memoryStream">A .NET <see cref="MemoryStream" /> instance.</param>
		public MemoryStreamWrap(MemoryStream memoryStream)
		{
			Initialize(memoryStream);
		}

		/// <summary>
		/// Initialize the wrapper with a <see cref="MemoryStream"/>.
		/// </summary>
		/// <param name="memoryStream">A .NET <see cref="MemoryStream" /> instance.</param>
		public void Initialize(MemoryStream memoryStream)
		{
			// The caller's stream is shared, not copied. Disposing this wrapper disposes that
			// stream too.
			this.memoryStream = memoryStream;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="buffer">The buffer containing the bytes to wrap.</param>
		public MemoryStreamWrap(byte[] buffer)
		{
			Initialize(buffer);
		}

		/// <summary>
		/// Initialize the wrapper, using a new MemoryStream instance.
		/// </summary>
		/// <param name="buffer">The bytes to place in the wrapped MemoryStream.</param>
		public void Initialize(byte[] buffer)
		{
			// The stream uses the caller's array as its store and cannot grow. A null buffer
			// throws ArgumentNullException.
			memoryStream = new MemoryStream(buffer);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="capacity">The capacity.</param>
		public MemoryStreamWrap(int capacity)
		{
			Initialize(capacity);
		}

		/// <summary>
		/// Initialize the wrapper, using a new MemoryStream instance.
		/// </summary>
		/// <param name="capacity">The initial size of the wrapped MemoryStream.</param>
		public void Initialize(int capacity)
		{
			// A negative capacity throws ArgumentOutOfRangeException. The stream starts empty and
			// grows as data is written.
			memoryStream = new MemoryStream(capacity);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="writable">if set to <c>true</c> [writable].</param>
		public MemoryStreamWrap(byte[] buffer, bool writable)
		{
			Initialize(buffer, writable);
		}

		/// <summary>
		/// Initialize the wrapper, using a new MemoryStream instance.
		/// </summary>
		/// <param name="buffer">The bytes to place in the wrapped MemoryStream.</param>
		/// <param name="writable">Whether the MemoryStream should be writable.</param>
		public void Initialize(byte[] buffer, bool writable)
		{
			memoryStream = new MemoryStream(buffer, writable);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="index">The index.</param>
		/// <param name="count">The count.</param>
		public MemoryStreamWrap(byte[] buffer, int index, int count)
		{
			Initialize(buffer, index, count);
		}

		/// <summary>
		/// Initialize the wrapper, using a new MemoryStream instance.
		/// </summary>
		/// <param name="buffer">The bytes to place in the wrapped MemoryStream.</param>
		/// <param name="index">The index in the buffer at which to begin reading bytes.</param>
		/// <param name="count">The maximum number of bytes to read.</param>
		public void Initialize(byte[] buffer, int index, int count)
		{
			// Only buffer[index .. index+count) is visible. For example, index 4 and count 10
			// expose bytes 4 to 13, and Length is 10.
			memoryStream = new MemoryStream(buffer, index, count);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStreamWrap" /> class.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="index">The index.</param>
		/// <param name="count">The count.</param>
		/// <param name="writable">if set to <c>true</c> [writable].</param>
		public MemoryStreamWrap(byte[] buffer, int index, int count, bool writable)
		{
			Initialize(buffer, index, count, writable);
		}

		/// <summary>
		/// Initialize the wrapper, using a new MemoryStream instance.
		/// </summary>
		/// <param name="buffer">The bytes to place in the wrapped MemoryStream.</param>
		/// <param name="index">The index in the buffer at which to begin reading bytes.</param>
		/// <param name="count">The maximum number of bytes to read.</param>
		/// <param name="writable">Whether the wrapped MemoryStream should be writable.</param>
		public void Initialize(byte[] buffer, int index, int count, bool writable)
		{
			// The index and count rules match the overload above. When writable is false, writes
			// through the stream throw NotSupportedException.
			memoryStream = new MemoryStream(buffer, index, count, writable);
		}

		/// <summary>
		/// Reads the specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="count">The count.</param>
		/// <returns>The number of bytes read.</returns>
		public int Read(byte[] buffer, int offset, int count)
		{
			// Returns 0 at end of stream. The return value may be less than count.
			return memoryStream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			//
			//	noop!!
			//
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			// This is the standard Dispose pattern. The flag marks the call as coming from code,
			// so the inner stream is released.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Protected implementation of Dispose pattern.
		/// </summary>
		/// <param name="disposing">If <c>true</c> then release any managed resources owned by this class.</param>
		protected virtual void Dispose(bool disposing)
		{
			// A second Dispose returns here, so repeated calls do nothing.
			if (memoryStream == null)
			{
				return;
			}

			if (disposing)
			{
				memoryStream.Dispose();
			}
			// After this, members fail with NullReferenceException, not ObjectDisposedException.
			memoryStream = null;
		}
	}
}
