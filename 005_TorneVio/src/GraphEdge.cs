/*
 * Holds the two visual objects that one graph edge connects.
 */
using Moon.Framework.Objects.Models.Abstracts;

namespace TorneVio
{
    public class GraphEdge
    {
        public VisualObject node0 { get; set; }
        public VisualObject node1 { get; set; }
    }
}
