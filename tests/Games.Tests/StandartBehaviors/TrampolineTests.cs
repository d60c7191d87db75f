/*
 * Tests for TrampolineBehavior, observed through which animation on its animator is executing and
 * through the launch event it raises. Build creates the pad at the origin with an animator child
 * that carries five 0.2 s animations. Hero adds flat ground and an arcade player running right, so
 * that a whole run across the pad can be simulated. PlayerLandsAt raises a player position event
 * on the scene's events manager and returns the launch event the trampoline raised in reply, or
 * null when there was none.
 */
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Misc;
using StandartBehaviors.Strongmen.Player;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class TrampolineTests
    {
        private readonly Stage _stage = new Stage();
        /// <summary>
        /// Shared by Build and Playing, so Playing finds the animations Build added.
        /// </summary>
        private readonly Dummy _animator = new Dummy { Name = "animator" };
        private TrampolineBehavior _trampoline;

        private void Build(bool enabled)
        {
            // Playing looks these names up, so they must match the names given to Stage.Animation
            // below.
            _animator.NativeDataModel = new TrampolinAnimatorOptions
            {
                AnimationNameEnabledIdle = "idle_on",
                AnimationNameDisabledIdle = "idle_off",
                AnimationNameEnable = "enable",
                AnimationNameDisable = "disable",
                AnimationNameActivated = "jump"
            };
            foreach (var name in new[] { "idle_on", "idle_off", "enable", "disable", "jump" })
                Stage.Animation(_animator, name, 0.2f);
            var pad = _stage.Create("StandartBehaviors.Strongmen.Misc.TrampolineBehavior", Vector.Empty);
            // The animator becomes a child of the pad and is also set as the Animator option
            // below.
            pad.Childs.Add(_animator);
            _trampoline = (TrampolineBehavior)pad.BehaviorInstance;
            var options = Stage.Options<TrampolineBehaviorSharedOptions>(pad);
            options.Enabled = enabled;
            options.InternalOptions.Animator = _animator;
            options.InternalOptions.JumpVelocity = 12;
        }

        /// <summary>
        /// The trampoline with a player standing on it, as far as the trampoline sees.
        /// </summary>
        private void BuildWithPlayerOnIt(bool enabled)
        {
            Build(enabled);
            // The player stands at (0, 20), above the pad at the origin.
            _stage.Player(new Vector(0, 20));
            _stage.Frames(1);
        }

        /// <summary>
        /// The arcade hero on flat ground at x = <paramref name="x"/>, running right.
        /// </summary>
        private VisualObject Hero(float x)
        {
            var ground = _stage.Add<Dummy>("ground", Vector.Empty);
            // The ground runs from x = -1000 to 3000 with its top at y = 0, so the hero stands on
            // it at y = 0 and can run past x = 300 on either side of the pad.
            ground.AddPolygonFixture("ground", new List<Vector> { new Vector(-1000, -100), new Vector(3000, -100), new Vector(3000, 0), new Vector(-1000, 0) },
                ObjectCategory.Ground, ObjectCategory.All, true);
            ground.CreateCollider();
            var hero = _stage.Create("StandartBehaviors.Strongmen.PlayerArcadeBehavior", new Vector(x, 0));
            hero.Name = "Hero";
            var skeleton = new Skeleton
            {
                NativeDataModel = new PlayerArcadeBehaviorOptions
                {
                    AnimationNameIdle = "idle", AnimationNameRun = "run", AnimationNameFlyLanding = "land", AnimationNameFlyUp = "up",
                    AnimationNameFlyDown = "down", AnimationNameAttack = "attack", AnimationNameDamage = "damage", AnimationNameDefeat = "defeat"
                }
            };
            hero.Childs.Add(skeleton);
            foreach (var name in new[] { "idle", "run", "land", "up", "down", "attack", "damage", "defeat" })
                Stage.Animation(skeleton, name, 0.5f);
            var options = Stage.Options<PlayerArcadeBehaviorSharedOptions>(hero).InternalOptions;
            options.AnimationsContatainerObject = skeleton;
            // Run at 3 and jump at 8, with gravity of -30 both rising and falling.
            options.RunVelocity = 3;
            options.RunMinVelocity = 1;
            options.RunAccelerationTime = 1;
            options.JumpVelocityY = 8;
            options.GravityDown = options.GravityUp = -30;
            options.OnGroundsSensor = 5;
            options.LandingDistance = 10;
            return hero;
        }

        /// <summary>
        /// Tests pass 20 (above the pad) and -20 (below it); one frame lets the trampoline react
        /// before its event is read.
        /// </summary>
        private EventDataPlayerTramploline PlayerLandsAt(float fixtureY)
        {
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerChangePosition { PlayerFixturePositionY = fixtureY });
            _stage.Frames(1);
            return _stage.Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerTramploline>(this);
        }

        private bool Playing(string name)
        {
            return _animator.FindComponent<Moon.Framework.Objects.Models.Components.Animations.BasicAnimation>(name).Executing;
        }

        [Fact]
        public void TrampolineLaunchesThePlayerRunningOverIt()
        {
            // The host lives for the whole run and is disposed when the test ends.
            using var host = new Host();
            Build(true);
            var hero = Hero(-300);
            var highest = 0f;
            var launched = false;

            // 200 frames in which the hero, starting at x = -300, runs over the pad. The highest y
            // is tracked, and launched records whether "jump" played on any frame.
            for (var i = 0; i < 200; i++)
            {
                _stage.Frames(1);
                highest = System.Math.Max(highest, hero.AbsolutePosition.y);
                launched |= Playing("jump");
            }

            Assert.True(launched);
            // The launch carries the hero above 150, and it lands past x = 300 back at ground
            // level, with the pad returned to "idle_on".
            Assert.True(highest > 150, "highest " + highest);
            Assert.True(hero.AbsolutePosition.x > 300);
            Assert.Equal(0, hero.AbsolutePosition.y, 1);
            Assert.True(Playing("idle_on"));
        }

        [Fact]
        public void TrampolineDoesNotLaunchAPlayerBelowIt()
        {
            BuildWithPlayerOnIt(true);

            // A fixture at y = -20 is below the pad, so no launch event is raised.
            Assert.Null(PlayerLandsAt(-20));
        }

        [Fact]
        public void DisabledTrampolineLaunchesOnlyOnceEnabled()
        {
            BuildWithPlayerOnIt(false);
            // While disabled, even a landing at y = 20 gets no launch.
            Assert.Null(PlayerLandsAt(20));

            // Enabling starts "enable" at once; 15 frames pass before the next landing is tried,
            // which then launches.
            _trampoline.Enabled = true;
            Assert.True(Playing("enable"));
            _stage.Frames(15);

            Assert.NotNull(PlayerLandsAt(20));
        }
    }
}
