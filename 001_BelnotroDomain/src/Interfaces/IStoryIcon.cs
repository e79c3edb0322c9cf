/*
 * Declares a disposable story icon exposing a name and its image data as a BinaryReference.
 */
using System;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Story icon
    /// </summary>
    public interface IStoryIcon : IDisposable
    {
        string Name
        {
            get;
        }

        BinaryReference ImageData
        {
            get;
        }
    }
}
