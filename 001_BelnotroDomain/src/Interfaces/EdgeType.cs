namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Kind of a connection; the values are the edge_type_id of the story database.
    /// </summary>
    public enum EdgeType
    {
        Normal = 1,
        NextEdge = 2,
        Link = 3,
        Transfer = 4
    }
}
