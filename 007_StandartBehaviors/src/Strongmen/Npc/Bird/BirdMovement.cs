/*
 * Per-frame bird movers that shift the sender's position from the behavior's linear velocity:
 * seagulls fly straight, bats follow a sine wave. Behavior and Sender must both be set before
 * DoUpdate, which feeds the scene's last update time to Update and then raises the
 * transform-changed notification.
 */
using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Npc.Bird
{
    public abstract class BirdMovement
    {
        public BirdBehavior Behavior;
        public VisualObject Sender;
        public abstract void Update(float time);
        public void DoUpdate()
        {
            Update(Behavior.Scene.LastUpdateTime);
            Sender.RiseTransformChanged();
        }
    }

    public class SeagullMovement : BirdMovement
    {
        public override void Update(float time)
        {
            // Displacement is velocity times time divided by 0.01, e.g. LinearVelocityX 2 with
            // time 0.02 moves 4 units.
            Sender.AbsolutePosition = Sender.AbsolutePosition
                                      +
                                      new Vector(Behavior.LinearVelocityX * time / 0.01f,
                                          Behavior.LinearVelocityY * time / 0.01f);
        }
    }


    public class BatMovement : BirdMovement
    {
        private float _x = 0;
        private float _y = 0;

        private const float HalfPeriod = 300f;
        private const float Amplitude = 200f;

        public override void Update(float time)
        {
            // The X step has the opposite sign to LinearVelocityX; with a zero step the method
            // returns early, leaving position and wave phase unchanged.
            var offsetX = -Behavior.LinearVelocityX * time / 0.01f;
            float delta = 0;
            if (MathF.Equal(offsetX, 0))
            {
                return;
            }
            _x += offsetX;
            // The wave has period 600 and amplitude 200 over the accumulated distance, e.g. |_x| =
            // 150 gives y = -200; only the change from the previous y is applied.
            var y = -(float)(Math.Sin(MathF.Abs(_x) * Math.PI / HalfPeriod)) * Amplitude;
            delta += y - _y;
            _y = y;
            Sender.AbsolutePosition = Sender.AbsolutePosition + new Vector(offsetX, delta);
        }
    }
}
