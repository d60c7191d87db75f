// Stand-in for the Moon engine's path graph node.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public interface INode
	{
		Vector Position { get; }

		IList<INode> Neighbours { get; }
	}
}
