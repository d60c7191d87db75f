// Stand-in for the Moon engine's sprite: nothing is drawn; it shows one of its images by name.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class SpriteItem : VisualObject
	{
		public string SpriteImage { get; set; }

		public void SetSpriteImage(string name)
		{
			SpriteImage = name;
		}
	}
}
