using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// Scrolls its object with a drag: the object follows the finger along one axis, from where
    /// it was when the touch went down, kept between the limits.
    /// </summary>
    public class ScrollerBehavior : Behavior<VisualObject, ScrollerOptions>, IMotionBehavior
    {
        private Vector? _down;
        private float _start;

        public void Motion(MotionArgs e)
        {
            var info = e.MotionInfo;
            if (info == null)
                return;
            if (info.Type == MotionType.Down)
            {
                _down = info.PositionScene;
                _start = Options.Horizontal ? Sender.PositionX : Sender.PositionY;
                return;
            }
            if (!_down.HasValue || (info.Type != MotionType.Move && info.Type != MotionType.Up))
                return;
            var offset = info.PositionScene - _down.Value;
            var position = MathF.Clamp(_start + (Options.Horizontal ? offset.x : offset.y), Options.Min, Options.Max);
            if (Options.Horizontal)
                Sender.PositionX = position;
            else
                Sender.PositionY = position;
            Sender.RiseTransformChanged();
            if (info.Type == MotionType.Up)
                _down = null;
        }
    }
}
