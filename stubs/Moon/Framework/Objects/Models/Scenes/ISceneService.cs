// Stand-in for the Moon engine's scene service, found through the scene's services.
namespace Moon.Framework.Objects.Models.Scenes
{
	public interface ISceneService
	{
		void Load(BasicScene scene);
	}
}
