// Stand-in for the Moon engine's graph arc, as a search walks it: its two ends and the caller's data.
namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public interface IArc
	{
		INode From { get; }

		INode To { get; }

		object UserData { get; }
	}
}
