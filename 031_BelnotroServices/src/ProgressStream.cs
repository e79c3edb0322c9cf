/*
 * Reports read progress of a wrapped stream: each Read forwards to the inner stream, then raises
 * ProgressChanged with the position as a percentage of its length. The constructor rewinds the
 * inner stream, so that stream must be seekable.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Belnotro.Services {
	public class ProgressStream : StreamWrapperStream {
		public ProgressStream(Stream innerStream) 
			: base(innerStream)
		{
			InnerStream.Position = 0;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int numBytesRead = InnerStream.Read(buffer, offset, count);
			// Adding one to both sides avoids dividing by zero on an empty stream. For example,
			// Length 99 and Position 49 give 50*100/100 = 50, and a fully read stream gives 100.
			ProgressChangedEventArgs eventArgs = new ProgressChangedEventArgs(Convert.ToInt32((InnerStream.Position + 1) * 100 / (InnerStream.Length + 1)), null);

			OnProgressChanged(eventArgs);

			return numBytesRead;
		}

		private void OnProgressChanged(ProgressChangedEventArgs args)
		{
			if (m_progressHandler != null)
			{
				m_progressHandler(this, args);
			}
		}

		public event ProgressChangedEventHandler ProgressChanged
		{
			add
			{
				m_progressHandler += value;
			}
			remove
			{
				m_progressHandler -= value;
			}
		}

		private ProgressChangedEventHandler m_progressHandler;
	}
}
