/*
 * Run logic unchanged, registered under its own type with the idle animation.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateRunObstacle : PlayerStateRun
    {

    }
}
