namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Mouse position area on a node; None means no hot spot.
    /// </summary>
    public enum HotSpot
    {
        None = 0,
        Page = 1,
        Add = 2,
        Insert = 3,
        BranchUp = 4,
        BranchDown = 5,
    }
}
