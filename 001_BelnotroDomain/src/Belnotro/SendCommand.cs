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
        PreviewPage,

        /// <summary>
        /// Data was dropped on the story
        /// </summary>
        OnStoryDataDrop,

        /// <summary>
        /// Same as OnStoryDataDrop: data was dropped on the page editor
        /// </summary>
        DragDrop = OnStoryDataDrop,

        /// <summary>
        /// Same as SelectTab: the tab ("Content" or "Format") is the first argument
        /// </summary>
        SelectPageEditorTab = SelectTab,

        /// <summary>
        /// Same as SelectTab
        /// </summary>
        Command = SelectTab,

        /// <summary>
        /// Same as SelectTab
        /// </summary>
        ParentEvent = SelectTab,

        /// <summary>
        /// Same as SelectTab
        /// </summary>
        WidgetDisplayActivate = SelectTab,

        /// <summary>
        /// Same as GetGridData
        /// </summary>
        GetData = GetGridData,

        /// <summary>
        /// Same as GetPageAttribute
        /// </summary>
        GetMeasureAttributeDefaultValue = GetPageAttribute,

        /// <summary>
        /// Same as GetPageAttribute
        /// </summary>
        GetAttribute = GetPageAttribute,

        /// <summary>
        /// Same as SetPageAttribute
        /// </summary>
        SetMeasureAttributeValue = SetPageAttribute,

        /// <summary>
        /// Same as SetPageAttribute
        /// </summary>
        SetAttribute = SetPageAttribute,

        /// <summary>
        /// Same as PreviewPage
        /// </summary>
        PreviewCurrentPage = PreviewPage,

        /// <summary>
        /// Same as PreviewPage
        /// </summary>
        PreviewSelection = PreviewPage
    }
}
