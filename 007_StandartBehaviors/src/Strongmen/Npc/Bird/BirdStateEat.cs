/*
 * Eat state that keeps the bird still and replays its one-shot eat animation after random pauses.
 */
namespace StandartBehaviors.Strongmen.Npc.Bird
{
    using System;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Behaviors;

    public class BirdStateEat : BirdState
    {
        private Timer _timer;

        public override void CheskStateShange()
        {
            this.Controller.Behavior.Sender.PhisicalBody.LinearVelocityX = 0f;

            // The null check keeps only one timer pending; its delay is random between 1.5 and 3.
            if (!this.IsAnimationExecuting() && this._timer == null)
            {
                this._timer = Timer.StartTimer(this.Controller.Behavior.Scene, RestartAnimation, MathF.Random(1.5f, 3));
            }
        }

        private void RestartAnimation(object sender, EventArgs e)
        {
            this.RestartAnimation();
            // Clearing the field lets the next finished animation schedule another pause.
            this._timer = null;
        }
    }
}
