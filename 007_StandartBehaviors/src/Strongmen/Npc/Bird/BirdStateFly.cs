namespace StandartBehaviors.Strongmen.Npc.Bird
{
    using Moon.Framework.Mathematics;

    /// <summary>
    /// Flight: the bird moves at Velocity in its direction and faces it; BirdMovement reads the
    /// velocity.
    /// </summary>
    public class BirdStateFly : BirdState
    {
        public override void CheskStateShange()
        {
            var behavior = this.Controller.Behavior;
            behavior.LinearVelocityX = this.Direction * behavior.Options.InternalOptions.Velocity;
            behavior.LinearVelocityY = behavior.Options.InternalOptions.Velocity;
            behavior.Sender.ScaleX = this.Direction * MathF.Abs(behavior.Sender.ScaleX);
        }
    }
}
