// Stand-in for the Moon engine's script message that the script waits on until a behaviour finishes it.
namespace Moon.Framework.Objects.Models.Scenes
{
	public interface IEventDataScriptAsyncMessage : IEventDataScriptMessage
	{
		void Finish();
	}
}
