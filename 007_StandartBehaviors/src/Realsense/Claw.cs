using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Resources;

namespace StandartBehaviors.Realsense
{
    /// <summary>
    /// A claw: an arm spline whose end follows the joint, and two finger splines at the joint,
    /// opened by the claw's rotation (mirrored for the left claw).
    /// </summary>
    public class Claw
    {
        private readonly Spline _arm;
        private readonly Spline _finger0;
        private readonly Spline _finger1;
        private readonly bool _left;
        private float _rotation;

        public Claw(Spline arm, Spline finger0, Spline finger1, ResourceImage segmentImage, bool left)
        {
            _arm = arm;
            _finger0 = finger0;
            _finger1 = finger1;
            _left = left;
            SegmentImage = segmentImage;
            Joint = new ClawJoint { Position = arm?.AbsolutePosition ?? Vector.Empty };
        }

        public ResourceImage SegmentImage { get; }

        public ClawJoint Joint { get; }

        public void SetPosition(Vector position, Vector velocity, Vector offset, float rotation)
        {
            Joint.Position = position + offset;
            _rotation = rotation;
        }

        public void Update()
        {
            if (_arm == null)
                return;
            _arm.AbsolutePosition = Joint.Position;
            var sign = _left ? -1 : 1;
            foreach (var finger in new[] { _finger0, _finger1 })
            {
                if (finger == null)
                    continue;
                finger.AbsolutePosition = Joint.Position;
                finger.Rotation = sign * _rotation;
                sign = -sign;
            }
        }

        public class ClawJoint
        {
            public Vector Position;

            public Vector GetPosition()
            {
                return Position;
            }
        }
    }

    public static class ClawExtensions
    {
        private static readonly Claw _none = new Claw(null, null, null, null, false);

        /// <summary>
        /// The claw, or one that does nothing when there is none.
        /// </summary>
        public static Claw NullSafe(this Claw claw)
        {
            return claw ?? _none;
        }
    }
}
