using System;
using System.Runtime.InteropServices;

namespace Belnotro.Utils.Audio
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ACC
    {
        /// <summary>
        /// Struct layout is sequential for native interop, so field order must stay as declared.
        /// </summary>
        public uint dwSampleRate;
        public byte byMode;
        //the bitrate will be between fixed range
        //8k bps<=bitrate/channelNum <=160k bps
        public ushort wBitrate;
        //0,ADTS;1,RAW
        public byte byEncodingMethod;
    }
}
