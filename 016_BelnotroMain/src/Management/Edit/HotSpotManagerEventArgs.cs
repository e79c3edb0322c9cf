using System;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

namespace Belnotro.Main.Management.Edit {
    /// <summary>
    /// Tells HotSpotChanged listeners which node lost the hotspot, which node has it now and which
    /// region of that node it points at.
    /// </summary>
    public class HotSpotManagerEventArgs : EventArgs {
        /// <summary>
        /// Arguments naming no node, used when the event is raised without any.
        /// </summary>
        public static new readonly HotSpotManagerEventArgs Empty = new HotSpotManagerEventArgs();

        public INode PreviousNodeEdgeSet { get; set; }

        public INode CurrentNodeEdgeSet { get; set; }

        public HotSpot HotSpot { get; set; }
    }
}
