namespace Belnotro.ModelComponentDB {
    /// <summary>
    /// The values are explicit, so do not renumber existing members.
    /// </summary>
    public enum ItemType {
        /// <summary>
        /// a template item
        /// </summary>
        Template = 0,
        /// <summary>
        /// a component object
        /// </summary>
        Component = 1,
        /// <summary>
        /// an effect item
        /// </summary>
        Effect = 2,
        /// <summary>
        /// a page transition Item
        /// </summary>
        PageTransition = 3
    }

}
