/*
 * Kinds of scene-graph arc; SetArcsEnabled opens or closes all arcs of one kind.
 */
namespace Zaldezo.Common
{
	public enum SceneGraphArcType
	{
		None,
		Walk,
		Creep,
		Jump,
		Ladder,
		/// <summary>
		/// Bridge modifiers give this kind to the walk arcs under their span.
		/// </summary>
		Bridge,
		Door,
		Rails
	}
}
