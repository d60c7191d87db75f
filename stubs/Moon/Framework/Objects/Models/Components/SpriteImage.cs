// Stand-in for the Moon engine's image of a sprite: which picture it shows.
namespace Moon.Framework.Objects.Models.Components
{
	public class SpriteImage : BasicComponent
	{
		public string Source { get; set; }
	}
}
