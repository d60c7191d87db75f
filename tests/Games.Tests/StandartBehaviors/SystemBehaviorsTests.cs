using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using StandartBehaviors.SystemBehaviors;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class SystemBehaviorsTests
    {
        private readonly Stage _stage = new Stage();

        /// <summary>
        /// A window position on the scene point <paramref name="x"/>, <paramref name="y"/> (the
        /// camera is at the origin of a 1280 x 720 window).
        /// </summary>
        private static Vector Window(float x, float y)
        {
            return new Vector(x + 640, y + 360);
        }

        [Fact]
        public void PrefabInputEventsHandsATouchLiftedOnItsControlToTheHandlerBoundLast()
        {
            var button = _stage.Create("SystemBehaviors.PrefabInputEventsBehavior", new Vector(100, 0));
            var input = (PrefabInputEventsBehavior)button.BehaviorInstance;
            var control = Stage.Options<PrefabInputEventsSharedOptions>(button).InternalOptions.Control;
            control.Width = control.Height = 40;
            object tapped = null;
            input.UpActionHandler = (o, data) => tapped = o;
            _stage.Frames(1);

            input.UpActionHandler = (o, data) => tapped = data.PositionScene;
            _stage.Scene.Motion(MotionType.Up, Window(110, 10));
            Assert.Same(control, tapped);

            tapped = null;
            input.RebindEvents();
            _stage.Scene.Motion(MotionType.Up, Window(200, 10));
            Assert.Null(tapped);
            _stage.Scene.Motion(MotionType.Up, Window(110, 10));
            Assert.Equal(new Vector(110, 10), tapped);
        }
    }
}
