namespace Zaldezo.Scenes
{
	/// <summary>
	/// The order in which graph modifiers run: walk platforms first, then the buttons that number
	/// themselves on the built graph.
	/// </summary>
	public enum ModifierPriority
	{
		WalkPlatforms,
		Buttons
	}
}
