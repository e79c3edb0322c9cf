/*
 * Declares a stored grid record keyed by a Guid, with a name, settable string data, timestamps and
 * Delete.
 */
using System;

namespace Belnotro.Domain.Interfaces
{
    #region IGridData

    /// <summary>
    /// Permanent store for grid data
    /// </summary>
    public interface IGridData : ITimeStamp, IComparable<IGridData>, IDisposable
    {
        Guid GridDataId { get; }
        string Name { get; }
        string Data { get; set; }
        bool Delete();
    }

    #endregion IGridData
}
