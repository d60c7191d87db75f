// Stand-in for the Moon engine's scene item: a scene object with a kind tag.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public abstract class Item : BasicSceneObject
	{
		public Tag Tag { get; set; }
	}
}
