using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Misc;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class TrampolineTests
    {
        private readonly Stage _stage = new Stage();
        private readonly Dummy _animator = new Dummy { Name = "animator" };
        private readonly TrampolineBehavior _trampoline = new TrampolineBehavior();

        private void Build(bool enabled)
        {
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
            var pad = _stage.Add<Dummy>("trampoline", Vector.Empty);
            pad.Childs.Add(_animator);
            _stage.Attach(pad, _trampoline, new TrampolineBehaviorSharedOptions
            {
                Enabled = enabled,
                InternalOptions = new TrampolineBehaviorInternalOptions { Animator = _animator, JumpVelocity = 900 }
            });
            _stage.Player(new Vector(0, 20));
            _stage.Frames(1);
        }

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
        public void TrampolineLaunchesThePlayerLandingOnIt()
        {
            Build(true);

            var jump = PlayerLandsAt(20);

            Assert.NotNull(jump);
            Assert.Equal(900, jump.JumpVelocity);
            Assert.True(Playing("jump"));
            _stage.Frames(15);
            Assert.True(Playing("idle_on"));
        }

        [Fact]
        public void TrampolineDoesNotLaunchAPlayerBelowIt()
        {
            Build(true);

            Assert.Null(PlayerLandsAt(-20));
        }

        [Fact]
        public void DisabledTrampolineLaunchesOnlyOnceEnabled()
        {
            Build(false);
            Assert.Null(PlayerLandsAt(20));

            _trampoline.Enabled = true;
            Assert.True(Playing("enable"));
            _stage.Frames(15);

            Assert.NotNull(PlayerLandsAt(20));
        }
    }
}
