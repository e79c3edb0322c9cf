namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Values of the community items' Status.
    /// </summary>
    internal static class ItemBinderConstants
    {
        internal enum AccessStates
        {
            /// <summary>Seen only by its owner's groups; shown with the private-result badge.</summary>
            Private = 2
        }
    }
}
