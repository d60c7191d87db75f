using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;

namespace Zaldezo.Common
{
	/// <summary>
	/// A stop of the scene graph, with the arcs that join it to its neighbours.
	/// </summary>
	public class SceneGraphNode : IArcNode
	{
		public SceneGraphNode(Vector position)
		{
			Position = position;
		}

		public Vector Position { get; set; }

		public List<SceneGraphArc> Arcs { get; } = new List<SceneGraphArc>();

		public bool Enabled { get; set; } = true;

		public NodeType Type { get; set; }

		IList<INode> INode.Neighbours
		{
			get { return Arcs.Select(a => (INode) a.GetConnection(this)).ToList(); }
		}

		IEnumerable<IArc> IArcNode.GetArcs()
		{
			return Arcs.Where(a => a.Enabled).Select(a => (IArc) new Arc(this, a.GetConnection(this), a));
		}
	}
}
