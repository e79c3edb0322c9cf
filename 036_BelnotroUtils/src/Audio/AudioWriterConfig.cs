using System;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// The settings an audio writer is created with.
    /// </summary>
    [Serializable]
    public class AudioWriterConfig
    {
        public WaveFormat Format { get; set; }
    }
}
