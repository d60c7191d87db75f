/*
 * Run state that moves the animal horizontally and faces it along Direction after each update.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using System;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Behaviors.States;
    using Moon.Framework.Objects.Models.Components.Animations;

    public class AnimalStateRun : AnimalState
    {
        public float Direction = 1;

        public override void AfterUpdate()
        {
            // Example: Direction -1 and Velocity 2 give a velocity of -2 and a ScaleX of minus the
            // absolute OriginScale, mirroring the body.
            this.Controller.Behavior.Sender.PhisicalBody.LinearVelocityX = this.Direction * this.Controller.Behavior.InternalOptions.Velocity;
            this.Controller.Behavior.Sender.ScaleX = this.Direction * MathF.Abs(this.Controller.Behavior.OriginScale);
        }
    }
}
