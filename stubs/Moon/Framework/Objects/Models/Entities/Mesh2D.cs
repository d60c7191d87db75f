// Stand-in for the Moon engine's 2D mesh: nothing is drawn; it keeps its vertices.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Mesh2D : VisualObject
	{
	}
}
