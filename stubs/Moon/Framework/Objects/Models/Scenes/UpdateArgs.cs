// Stand-in for the Moon engine's arguments of a behaviour's Update: the frame's scaled time.
namespace Moon.Framework.Objects.Models.Scenes
{
	public class UpdateArgs
	{
		public float Time { get; set; }
	}
}
