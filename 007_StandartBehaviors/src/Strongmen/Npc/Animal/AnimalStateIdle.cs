/*
 * Idle state: on activation it rewinds the run animation to its first frame if one exists, and
 * after each update it zeroes the body's horizontal velocity.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Models.Components.Animations;

    public class AnimalStateIdle : AnimalState
    {
        public override void StateActivated()
        {
            if (this.Controller.Run != null)
            {
                this.Controller.Run.ApplyFrame(0);
            }
        }

        public override void AfterUpdate()
        {
            this.Controller.Behavior.Sender.PhisicalBody.LinearVelocityX = 0;
        }
    }
}
