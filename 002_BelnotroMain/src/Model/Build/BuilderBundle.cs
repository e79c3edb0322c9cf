/*
 * Carries a single node or a single edge to be built; each constructor sets at most one of the two
 * properties and leaves the other null.
 */
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Model.Build
{
    /// <summary>
    /// A package of Stuff to build
    /// </summary>
    public sealed class BuilderBundle
    {
        public BuilderBundle()
        { }

        public BuilderBundle(INode node)
        {
            this.Node = node;
        }
        public BuilderBundle(IEdge edge)
        {
            this.Edge = edge;
        }

        internal IEdge Edge { get; set; }
        internal INode Node { get; set; }
    }
}
