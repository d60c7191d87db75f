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
        private readonly TextItem _hint = new TextItem { Name = "hint", Visible = false };
        private readonly Dummy _player;

        public TutorialTests()
        {
            _player = _stage.Player(new Vector(-300, 0));
            var tutorial = _stage.Add<Dummy>("tutorial", Vector.Empty);
            _stage.Attach(tutorial, new TutorialBehavior(), new TutorialBehaviorSharedOptions
            {
                Text = "Tap the left half to punch",
                Action = UserAction.LeftTap,
                InternalOptions = new TutorialBehaviorInternalOptions { Radius = 50, SlowMotion = 0.1f, TextObject = _hint }
            });
            _stage.Frames(2);
            _player.AbsolutePosition = new Vector(-40, 0);
            _stage.Frames(2);
        }

        private void PlayerReports(EventDataPlayerChangePosition data)
        {
            data.PlayerPositionX = -40;
            data.IsOnGround = true;
            _stage.Scene.BehaviorEventsManager.RiseEvent(data);
            _stage.Frames(2);
        }

        [Fact]
        public void TutorialSlowsTheSceneUntilThePlayerTaps()
        {
            Assert.Equal(0.1f, _stage.Scene.GetTimeScale());
            Assert.True(_hint.Visible);
            Assert.Equal("Tap the left half to punch", _hint.Text);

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
            _player.AbsolutePosition = new Vector(-300, 0);
            _stage.Frames(2);
            _player.AbsolutePosition = new Vector(-40, 0);
            _stage.Frames(2);

            Assert.Equal(1f, _stage.Scene.GetTimeScale());
        }
    }
}
