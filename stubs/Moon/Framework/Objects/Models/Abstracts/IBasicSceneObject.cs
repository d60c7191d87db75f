// Stand-in for the Moon engine's scene object as scripts see it: the behaviour that drives it.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface IBasicSceneObject
	{
		object BehaviorInstance { get; }
	}
}
