/*
 * Animates a killed fly falling away and then deletes it. Start moves the fly under leftTopCorner
 * and swaps the gobble animation for the killed one. Update then spins the fly, slides it toward x
 * = -512 and drops it faster each frame, removing it after half a second.
 */
namespace TorneVio
{
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Models.Components.Animations;
    using Moon.Framework.Objects.Models.Scenes;

    public class StateKilled : FlyState
    {
        private SkeletonAnimation anim = null;

        private float time = 0.0f;
        private float duration = 0.5f;

        private float dy = 3.0f;
        /// <summary>
        /// The fall step grows geometrically per frame: with ddy 1.2, dy goes 3, 3.6, 4.32.
        /// </summary>
        private float ddy = MathF.Random(1.10f, 1.25f);

        private float x0, y0;

        public override void Start()
        {
            var abs = this.Fly.Sender.AbsolutePosition;

            this.Fly.Sender.SetParent(this.Fly.Sender.Scene.FindObjectByName("leftTopCorner"));
            // Restores the world position after reparenting, so the fly keeps its on-screen place.
            this.Fly.Sender.AbsolutePosition = abs;

            this.anim = this.Fly.Sender.FindComponent<SkeletonAnimation>("flyGobble");
            this.anim.Stop();

            this.anim = this.Fly.Sender.FindComponent<SkeletonAnimation>("flyKilled");
            this.anim.Start();

            this.x0 = this.Fly.Sender.PositionX;
            this.y0 = this.Fly.Sender.PositionY;
        }

        public override void Update(UpdateArgs e)
        {
            if (this.time >= this.duration)
            {
                this.Fly.SetState(null);
                this.CutletMachineScene.RemoveFly(this.Fly.Sender);
                this.Fly.Sender.Remove();

                return;
            }

            this.Fly.Sender.Rotation += MathF.PI / 2.5f;

            var a = this.time / this.duration;

            this.Fly.Sender.PositionX = Common.lerp(this.x0, -512, a);
            this.Fly.Sender.PositionY -= this.dy;
            this.dy *= this.ddy;
            this.time += e.Time;

            this.Fly.Sender.ImmediateRiseTransformChanged();
        }
    }
}
