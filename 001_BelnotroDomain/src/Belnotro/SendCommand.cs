namespace Belnotro
{
    /// <summary>
    /// Commands the editor can send; values count up from Paste at zero, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum SendCommand
    {
        /// <summary>
        /// Perform Clipboard Paste
        /// </summary>
        Paste = 0,

        /// <summary>
        /// Select a tab on the form
        /// </summary>
        SelectTab,

        /// <summary>
        /// Get Data from Grids
        /// </summary>
        GetGridData,

        /// <summary>
        /// Get value for a page attribute
        /// </summary>
        GetPageAttribute,

        /// <summary>
        /// Set value from a page attribute
        /// </summary>
        SetPageAttribute,

        /// <summary>
        /// Preview Page
        /// </summary>
        PreviewPage
    }
}
