/*
 * Small holders for path data: XDirection pairs a node with a graph edge, and XPath keeps a list
 * of 2D points along with a distance.
 */
using System.Collections.Generic;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Mathematics;

namespace TorneVio
{
    public class XDirection
    {
        /// <summary>
        /// This field can only be set through node; nothing in this class reads it back.
        /// </summary>
        VisualObject nodeObject;

        public VisualObject node { set { nodeObject = value; } }
        public GraphEdge edge { get; set; }
    }

    public class XPath
    {
        public List<Vector2> path { get; set; }
        public float dist { get; set; }
    }
}
