// Stand-in for the Moon engine's search tree node: a graph node reached from the root, with its way back.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class GraphTreeNode
	{
		public GraphTreeNode(INode node, GraphTreeNode parent, IArc arc, float rootDistance)
		{
			Node = node;
			Parent = parent;
			Arc = arc;
			RootDistance = rootDistance;
		}

		public INode Node { get; }

		public GraphTreeNode Parent { get; internal set; }

		/// <summary>
		/// The arc from the parent to this node; null at the root.
		/// </summary>
		public IArc Arc { get; internal set; }

		public float RootDistance { get; internal set; }

		public List<GraphTreeNode> Children { get; } = new List<GraphTreeNode>();

		/// <summary>
		/// The tree nodes from the root to this one, both included.
		/// </summary>
		public List<GraphTreeNode> GetPathFromRoot()
		{
			var path = new List<GraphTreeNode>();
			for (var node = this; node != null; node = node.Parent)
				path.Insert(0, node);
			return path;
		}

		public void DebugRender(EditorRenderArgs e)
		{
			foreach (var child in Children)
			{
				e.Canvas.FillArrow(Color.White, Node.Position, child.Node.Position, 2);
				child.DebugRender(e);
			}
		}
	}
}
