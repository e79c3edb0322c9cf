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
        Dirty = 0x01,

        /// <summary>
        /// Status before anything has been set
        /// </summary>
        Default = 0x02,

        /// <summary>
        /// A story is open and in its normal working state
        /// </summary>
        Normal = 0x03,

        /// <summary>
        /// A story has just been opened
        /// </summary>
        ProjectOpen = 0x04,

        /// <summary>
        /// The application has finished starting and is ready
        /// </summary>
        Ready = 0x05,

        /// <summary>
        /// The story is being saved
        /// </summary>
        Saving = 0x06,

        /// <summary>
        /// A charge is in progress
        /// </summary>
        Charge = 0x07
    }
}
