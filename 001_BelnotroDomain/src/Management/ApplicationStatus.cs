namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Dirty means there are unsaved changes that need a save.
    /// </summary>
    public enum ApplicationStatus
    {
        /// <summary>
        /// No changes to the opened file
        /// </summary>
        Clean = 0x00,

        /// <summary>
        /// The opened file has changed and save is required
        /// </summary>
        Dirty = 0x01
    }
}
