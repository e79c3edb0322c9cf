namespace Belnotro.Utils.Audio
{
    // These are from https://docs.microsoft.com/en-us/windows/desktop/medfound/aac-encoder
    public enum WaveFormats
    {
        /// <summary>
        /// Numbers match the standard WAVE format tags, so do not renumber them.
        /// </summary>
        Pcm = 1,
        Float = 3
    }
}
