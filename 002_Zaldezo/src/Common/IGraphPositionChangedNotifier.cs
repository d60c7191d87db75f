namespace Zaldezo.Common
{
	/// <summary>
	/// What a graph mover tells the player it moves.
	/// </summary>
	public interface IGraphPositionChangedNotifier
	{
		/// <summary>
		/// The mover set off from, or reached, a node.
		/// </summary>
		void PositionChanged(GraphPositionChangedArgs e);

		/// <summary>
		/// The mover stands on a node, where a new path may be given to it.
		/// </summary>
		void AllowChangePath();
	}
}
