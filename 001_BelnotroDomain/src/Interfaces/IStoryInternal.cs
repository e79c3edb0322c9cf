namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Marks the domain's own story implementation.
    /// </summary>
    internal interface IStoryInternal
    {
    }
}
