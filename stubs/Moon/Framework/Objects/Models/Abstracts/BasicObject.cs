// Stand-in for the Moon engine's base of scene things: a name, a package and a per-frame update.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public abstract class BasicObject
	{
		public virtual string Name { get; set; }

		public virtual DataPackage Package => null;

		/// <summary>
		/// Called once a frame, with the scene's scaled time, while the object is in the scene's
		/// update list.
		/// </summary>
		public virtual void Update(float time)
		{
		}
	}
}
