using System;
using System.Runtime.InteropServices;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// PCM format in the native WAVEFORMATEX layout; the field order must stay as declared.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public class WaveFormat
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;

        /// <summary>
        /// Block align and byte rate follow from the other values, for example 44100 Hz, 16 bits,
        /// 2 channels gives 4-byte blocks and 176400 bytes a second.
        /// </summary>
        public WaveFormat(int rate, int bits, int channels)
        {
            wFormatTag = (short)WaveFormats.Pcm;
            nChannels = (short)channels;
            nSamplesPerSec = rate;
            wBitsPerSample = (short)bits;
            cbSize = 0;

            nBlockAlign = (short)(channels * (bits / 8));
            nAvgBytesPerSec = nSamplesPerSec * nBlockAlign;
        }
    }
}
