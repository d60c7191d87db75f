/*
 * Overrides the OnLoad hook, which the base Load calls after adding its melee and ranged sensors,
 * to give the enemy its physical body; IsOnGround then reads the ground sensor.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Physics.Portable;
using StandartBehaviors.Strongmen.Enemies;

namespace StandartBehaviors.Strongmen
{
    /// <summary>
    /// An enemy whose body is a dynamic circle of FixtureRadius, with a ground sensor under it.
    /// </summary>
    public abstract class PhysicalCirleEnemyBehaviorBase<TShared, TInternal> : EnemyBehaviorBase<TShared, TInternal>
        where TShared : BasicPrefabBehaviorOptions<TInternal>
        where TInternal : EnemyBehaviorInternalOptionsBase, IPhysicalCirleBehaviorOptions, new()
    {
        private Sensor _groundSensor;

        public bool IsOnGround => _groundSensor != null && _groundSensor.IsActive;

        public override void OnLoad(LoadArgs e)
        {
            var radius = Options.InternalOptions.FixtureRadius;
            // The mask leaves out Player and Enemy, so the body passes through the player and
            // other enemies.
            Sender.AddCircleFixture("fixture", Vector.Empty, radius, ObjectCategory.Enemy, ~(ObjectCategory.Player | ObjectCategory.Enemy));
            // The sensor is centred on the circle's lowest point with a quarter of its radius:
            // radius 40 puts a 10-radius sensor at (0, -40), and it touches only Ground and
            // Platform.
            _groundSensor = Sender.AddCircleSensor("_ground_sensor", new Vector(0, -radius), radius * 0.25f, ObjectCategory.Enemy, ObjectCategory.Ground | ObjectCategory.Platform);
            Sender.DynamicBody = true;
            Sender.FixedRotation = true;
            Sender.CreateCollider();
        }
    }
}
