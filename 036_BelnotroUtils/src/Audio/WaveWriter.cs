using System.IO;
using System.Text;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// Writes a RIFF WAVE file: the 44-byte header, then the sample data. The chunk sizes in the
    /// header are filled in by Close, so the stream must be seekable. The stream stays open: its
    /// owner closes it.
    /// </summary>
    public class WaveWriter
    {
        private const int HeaderSize = 44;

        private readonly BinaryWriter m_writer;
        private readonly long m_start;
        private int m_dataLength;

        public WaveWriter(Stream output, WaveFormat format)
        {
            m_writer = new BinaryWriter(output, Encoding.ASCII);
            m_start = output.Position;

            m_writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            m_writer.Write(0);
            m_writer.Write(Encoding.ASCII.GetBytes("WAVE"));
            m_writer.Write(Encoding.ASCII.GetBytes("fmt "));
            m_writer.Write(16);
            m_writer.Write(format.wFormatTag);
            m_writer.Write(format.nChannels);
            m_writer.Write(format.nSamplesPerSec);
            m_writer.Write(format.nAvgBytesPerSec);
            m_writer.Write(format.nBlockAlign);
            m_writer.Write(format.wBitsPerSample);
            m_writer.Write(Encoding.ASCII.GetBytes("data"));
            m_writer.Write(0);
        }

        public void Write(byte[] data)
        {
            m_writer.Write(data);
            m_dataLength += data.Length;
        }

        /// <summary>
        /// Sets the RIFF size (36 + data) and the data size, then flushes.
        /// </summary>
        public void Close()
        {
            long end = m_writer.BaseStream.Position;
            m_writer.Seek((int)(m_start + 4), SeekOrigin.Begin);
            m_writer.Write(HeaderSize - 8 + m_dataLength);
            m_writer.Seek((int)(m_start + HeaderSize - 4), SeekOrigin.Begin);
            m_writer.Write(m_dataLength);
            m_writer.BaseStream.Position = end;
            m_writer.Flush();
        }
    }
}
