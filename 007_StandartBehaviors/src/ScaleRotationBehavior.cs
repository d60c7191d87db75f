/*
 * Subscribes to scale and rotation motion events through its interfaces. Every handler body is
 * empty, so these events reach the object without changing it.
 */
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors
{
	[Moon.Framework.Core.GenerateBooster]
	public class ScaleRotationBehavior : Behavior<VisualObject>,
		IMotionScaleBehavior,
		IMotionScaleMoveBehavior,
		IMotionScaleBeginBehavior,
		IMotionScaleEndBehavior,
		IMotionRotationBehavior,
		IMotionRotationBeginBehavior,
		IMotionRotationEndBehavior,
		IMotionRotationMoveBehavior
	{
		public void MotionScaleMove(MotionScaleArgs e)
		{
		}

		public void MotionScaleBegin(MotionScaleArgs e)
		{
		}

		public void MotionScaleEnd(MotionScaleArgs e)
		{
		}

		public void MotionRotationBegin(MotionRotationArgs e)
		{
		}

		public void MotionRotationEnd(MotionRotationArgs e)
		{
		}

		public void MotionRotationMove(MotionRotationArgs e)
		{
		}
	}
}
