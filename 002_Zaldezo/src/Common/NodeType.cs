namespace Zaldezo.Common
{
	public enum NodeType
	{
		Visible,
		/// <summary>
		/// A node a player passes but is not shown as a stop (the middle of a ladder).
		/// </summary>
		Hidden
	}
}
