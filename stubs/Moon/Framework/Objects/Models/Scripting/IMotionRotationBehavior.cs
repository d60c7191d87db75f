// Stand-in for the Moon engine's rotation gesture hooks of a behaviour (the marker and one per phase).
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IMotionRotationBehavior
	{
	}

	public interface IMotionRotationBeginBehavior
	{
		void MotionRotationBegin(MotionRotationArgs e);
	}

	public interface IMotionRotationMoveBehavior
	{
		void MotionRotationMove(MotionRotationArgs e);
	}

	public interface IMotionRotationEndBehavior
	{
		void MotionRotationEnd(MotionRotationArgs e);
	}
}
