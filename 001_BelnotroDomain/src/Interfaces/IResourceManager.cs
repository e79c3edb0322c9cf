using System;

namespace Belnotro.Domain.Interfaces
{
    public interface IResourceManager
    {
        /// <summary>
        /// Raised when managed resources change; OnResourceChanged fires it.
        /// </summary>
        event EventHandler<ResourceChangedEventArgs> ResourceChanged;

        void OnResourceChanged(ResourceChangedEventArgs e);

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="file">The file with which to add to managed resources.</param>
        /// <returns>The resource name.</returns>
        string AddResource(string file);

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="file">The file with which to add to managed resources.</param>
        /// <param name="autoRename">The auto rename.</param>
        /// <returns>The resource name.</returns>
        string AddResource(string file, bool autoRename);

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        /// <returns>The resource name.</returns>
        string AddResource(string resourceName, BinaryReference binaryData);

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        /// <param name="autoRename">The auto rename.</param>
        /// <returns>The resource name.</returns>
        string AddResource(string resourceName, BinaryReference binaryData, bool autoRename);

        /// <summary>
        /// Adds the resource to a given story and returns the new binary instead of a name.
        /// </summary>
        IBinary AddResource(IStory story, string resourceName, BinaryReference binaryData, bool autoRename);

        /// <summary>
        /// Adds the resource to a single page and returns the binary that was created.
        /// </summary>
        IBinary AddResource(IMeasure page, string resourceName, BinaryReference binaryData, bool autoRename);

        /// <summary>
        /// Deletes the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns><c>True</c> if successful</returns>
        bool DeleteResource(string resourceName);

        /// <summary>
        /// Determines whether the specified resource has resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>
        /// <c>true</c> if the specified resource name has resource; otherwise, <c>false</c>.
        /// </returns>
        bool HasResource(string resourceName);
    }
}
