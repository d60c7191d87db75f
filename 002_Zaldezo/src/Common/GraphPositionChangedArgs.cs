using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;

namespace Zaldezo.Common
{
	public class GraphPositionChangedArgs
	{
		/// <summary>
		/// The node the mover stands on or has just passed.
		/// </summary>
		public INode PrevNode { get; set; }

		/// <summary>
		/// The node the mover heads for; the same as PrevNode once it has arrived.
		/// </summary>
		public INode NextNode { get; set; }

		/// <summary>
		/// The arc between the two nodes; null once the mover has arrived.
		/// </summary>
		public SceneGraphArc ActualArc { get; set; }

		/// <summary>
		/// How far along its path the mover has come.
		/// </summary>
		public float WayDistance { get; set; }
	}
}
