/*
 * Splits enemy behavior settings into small interfaces that each expose one read-write float. A
 * single options object can implement whichever combination a behavior needs, and each behavior
 * reads only its own value through that interface. Every property has a setter, so implementers
 * must allow writes as well as reads.
 */
namespace StandartBehaviors.Strongmen.Enemies
{
    public interface IEnemyBehaviorOptionsDamageReciever
    {
        float DamageRecieverRadius { get; set; }
    }

    public interface IEnemyBehaviorOptionsMelee
    {
        float MeleeSensorRadius { get; set; }
    }

    public interface IEnemyBehaviorOptionsRanged
    {
        float RangedSensorRadius { get; set; }
    }

    public interface IEnemyBehaviorOptionsAttackRadius
    {
        float AttackRadius { get; set; }
    }

    public interface IEnemyBehaviorDefeatFadeDuration
    {
        float DefeatFadeDuration { get; set; }
    }

    public interface IEnemyBehaviorDefeatZOffset
    {
        float DefeatZOffset { get; set; }
    }

    /// <summary>
    /// Radius of the body circle of an enemy that moves under physics.
    /// </summary>
    public interface IPhysicalCirleBehaviorOptions
    {
        float FixtureRadius { get; set; }
    }
}
