// Stand-in for the Moon engine's message that a script sends to the behaviours.
namespace Moon.Framework.Objects.Models.Scenes
{
	public interface IEventDataScriptMessage
	{
		string EventMessage { get; }

		object EventParameters { get; }
	}
}
