namespace StandartBehaviors.Strongmen.Enemies
{
    /// <summary>
    /// Option contracts an enemy behavior can mix in; each exposes one sensor radius.
    /// </summary>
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
}
