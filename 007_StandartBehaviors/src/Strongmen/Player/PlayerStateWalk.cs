/*
 * Run logic unchanged, registered only when a walk animation is set.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateWalk : PlayerStateRun
    {

    }
}
