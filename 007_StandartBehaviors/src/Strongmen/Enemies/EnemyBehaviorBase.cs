using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Scripting;
using StandartBehaviors.Strongmen.Enemies;

namespace StandartBehaviors.Strongmen
{
    /// <summary>
    /// Base of the enemies: melee and ranged sensors from the radius options, the player's
    /// position and health from the events, and damage when a player's circle attack reaches
    /// the damage radius.
    /// </summary>
    public abstract class EnemyBehaviorBase<TShared, TInternal> : PrefabBehavior<TShared>, ILoadBehavior, IUpdateFrameBehavior
        where TShared : BasicPrefabBehaviorOptions<TInternal>
        where TInternal : EnemyBehaviorInternalOptionsBase, new()
    {
        private Sensor _meleeSensor;
        private Sensor _rangedSensor;

        /// <summary>
        /// The base polls the events under its own key, so the enemy's own polling still sees them.
        /// </summary>
        private readonly object _listener = new object();

        /// <summary>
        /// When set, stands for the ranged sensor.
        /// </summary>
        public Sensor OverrideRangedSensor;

        public Vector PlayerPosition;

        public bool IsPlayerDead;

        public bool IsMeleeSensorActive => _meleeSensor != null && _meleeSensor.IsActive;

        public bool IsRangedSensorActive => (OverrideRangedSensor ?? _rangedSensor)?.IsActive == true;

        public void Load(LoadArgs e)
        {
            var options = Options.InternalOptions;
            if (options is IEnemyBehaviorOptionsMelee melee && melee.MeleeSensorRadius > 0)
                _meleeSensor = Sender.AddCircleSensorPlayer("_melee_sensor", Vector.Empty, melee.MeleeSensorRadius);
            if (options is IEnemyBehaviorOptionsRanged ranged && ranged.RangedSensorRadius > 0)
                _rangedSensor = Sender.AddCircleSensorPlayer("_ranged_sensor", Vector.Empty, ranged.RangedSensorRadius);
            OnLoad(e);
        }

        public void UpdateFrame()
        {
            var events = Scene.BehaviorEventsManager;
            var position = events.ListenEvent<EventDataPlayerChangePosition>(_listener);
            if (position != null)
                PlayerPosition = new Vector(position.PlayerPositionX, position.PlayerPositionY, position.PlayerPositionZ);
            var health = events.ListenEvent<EventDataPlayerHealth>(_listener);
            if (health != null)
                IsPlayerDead = health.Health <= 0;
            var attack = events.ListenEvent<EventDataPlayerCirlceAttack>(_listener);
            var reciever = Options.InternalOptions as IEnemyBehaviorOptionsDamageReciever;
            if (attack != null && reciever != null && attack.HasCollistion(Sender.AbsolutePosition, reciever.DamageRecieverRadius))
                HandleDamage();
            OnUpdateFrame();
        }

        public virtual void OnLoad(LoadArgs e)
        {
        }

        public virtual void OnUpdateFrame()
        {
        }

        /// <summary>
        /// Called when a player's attack reaches this enemy.
        /// </summary>
        public virtual void HandleDamage()
        {
        }

        /// <summary>
        /// Turns the enemy (by the sign of its X scale) towards the player.
        /// </summary>
        public void LookAtPlayer()
        {
            var scale = MathF.Abs(Sender.ScaleX);
            Sender.ScaleX = PlayerPosition.x < Sender.AbsolutePosition.x ? -scale : scale;
        }

        /// <summary>
        /// Moves a child out of the enemy into the enemy's layer, keeping its size on screen.
        /// </summary>
        public void ExtractChild(VisualObject child)
        {
            var scale = child.Transform.Scale;
            Sender.RemoveObject(child);
            child.Transform.Scale = Sender.Transform.Scale * scale;
            Sender.GetLayer().AddObject(child);
        }
    }
}
