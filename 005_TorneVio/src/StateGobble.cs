/*
 * Plays a fly eating a cutlet and then escaping. Start launches Gobble, which runs sounds and
 * animations, waits for the cutlet animation, then hides the cutlet, charges the scene with a lost
 * cutlet and sets getOff. Until getOff is set, Update pins the fly to the bread. After that,
 * Update spends duration seconds growing the fly toward scale 2 and flying it to a random side,
 * then removes it.
 */
namespace TorneVio
{
    using System.Threading.Tasks;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Components;
    using Moon.Framework.Objects.Models.Components.Animations;
    using Moon.Framework.Objects.Models.Entities;

    public class StateGobble : FlyState
    {
        private float duration = 1.0f;

        private VisualObject bread = null;
        private SoundComponent snd = null;

        private float time = 0.0f;

        /// <summary>
        /// Scale at escape start and the amount added to reach 2.0: for initScale 0.5, overScale is
        /// 1.5, so halfway through the scale is 1.25.
        /// </summary>
        private float initScale;
        private float overScale;

        private float x0, y0;
        private float x1, y1;

        /// <summary>
        /// Stays false while the fly sits on the bread. Gobble sets it only at its end, so it stays
        /// false if the machine finished during the cutlet animation.
        /// </summary>
        private bool getOff = false;

        public override async void Start()
        {
            if (this.Fly != null)
            {
                await this.Gobble();
            }
        }

        public override void Update(Moon.Framework.Objects.Models.Scenes.UpdateArgs e)
        {
            if (this.Fly == null)
            {
                return;
            }

            if (!this.getOff)
            {
                // Each frame the fly is held 20 right and 50 up from the bread's absolute
                // position, with a small negative depth.
                var abs = this.bread.AbsolutePosition;
                var x = abs.X + 20;
                var y = abs.Y + 50; ;

                this.Fly.Sender.AbsolutePosition = new Vector(x, y);
                this.Fly.Sender.PositionZ = -0.02f;
                this.Fly.Sender.ImmediateRiseTransformChanged();

                return;
            }

            this.time += e.Time;
            // Progress clamps at 1, so the last frame lands exactly on scale 2 and the target
            // point, and the equality test below holds.
            var a = this.time < this.duration ? this.time / this.duration : 1.0f;

            this.Fly.Sender.ScaleX = this.initScale + this.overScale * a;
            this.Fly.Sender.ScaleY = this.initScale + this.overScale * a;
            this.Fly.Sender.PositionX = Common.lerp(this.x0, this.x1, a);
            this.Fly.Sender.PositionY = Common.lerp(this.y0, this.y1, a);
            this.Fly.Sender.ImmediateRiseTransformChanged();

            if (a == 1.0f)
            {
                var fly = this.Fly.Sender;
                this.CutletMachineScene.RemoveFly(fly);
                fly.Remove();
            }
        }

        private async Task Gobble()
        {
            this.snd = this.Fly.Sender.FindComponent<SoundComponent>("suction");
            // The suction sound plays 0.3 seconds later through a scene timer, not at once.
            Timer.StartTimer(this.Fly.Scene, (sender, args) => this.snd?.Play(false), 0.3f);

            (this.Fly.Sender.FindComponent<SkeletonAnimation>("flyGobble"))?.Start();

            this.bread = this.Fly.Sender.Parent.FindObjectByName("breadComplex");

            var cutlet = this.bread.FindObjectByName("cutlet");
            var anim = cutlet?.FindComponent<SkeletonAnimation>("cutlet");

            if (anim != null)
            {
                // The cutlet animation is awaited, so the rest of Gobble runs only after it ends.
                await anim?.StartAsync();

                // A gobble that the machine's finish overtakes ends here: the cutlet stays.
                if (this.CutletMachineScene.Finished)
                {
                    return;
                }

                Animation.SetTime(anim, 0);
            }

            cutlet.Visible = false;

            var childs = this.bread.Childs;

            for (int i = 0; i < childs.Count; i++)
            {
                if (childs[i] != cutlet)
                {
                    // Every bread child except the cutlet moves down 20 units.
                    childs[i].PositionY -= 20.0f;
                }
            }

            this.Fly.Sender.PositionX -= 60.0f;

            var leftTop = this.Fly.Scene.FindObjectByName("leftTopCorner");

            // After reparenting, the escape coordinates read below are relative to leftTopCorner.
            this.Fly.Sender.SetParent(leftTop);

            this.snd = this.Fly.Sender.FindComponent<SoundComponent>("fly");
            this.snd?.Play(true);

            (this.Fly.Sender.FindComponent<SkeletonAnimation>("flyOut"))?.Start();

            this.snd?.Stop(0);

            this.initScale = this.Fly.Sender.ScaleX;
            this.overScale = 2.0f - this.initScale;

            this.x0 = this.Fly.Sender.PositionX;
            this.y0 = this.Fly.Sender.PositionY;
            // The target is 80 units left or right of the start, picked by a roughly even draw, at
            // height 100.
            this.x1 = MathF.Random(0, 100) < 50 ? this.Fly.Sender.PositionX - 80.0f : this.Fly.Sender.PositionX + 80.0f;
            this.y1 = 100.0f;

            this.Fly.Sender.ImmediateRiseTransformChanged();

            this.Fly.TargetOfAttack.Damaged = true;

            this.CutletMachineScene.numberOfLostCutlets++;

            // The bonus drops by 5 only while above 5, so 7 becomes 2 while 5 stays 5.
            if (this.CutletMachineScene.bonusNumber > 5)
            {
                this.CutletMachineScene.bonusNumber -= 5;
            }

            this.getOff = true;
        }
    }
}
