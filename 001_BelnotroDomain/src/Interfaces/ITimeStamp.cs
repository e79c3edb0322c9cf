using System;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Tracks time between creation and modification
    /// </summary>
    public interface ITimeStamp
    {
        /// <summary>
        /// CreateDate is set once; ModifyDate is updated on change, and both are read-only here.
        /// </summary>
        DateTime CreateDate { get; }

        DateTime ModifyDate { get; }
    }
}
