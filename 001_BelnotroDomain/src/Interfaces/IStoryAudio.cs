namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// A background audio track of a story; it is packaged as resources\Name.
    /// </summary>
    public interface IStoryAudio
    {
        string Name { get; }

        BinaryReference Data { get; }
    }
}
