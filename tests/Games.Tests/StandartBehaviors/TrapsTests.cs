/*
 * Tests that drive a Stage frame by frame to check the gunner, the trap, the thorns, the simple
 * trap and the barricade. Each test creates a behaviour by its key, sets its shared options before
 * the first frame, and runs one frame before moving the player or raising player events. Damage is
 * counted through the events collected in _damage by the constructor's handler, not by reading the
 * player's state.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Elements.Traps;
using StandartBehaviors.Strongmen.Enemies;
using StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    /// <summary>
    /// The gunner, the traps and the barricade: what hurts or stops the player.
    /// </summary>
    [Collection("StandartBehaviors")]
    public class TrapsTests
    {
        private readonly Stage _stage = new Stage();
        /// <summary>
        /// Each EventDataPlayerDamageContact raised in the scene, in the order it was raised; the
        /// assertions count or inspect these.
        /// </summary>
        private readonly List<EventDataPlayerDamageContact> _damage = new List<EventDataPlayerDamageContact>();

        public TrapsTests()
        {
            // The handler is subscribed before any object is created, so damage raised during a
            // test's first frames is caught; other event types are ignored.
            _stage.Scene.BehaviorEventsManager.EventRaised += e =>
            {
                if (e is EventDataPlayerDamageContact damage)
                    _damage.Add(damage);
            };
        }

        [Fact]
        public void GunnerFiresItsCannonballOnceAtAPlayerInRange()
        {
            var gunner = _stage.Create("StandartBehaviors.Strongmen.StaticEnemyWithGunBehavior", Vector.Empty);
            var options = Stage.Options<StaticEnemyWithGunBehaviorSharedOptions>(gunner);
            options.AllowFire = true;
            options.InternalOptions.RangedSensorRadius = 400;
            var behavior = (StaticEnemyWithGunBehavior)gunner.BehaviorInstance;
            _stage.Frames(1);
            // The fire event is added to GunFire after the first frame; the assertions below
            // expect Fired to be set once the animation is run.
            behavior.GunFire.Events.Add(new KeyValuePair<float, string>(0.3f, "fire"));
            Assert.IsType<StaticEnemyWithGunStateIdle>(behavior.StateController.CurrentState);

            // The player is 300 units from the gunner at the origin, inside the 400 sensor radius
            // set above.
            _stage.Player(new Vector(-300, 0));
            _stage.Frames(30);

            Assert.True(behavior.Fired);
            Assert.True(behavior.Cannonball.Visible);
            Assert.Equal(new Vector(-10, 3), behavior.Cannonball.PhisicalBody.LinearVelocity);
            _stage.Frames(60);
            // Sixty more frames are expected to finish the gun animation.
            Assert.False(behavior.GunFire.Executing);
        }

        [Fact]
        public void TrapHurtsAPlayerWithinItsRadiusOnce()
        {
            var trap = _stage.Create("StandartBehaviors.Strongmen.TrapBehavior", Vector.Empty);
            var options = Stage.Options<TrapBehaviorSharedOptions>(trap).InternalOptions;
            options.AttackRadius = 100;
            options.RangedAmmo = null;
            // TrapsDamaged is static, so it is reset here to make the count of 1 below belong to
            // this test only.
            SharedData.TrapsDamaged = 0;
            _stage.Frames(1);

            // x 150 is outside the 100 attack radius around the trap at the origin, so no damage
            // is expected yet.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerChangePosition { PlayerPositionX = 150 });
            _stage.Frames(1);
            Assert.Empty(_damage);
            // x 50 and then x 40 are both inside the radius, but only one damage is expected for
            // the two positions.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerChangePosition { PlayerPositionX = 50 });
            _stage.Frames(1);
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerChangePosition { PlayerPositionX = 40 });
            _stage.Frames(1);

            // Assert.Single checks that there is exactly one damage and returns it, so its source
            // name can be read.
            Assert.Equal("TrapBehavior", Assert.Single(_damage).DamageSourceName);
            Assert.Equal(1, SharedData.TrapsDamaged);
            Assert.True(options.Skeleton.FindComponent<BasicAnimation>("AnimationName").Executing);
        }

        /// <summary>
        /// Raised thorns at the origin: the top zone is 0 to 60 high, the bottom one -60 to -30.
        /// </summary>
        private ThornsBehavior Thorns()
        {
            var thorns = _stage.Create("StandartBehaviors.Strongmen.ThornsBehavior", Vector.Empty);
            var options = Stage.Options<ThornsBehaviorSharedOptions>(thorns).InternalOptions;
            options.DamageZoneTop.Points.AddRange(new[] { new Vector(-50, 0), new Vector(50, 0), new Vector(50, 60), new Vector(-50, 60) });
            options.DamageZoneBottom.Points.AddRange(new[] { new Vector(-50, -60), new Vector(50, -60), new Vector(50, -30), new Vector(-50, -30) });
            _stage.Frames(1);
            return (ThornsBehavior)thorns.BehaviorInstance;
        }

        [Fact]
        public void ThornsHurtInTheZoneOfTheirPositionAndMoveWhenTriggered()
        {
            var behavior = Thorns();
            Assert.IsType<ThornsStateTopIdle>(behavior.StateController.CurrentState);

            // y 30 lies in the top zone (0 to 60), where the thorns rest at first.
            var player = _stage.Player(new Vector(0, 30));
            _stage.Frames(3);
            Assert.True(Assert.Single(_damage).Throns);

            // Setting Enabled switches the state at once, before any frame is run.
            behavior.Enabled = true;
            Assert.IsType<ThornsStateTopToBottom>(behavior.StateController.CurrentState);
            _stage.Frames(70);
            Assert.IsType<ThornsStateBottomIdle>(behavior.StateController.CurrentState);
            // While moving and at rest at the bottom the player at y 30 is outside the bottom zone
            // (-60 to -30), so the count stays at one.
            Assert.Single(_damage);
            // y -45 lies inside the bottom zone.
            player.AbsolutePosition = new Vector(0, -45);
            _stage.Frames(2);
            Assert.Equal(2, _damage.Count);
        }

        [Fact]
        public void ThornsHurtAgainInAZoneThatHasHurtOnceWhenTheyComeBackToIt()
        {
            var behavior = Thorns();
            _stage.Player(new Vector(0, 30));
            _stage.Frames(3);
            Assert.Single(_damage);

            behavior.Enabled = true;
            _stage.Frames(70);
            // Disabling sends the thorns back to the top, where the player still stands at y 30
            // and is hurt a second time.
            behavior.Enabled = false;
            _stage.Frames(70);
            Assert.Equal(2, _damage.Count);
        }

        /// <summary>
        /// A 100 x 100 simple trap at the origin that hurts every 0.2 s, and a player put in it.
        /// </summary>
        private Dummy SimpleTrapWithPlayer()
        {
            var trap = _stage.Create("StandartBehaviors.Strongmen.SimpleTrapBehavior", Vector.Empty);
            var options = Stage.Options<SimpleTrapBehaviorSharedOptions>(trap).InternalOptions;
            options.SizeX = options.SizeY = 100;
            options.DamagePeriod = 0.2f;
            _stage.Frames(1);
            // x 10 at the trap's centre height lies inside the 100 by 100 area.
            return _stage.Player(new Vector(10, 0));
        }

        [Fact]
        public void SimpleTrapHurtsAPlayerStandingInItEveryPeriod()
        {
            var player = SimpleTrapWithPlayer();
            _stage.Frames(35);
            // Four damages are expected over these 35 frames.
            Assert.Equal(4, _damage.Count);

            // At x 500 the player is outside the trap, so the count must not grow in the following
            // frames.
            player.AbsolutePosition = new Vector(500, 0);
            _stage.Frames(30);
            Assert.Equal(4, _damage.Count);
        }

        [Fact]
        public void SimpleTrapReenteredBeforeItsPeriodKeepsOneRepeat()
        {
            var player = SimpleTrapWithPlayer();
            _stage.Frames(3);
            player.AbsolutePosition = new Vector(500, 0);
            _stage.Frames(2);
            player.AbsolutePosition = new Vector(10, 0);
            _stage.Frames(1);
            // One damage for the first entry and one for the second, which comes before the first
            // period has passed.
            Assert.Equal(2, _damage.Count);

            // One damage a period from the second entry: at 0.2 s and at 0.4 s.
            _stage.Frames(25);
            Assert.Equal(4, _damage.Count);
        }

        [Fact]
        public void BarricadeBlocksThePlayerUntilItsHitsAreTakenThenFades()
        {
            var barricade = _stage.Create("StandartBehaviors.Strongmen.BarricadeBehavior", Vector.Empty);
            Stage.Options<BarricadeBehaviorSharedOptions>(barricade).InternalOptions.Hits = 2;
            _stage.Frames(1);
            var world = _stage.Scene.GetWorld();
            Assert.Contains(barricade.PhisicalBody, world.Bodies);
            // The barricade has a single fixture, in the category that blocks movement to the left
            // and right.
            Assert.Equal(ObjectCategory.LeftRightObstacle, barricade.PhisicalBody.Fixtures.Single().GetObjectCategory());

            // At x 200 the circle of radius 10 misses the barricade at the origin, so attack 1
            // does not count. Attack 2 at x 40 counts as the first hit, and attack 3 as the
            // second, which breaks it with Hits = 2.
            Hit(200, 1);
            Hit(40, 2);
            Assert.False(((BarricadeBehavior)barricade.BehaviorInstance).IsBroken);
            Hit(40, 3);
            // Once broken, the barricade's body is taken out of the world, and its alpha reaches 0
            // (to two decimals) within 30 frames.
            Assert.DoesNotContain(barricade.PhisicalBody, world.Bodies);
            _stage.Frames(30);
            Assert.Equal(0, barricade.ColorA, 2);
        }

        [Fact]
        public void BarricadeCountsAnAttackOnceOverTheFramesItLasts()
        {
            var barricade = (BarricadeBehavior)_stage.Create("StandartBehaviors.Strongmen.BarricadeBehavior", Vector.Empty).BehaviorInstance;
            _stage.Frames(1);
            // A repeated AttackIndex counts once, so these four calls make only two hits, and the
            // third distinct attack breaks the barricade.
            foreach (var attack in new[] { 1, 1, 1, 2 })
                Hit(0, attack);
            Assert.False(barricade.IsBroken);
            Hit(0, 3);
            Assert.True(barricade.IsBroken);
        }

        private void Hit(float x, int attack)
        {
            // A circle attack of radius 10 by "Hero" centred at (x, 0), followed by one frame so
            // that the behaviours react to it.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerCirlceAttack("Hero") { Center = new Vector(x, 0), Radius = 10, AttackIndex = attack });
            _stage.Frames(1);
        }
    }
}
