// Stand-in for the Moon engine's graph node that knows its arcs (for the searches that filter arcs).
using System.Collections.Generic;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public interface IArcNode : INode
	{
		IEnumerable<IArc> GetArcs();
	}
}
