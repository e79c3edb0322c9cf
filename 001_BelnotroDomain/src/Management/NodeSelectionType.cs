/*
 * Numbers selection targets from None at 0 to Connector at 23; names shared with HotSpot, such as
 * Left, carry different numbers, so casting between the two does not match by name.
 */
namespace Belnotro.Domain.Management
{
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
        Left = 10,
        Right = 11,
        Up = 12,
        Down = 13,
        Top = 14,
        Bottom = 15,
        Inside = 16,
        Icon = 17,
        Chapter = 18,
        Target = 19,
        Graph = 20,
        Node = 21,
        Expander = 22,
        Connector = 23,
    }
}
