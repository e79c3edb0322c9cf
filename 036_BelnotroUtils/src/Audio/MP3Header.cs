using System.IO;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// Reads the format of an MP3 file from its first MPEG audio frame header. The file counts as
    /// MP3 when, after an optional ID3v2 tag, a valid frame header is found that is followed by a
    /// second valid header where the first frame ends (or by the end of the file).
    /// </summary>
    public class MP3Header
    {
        private const int ScanLength = 64 * 1024;

        // Bitrates in kbps by bitrate index: MPEG-1 layers I, II, III, then MPEG-2/2.5 layer I and
        // layers II/III. Index 0 (free format) and 15 are not usable.
        private static readonly int[][] sm_bitrates =
        {
            new[] { 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 },
            new[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 },
            new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },
            new[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256 },
            new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 }
        };
        private static readonly int[] sm_mpeg1Rates = { 44100, 48000, 32000 };
        private static readonly string[] sm_modes = { "Stereo", "Joint Stereo", "Dual Channel", "Single Channel" };

        /// <summary>"Stereo", "Joint Stereo", "Dual Channel" or "Single Channel".</summary>
        public string strMode;
        /// <summary>Sample rate in Hz.</summary>
        public int intFrequency;
        /// <summary>Play time in seconds: from the Xing/Info frame count when the file has one,
        /// otherwise from the audio size and the first frame's bitrate.</summary>
        public double dblLength;

        public bool ReadMP3Information(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                long audioStart = 0;
                byte[] id3 = new byte[10];
                if (stream.Read(id3, 0, 10) == 10 && id3[0] == 'I' && id3[1] == 'D' && id3[2] == '3')
                {
                    // The tag size is syncsafe (7 bits in each of 4 bytes) and leaves out the
                    // 10-byte header, and the 10-byte footer that flag 0x10 announces.
                    audioStart = 10 + ((id3[6] & 0x7F) << 21 | (id3[7] & 0x7F) << 14 | (id3[8] & 0x7F) << 7 | (id3[9] & 0x7F));
                    if ((id3[5] & 0x10) != 0)
                        audioStart += 10;
                }

                stream.Position = audioStart;
                byte[] b = new byte[ScanLength];
                int count = 0, read;
                while (count < b.Length && (read = stream.Read(b, count, b.Length - count)) > 0)
                    count += read;
                bool wholeFile = audioStart + count >= stream.Length;

                int samplesPerFrame, frequency, bitrate, frameLength, dummy;
                for (int i = 0; i + 4 <= count; i++)
                {
                    if (!ReadFrameHeader(b, i, out samplesPerFrame, out frequency, out bitrate, out frameLength))
                        continue;
                    int next = i + frameLength;
                    bool followed = next + 4 <= count
                        ? ReadFrameHeader(b, next, out dummy, out dummy, out dummy, out dummy)
                        : wholeFile && next <= count;
                    if (!followed)
                        continue;

                    intFrequency = frequency;
                    bool mono = (b[i + 3] >> 6) == 3;
                    strMode = sm_modes[b[i + 3] >> 6];

                    // A VBR file's first frame holds a Xing (or Info) header after the side
                    // information; with flag 1 set it gives the number of frames.
                    bool mpeg1 = ((b[i + 1] >> 3) & 3) == 3;
                    int p = i + 4 + (mpeg1 ? (mono ? 17 : 32) : (mono ? 9 : 17));
                    if (p + 12 <= count && (b[p + 7] & 1) != 0
                        && ((b[p] == 'X' && b[p + 1] == 'i' && b[p + 2] == 'n' && b[p + 3] == 'g')
                            || (b[p] == 'I' && b[p + 1] == 'n' && b[p + 2] == 'f' && b[p + 3] == 'o')))
                    {
                        int frames = b[p + 8] << 24 | b[p + 9] << 16 | b[p + 10] << 8 | b[p + 11];
                        dblLength = (double)frames * samplesPerFrame / frequency;
                    }
                    else
                    {
                        dblLength = (stream.Length - audioStart - i) * 8.0 / (bitrate * 1000.0);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False when no valid MPEG audio frame header starts at i.
        /// </summary>
        private static bool ReadFrameHeader(byte[] b, int i, out int samplesPerFrame, out int frequency, out int bitrate, out int frameLength)
        {
            samplesPerFrame = frequency = bitrate = frameLength = 0;
            if (b[i] != 0xFF || (b[i + 1] & 0xE0) != 0xE0)
                return false;
            int version = (b[i + 1] >> 3) & 3;       // 0 MPEG-2.5, 1 reserved, 2 MPEG-2, 3 MPEG-1
            int layer = 4 - ((b[i + 1] >> 1) & 3);   // 4 is reserved
            int bitrateIndex = b[i + 2] >> 4;
            int rateIndex = (b[i + 2] >> 2) & 3;
            if (version == 1 || layer == 4 || bitrateIndex == 0 || bitrateIndex == 15 || rateIndex == 3)
                return false;

            bool mpeg1 = version == 3;
            bitrate = sm_bitrates[mpeg1 ? layer - 1 : (layer == 1 ? 3 : 4)][bitrateIndex];
            frequency = sm_mpeg1Rates[rateIndex] >> (mpeg1 ? 0 : version == 2 ? 1 : 2);
            int padding = (b[i + 2] >> 1) & 1;
            samplesPerFrame = layer == 1 ? 384 : (layer == 3 && !mpeg1 ? 576 : 1152);
            frameLength = layer == 1
                ? (12 * bitrate * 1000 / frequency + padding) * 4
                : samplesPerFrame / 8 * bitrate * 1000 / frequency + padding;
            return true;
        }
    }
}
