/*
 * The squirrel's looping run state; AfterUpdate is overridden with an empty body, and Direction is
 * a public field that starts at 1.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class SquirrelStateRun : SquirrelState
    {
        public float Direction = 1;

        public override void AfterUpdate()
        {
        }
    }
}
