namespace Belnotro.Domain.Management
{
    /// <summary>
    /// What a selection hit; the HotSpot members match the HotSpot areas.
    /// </summary>
    public enum NodeSelectionType
    {
        None = 0,
        Page = 1,
        Inner = 2,
        Outer = 3,
        Edge = 4,
        ChapterTarget = 5,
        HotSpotInsert = 6,
        HotSpotAdd = 7,
        HotSpotBranchUp = 8,
        HotSpotBranchDown = 9,
    }
}
