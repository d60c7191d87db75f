// Stand-in for the Moon engine's scale gesture hooks of a behaviour (the marker and one per phase).
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IMotionScaleBehavior
	{
	}

	public interface IMotionScaleBeginBehavior
	{
		void MotionScaleBegin(MotionScaleArgs e);
	}

	public interface IMotionScaleMoveBehavior
	{
		void MotionScaleMove(MotionScaleArgs e);
	}

	public interface IMotionScaleEndBehavior
	{
		void MotionScaleEnd(MotionScaleArgs e);
	}
}
