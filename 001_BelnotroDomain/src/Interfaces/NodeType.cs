namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Kind of a node; the values are the node_type_id of the story database.
    /// </summary>
    public enum NodeType
    {
        None = 0,
        Measure = 1,
        Sequence = 2,
        SEQUENCE = Sequence
    }
}
