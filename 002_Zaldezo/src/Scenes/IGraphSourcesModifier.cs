namespace Zaldezo.Scenes
{
	/// <summary>
	/// Options that change the polylines the walk graph is built from, before it is built.
	/// </summary>
	public interface IGraphSourcesModifier
	{
		ModifierPriority GetSourcesModifierProprity();

		void ProcessGraphSources(GraphSourcesModifierArgs e);
	}
}
