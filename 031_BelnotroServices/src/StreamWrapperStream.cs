using System.IO;

namespace Belnotro.Services {
	/// <summary>
	/// A stream that passes every call on to the stream it wraps. Derived streams override the
	/// calls they watch.
	/// </summary>
	public class StreamWrapperStream : Stream {
		public StreamWrapperStream(Stream innerStream)
		{
			m_innerStream = innerStream;
		}

		/// <summary>
		/// The wrapped stream.
		/// </summary>
		protected Stream InnerStream
		{
			get
			{
				return m_innerStream;
			}
		}

		public override bool CanRead
		{
			get { return m_innerStream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return m_innerStream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return m_innerStream.CanWrite; }
		}

		public override long Length
		{
			get { return m_innerStream.Length; }
		}

		public override long Position
		{
			get { return m_innerStream.Position; }
			set { m_innerStream.Position = value; }
		}

		public override void Flush()
		{
			m_innerStream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return m_innerStream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return m_innerStream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			m_innerStream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			m_innerStream.Write(buffer, offset, count);
		}

		/// <summary>
		/// Closing the wrapper closes the wrapped stream.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					m_innerStream.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private readonly Stream m_innerStream;
	}
}
