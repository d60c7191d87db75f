/*
 * Drives a static pirate enemy and a running enemy through their states by moving the player
 * around them, and reads which animation is playing on their skeletons. The constructor builds the
 * pirate at the origin with a skeleton child whose options name each animation, and sets its
 * sensor radii. It also clears the shared pirate kill count so the count asserts start from zero.
 * Hit simulates a player's circle attack right next to the pirate.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Enemies.RunningEnemy;
using StandartBehaviors.Strongmen.Enemies.StaticEnemy;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class EnemyTests
    {
        private readonly Stage _stage = new Stage();
        private readonly Skeleton _skeleton;

        public EnemyTests()
        {
            var pirate = _stage.Create("StandartBehaviors.Strongmen.StaticEnemyBehavior", Vector.Empty);
            pirate.Name = "pirate";
            // The skeleton options map each state to an animation name, and the same names are
            // registered below.
            _skeleton = new Skeleton
            {
                Name = "skeleton",
                NativeDataModel = new StaticEnemySkeletonOptions
                {
                    AnimationNameIdle = "idle",
                    AnimationPrepareForBattle = "prepare",
                    AnimationReadyForBattle = "ready",
                    AnimationTransitionToIdle = "to_idle",
                    AnimationNameAttack = "attack",
                    AnimationNameDefeat = "defeat",
                    AnimationFire = "fire"
                }
            };
            pirate.Childs.Add(_skeleton);
            foreach (var name in new[] { "idle", "prepare", "ready", "to_idle", "attack", "defeat", "fire" })
                Stage.Animation(_skeleton, name, name == "attack" ? 1f : 0.2f);
            var options = Stage.Options<StaticEnemyBehaviorSharedOptions>(pirate).InternalOptions;
            options.Skeleton = _skeleton;
            // The test positions follow these radii: 1000 is outside all of them, 200 is only
            // inside the ranged 300, and 50 is inside both the melee 60 and the attack 80.
            options.RangedSensorRadius = 300;
            options.MeleeSensorRadius = 60;
            options.DamageRecieverRadius = 40;
            options.AttackRadius = 80;
            options.DefeatFadeDuration = 0.2f;
            // SharedData is static, so the count is cleared before each test.
            SharedData.LevelPiratesKilled = 0;
        }

        private bool Playing(string name)
        {
            return _skeleton.FindComponent<Moon.Framework.Objects.Models.Components.Animations.BasicAnimation>(name).Executing;
        }

        private void Hit()
        {
            // The attack circle at (10,0) with radius 20 lies 10 units from the pirate at the
            // origin.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerCirlceAttack("Hero") { Center = new Vector(10, 0), Radius = 20 });
            _stage.Frames(1);
        }

        [Fact]
        public void StaticEnemyGoesFromIdleToAttackToDefeat()
        {
            var player = _stage.Player(new Vector(1000, 0));
            _stage.Frames(2);
            Assert.True(Playing("idle"));

            player.AbsolutePosition = new Vector(200, 0);
            _stage.Frames(2);
            Assert.True(Playing("prepare"));
            _stage.Frames(15);
            Assert.True(Playing("ready"));
            // Getting ready raises no attack yet.
            Assert.Null(_stage.Scene.BehaviorEventsManager.ListenEvent<EventDataEnemyCirlceAttack>(this));

            player.AbsolutePosition = new Vector(50, 0);
            _stage.Frames(25);
            var attack = _stage.Scene.BehaviorEventsManager.ListenEvent<EventDataEnemyCirlceAttack>(this);
            Assert.NotNull(attack);
            Assert.Equal("pirate", attack.DamageSourceName);
            // The attack is centred on the pirate itself and carries its name as the damage
            // source.
            Assert.Equal(Vector.Empty, attack.Center);

            Hit();
            Assert.True(Playing("defeat"));
            Assert.Equal(1, SharedData.LevelPiratesKilled);
            Assert.NotNull(_stage.Scene.BehaviorEventsManager.ListenEvent<EventDataEnemyDefeat>(this));
            _stage.Frames(15);
            // After the defeat fade, the skeleton's alpha has reached 0.
            Assert.Equal(0, _skeleton.ColorA, 3);
        }

        [Fact]
        public void DefeatedEnemyIsCountedOnce()
        {
            _stage.Player(new Vector(1000, 0));
            _stage.Frames(1);

            // A second hit on a defeated pirate must not add to the count.
            Hit();
            Hit();

            Assert.Equal(1, SharedData.LevelPiratesKilled);
        }

        [Fact]
        public void EnemyGoesBackToIdleWhenThePlayerLeaves()
        {
            var player = _stage.Player(new Vector(200, 0));
            _stage.Frames(20);
            Assert.True(Playing("ready"));

            // Moving out of range plays the transition first, then idle.
            player.AbsolutePosition = new Vector(1000, 0);
            _stage.Frames(2);
            Assert.True(Playing("to_idle"));
            _stage.Frames(15);
            Assert.True(Playing("idle"));
        }

        [Fact]
        public void RunningEnemyChargesThePlayerInRangeAttacksOnceAndStopsWhenDefeated()
        {
            var runner = _stage.Create("StandartBehaviors.Strongmen.RunningEnemyBehavior", new Vector(0, 300));
            var skeleton = new Skeleton
            {
                NativeDataModel = new RunningEnemyOptions { AnimationNameIdle = "idle", AnimationNameGetRady = "ready", AnimationNameRun = "run", AnimationNameDefeat = "defeat" }
            };
            runner.Childs.Add(skeleton);
            foreach (var name in new[] { "idle", "ready", "run", "defeat" })
                Stage.Animation(skeleton, name, 0.2f);
            var options = Stage.Options<RunningEnemyBehaviorSharedOptions>(runner).InternalOptions;
            options.EnemySkeleton = skeleton;
            options.FixtureRadius = 30;
            options.RangedSensorRadius = 300;
            options.AttackRadius = 60;
            options.RunVelocity = 200;
            options.DamageRecieverRadius = 30;
            // The player at x -250 is inside the 300 ranged radius but 250 units from the runner
            // at x 0.
            var player = _stage.Player(new Vector(-250, 300));
            var attacks = 0;

            for (var i = 0; i < 60; i++)
            {
                // The running enemy learns the player's position through this event on every
                // frame, on its own row at y 300.
                _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerChangePosition { PlayerPositionX = player.AbsolutePosition.x, PlayerPositionY = 300 });
                _stage.Frames(1);
                // attacks counts the frames on which an enemy attack is heard, and it must be
                // exactly one over 60 frames.
                if (_stage.Scene.BehaviorEventsManager.ListenEvent<EventDataEnemyCirlceAttack>(this) != null)
                    attacks++;
            }

            // By then the runner has moved more than 150 units toward the player.
            Assert.True(runner.AbsolutePosition.x < -150);
            Assert.Equal(1, attacks);

            // A radius-10 attack centred on the runner defeats it, after which its x must stay
            // fixed over the next 5 frames.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerCirlceAttack("Hero") { Center = runner.AbsolutePosition, Radius = 10 });
            _stage.Frames(1);
            var stoppedAt = runner.AbsolutePosition.x;
            _stage.Frames(5);

            Assert.Equal(stoppedAt, runner.AbsolutePosition.x);
            Assert.True(skeleton.FindComponent<Moon.Framework.Objects.Models.Components.Animations.BasicAnimation>("defeat").Executing);
        }
    }
}
