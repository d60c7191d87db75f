// Stand-in for the Moon engine's keyframed transform animation, a named component: its keyframes
// are art that is not here, so it is a timeline of its duration that moves nothing.
namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class TransformAnimation : BasicAnimation
	{
	}
}
