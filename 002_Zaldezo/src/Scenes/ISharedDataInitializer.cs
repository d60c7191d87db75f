namespace Zaldezo.Scenes
{
	/// <summary>
	/// A behaviour that fills the scene's shared data once all behaviours have loaded.
	/// </summary>
	public interface ISharedDataInitializer
	{
		void InitSharedData();
	}
}
