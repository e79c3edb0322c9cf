using System;

namespace Belnotro
{
    /// <summary>
    /// A named variable of a story that pages can read and write at run time. Default variables
    /// come with every story and cannot be renamed or removed.
    /// </summary>
    public interface IStoryVariable
    {
        Guid Id { get; }

        string Name { get; set; }

        bool IsDefault { get; }

        /// <summary>
        /// Returns a copy with the same id, so the copy equals the original.
        /// </summary>
        IStoryVariable Clone();
    }
}
