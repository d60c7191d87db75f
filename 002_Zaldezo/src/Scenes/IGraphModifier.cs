namespace Zaldezo.Scenes
{
	/// <summary>
	/// Options that add to the scene graph while it is built.
	/// </summary>
	public interface IGraphModifier
	{
		ModifierPriority GetModifierProprity();

		void ProcessGraph(GraphModifierArgs e);
	}
}
