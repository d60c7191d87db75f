// Stand-in for the Moon engine's behaviour event listener.
namespace Moon.Framework.Objects.Models.Scenes
{
	public interface IBehaviorEventListener<T>
	{
		void EventRised(BehaviorEventArgs<T> e);
	}
}
