/*
 * Builds the squirrel's state machine with a single looping run state named from SquirrelOptions,
 * so those options must be loaded before construction.
 */
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Components.Animations;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class SquirrelController : AnimationStateController<SquirrelBehavior>
    {
        public SquirrelController(SquirrelBehavior behavior) : base(behavior, true)
        {
            var stateRun = new SquirrelStateRun();
            stateRun.AnimationName = Behavior.SquirrelOptions.AnimationRunName;
            stateRun.AnimationCircled = true;
            this.AddState(stateRun);
        }
    }
}
