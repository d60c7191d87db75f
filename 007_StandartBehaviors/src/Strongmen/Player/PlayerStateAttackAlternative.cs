/*
 * Second ground attack, whose type alone decides which air attack follows.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateAttackAlternative : PlayerStateAttack
    {
    }
}
