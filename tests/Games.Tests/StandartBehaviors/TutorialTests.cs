/*
 * Tests a TutorialBehavior that shows a hint and slows the scene to a time scale of 0.1 while the
 * player is within its radius. It ends, restoring a scale of 1, on the chosen action or on damage.
 * The constructor first keeps the player at x = -300 for two frames, then moves it to -40, inside
 * the radius of 50, so every test starts with the tutorial running.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Misc;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class TutorialTests
    {
        private readonly Stage _stage = new Stage();
        private readonly TextItem _hint;
        private readonly Dummy _player;

        public TutorialTests()
        {
            _player = _stage.Player(new Vector(-300, 0));
            var options = Stage.Options<TutorialBehaviorSharedOptions>(_stage.Create("StandartBehaviors.Strongmen.Misc.TutorialBehavior", Vector.Empty));
            options.Text = "Tap the left half to punch";
            options.Action = UserAction.LeftTap;
            options.InternalOptions.Radius = 50;
            options.InternalOptions.SlowMotion = 0.1f;
            _hint = options.InternalOptions.TextObject;
            // Hidden before the first frame, so a visible hint in the tests shows that the
            // tutorial turned it on.
            _hint.Visible = false;
            _stage.Frames(2);
            _player.AbsolutePosition = new Vector(-40, 0);
            // The hint shows once the fader has faded in, in slow motion.
            _stage.Frames(20);
        }

        /// <summary>
        /// Pins the reported position to -40 on the ground, inside the radius, so only the tap or
        /// damage flag differs between calls.
        /// </summary>
        private void PlayerReports(EventDataPlayerChangePosition data)
        {
            data.PlayerPositionX = -40;
            data.IsOnGround = true;
            _stage.Scene.BehaviorEventsManager.RiseEvent(data);
            // Long enough for the fader to fade out once the tutorial ends.
            _stage.Frames(20);
        }

        [Fact]
        public void TutorialSlowsTheSceneUntilThePlayerTaps()
        {
            Assert.Equal(0.1f, _stage.Scene.GetTimeScale());
            Assert.True(_hint.Visible);
            Assert.Equal("Tap the left half to punch", _hint.Text);

            // RightTap does not match the LeftTap action, so the scene stays slowed.
            PlayerReports(new EventDataPlayerChangePosition { RightTap = true });
            Assert.Equal(0.1f, _stage.Scene.GetTimeScale());

            PlayerReports(new EventDataPlayerChangePosition { LeftTap = true });
            Assert.Equal(1f, _stage.Scene.GetTimeScale());
            Assert.False(_hint.Visible);
        }

        [Fact]
        public void TutorialEndsWhenThePlayerIsHurt()
        {
            PlayerReports(new EventDataPlayerChangePosition { ReceivedDamage = true });

            Assert.Equal(1f, _stage.Scene.GetTimeScale());
        }

        [Fact]
        public void TutorialRunsOnce()
        {
            PlayerReports(new EventDataPlayerChangePosition { LeftTap = true });
            // After the tutorial has ended, leaving the radius and coming back does not start it
            // again.
            _player.AbsolutePosition = new Vector(-300, 0);
            _stage.Frames(2);
            _player.AbsolutePosition = new Vector(-40, 0);
            _stage.Frames(2);

            Assert.Equal(1f, _stage.Scene.GetTimeScale());
        }
    }
}
