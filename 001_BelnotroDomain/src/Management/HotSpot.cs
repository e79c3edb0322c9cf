/*
 * Names the regions of a node's drawing area that a mouse position can fall in, numbered 0 to 24
 * with None at 0; IDrawableNode holds one as its HotSpot property.
 */
namespace Belnotro.Domain.Management
{
    public enum HotSpot
    {
        None = 0,
        Page = 1,
        Add = 2,
        Insert = 3,
        BranchUp = 4,
        BranchDown = 5,
        Replace = 6,
        Left = 7,
        Right = 8,
        Up = 9,
        Down = 10,
        DownLeft = 11,
        DownRight = 12,
        Center = 13,
        Top = 14,
        Bottom = 15,
        Over = 16,
        Full = 17,
        Icon = 18,
        Start = 19,
        NoEdit = 20,
        EditMode = 21,
        AboveNode = 22,
        BelowNode = 23,
        BelowNodeInSequence = 24,
    }
}
