// Stand-in for the Moon engine's behaviour event arguments.
namespace Moon.Framework.Objects.Models.Scenes
{
	public class BehaviorEventArgs<T>
	{
		public T Data { get; set; }
	}
}
