/*
 * Empty Roma state classes: a base bound to RomaController and one subclass per state, used as
 * type arguments to AddState and carrying no logic of their own.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Roma
{
    public class RomaState : AnimationState<RomaController>
    {
    }



    public class RomaStateRun : RomaState
    {
    }

    public class RomaStateFlyUp : RomaState
    {
    }

    public class RomaStateFlyDown : RomaState
    {
    }

    public class RomaStateIdle : RomaState
    {
    }
}
