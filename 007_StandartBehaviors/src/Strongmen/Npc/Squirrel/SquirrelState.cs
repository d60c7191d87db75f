/*
 * Common base for squirrel states, binding AnimationState to SquirrelController with nothing
 * added.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class SquirrelState : AnimationState<SquirrelController>
    {
    }
}
