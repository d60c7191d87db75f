/*
 * Tests the MagneticLabirinthScene with one maze version. Its graph has edges n0–n1, n1–n2 and
 * n1–n3, with n0 as the start, n2 as the end and n3 as a snare. Clicks near the rectangle border
 * slide the magnet there, and the ball, moving at 300 per second, follows it along the edges. The
 * constructor runs one frame and then calls StartLabirinth and ActivateMagnet through the scripts,
 * so each test starts with the magnet at (-400, -300).
 */
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using TorneVio;
using Xunit;

namespace Games.Tests.TorneVio
{
    [Collection("TorneVio")]
    public class MazeTests
    {
        private readonly Arena _arena = new Arena("TorneVio.MagneticLabirinthScene");
        private readonly VisualControl _magnet;
        private readonly Dummy _ball;
        private readonly Skeleton _snare;

        /// <summary>
        /// The ball starts at n0; n1 is a crossing, n2 the end and n3 a snare. The magnet runs
        /// round the rectangle -400..400 x -300..300 and starts at its corner (-400, -300).
        /// </summary>
        public MazeTests()
        {
            _magnet = _arena.Add<VisualControl>("DefaultLayer", "magnet", 0, 0, "lightsUp", "on", "off");
            _arena.Add<Dummy>("DefaultLayer", "maze", 0, 0);
            _ball = _arena.Add<Dummy>("DefaultLayer", "ball", 0, 0);
            _arena.Add<Dummy>("DefaultLayer", "n0", -200, 0);
            _arena.Add<Dummy>("DefaultLayer", "n1", 0, 0);
            _arena.Add<Dummy>("DefaultLayer", "n2", 200, 0);
            _snare = _arena.Add<Skeleton>("DefaultLayer", "n3", 0, 200, "MouthOpen", "Idle");
            foreach (var pair in new[] { "MagnetPath=magnet", "MagnetMinX=-400", "MagnetMaxX=400", "MagnetMinY=300", "MagnetMaxY=-300",
                "BallSpeed=300", "onLoseBall=lost", "OnFinishTask=finished", "labirinthVersion[0].BallPath=ball",
                "labirinthVersion[0].LabirinthPath=maze", "labirinthVersion[0].PointStart=n0", "labirinthVersion[0].PointEnd=DefaultLayer\\n2",
                "labirinthVersion[0].Graph.graph[0].EndPoint0=n0", "labirinthVersion[0].Graph.graph[0].EndPoint1=n1",
                "labirinthVersion[0].Graph.graph[1].EndPoint0=n1", "labirinthVersion[0].Graph.graph[1].EndPoint1=n2",
                "labirinthVersion[0].Graph.graph[2].EndPoint0=n1", "labirinthVersion[0].Graph.graph[2].EndPoint1=n3",
                "labirinthVersion[0].Snares.Snares[0].Snare=n3" })
            {
                var split = pair.Split('=');
                // Names that start with "n", or that are "ball", "maze" or "magnet", become paths
                // under DefaultLayer: "n1" becomes "DefaultLayer\n1". "DefaultLayer\n2" does not
                // start with "n" and passes unchanged, as do numbers and event names.
                _arena.Set(split[0], split[1].StartsWith("n") || split[1] == "ball" || split[1] == "maze" || split[1] == "magnet" ? "DefaultLayer\\" + split[1] : split[1]);
            }
            _arena.Frames(1);
            _arena.Call("StartLabirinth", 0);
            _arena.Call("ActivateMagnet", true);
        }

        private MagneticLabirinthShared Options => (MagneticLabirinthShared)_arena.Scene.BehaviorOptions;

        [Fact]
        public void AClickByTheBorderSlidesTheMagnetAndTheBallFollowsToTheEnd()
        {
            // The ball starts at n0, x = -200. A click at the corner (400, -300) brings the magnet
            // there within 30 frames, and the ball moves right along y = 0.
            Assert.Equal(-200, _ball.PositionX);
            _arena.Click(400, -300);
            _arena.Frames(30);
            Assert.Equal(400, _magnet.PositionX, 1);
            Assert.Equal(-300, _magnet.PositionY, 1);
            Assert.True(_ball.PositionX > -200);
            Assert.Equal(0, _ball.PositionY);

            // 80 more frames take the ball to n2. The finish event fires once with the maze
            // object, the ball is hidden and no loss is raised.
            _arena.Frames(80);
            Assert.Equal(1, Options.OnFinishTask.RiseCount);
            Assert.Same(_arena.Scene.FindByPath("DefaultLayer\\maze"), Options.OnFinishTask.LastParameters["currentLabirinth"]);
            Assert.False(_ball.Visible);
            Assert.Equal(0, Options.onLoseBall.RiseCount);
        }

        [Fact]
        public void ASnareOpensItsMouthAndCatchesTheBallThatThenComesBackAtTheStart()
        {
            // A click at (0, 300) draws the ball down the n1–n3 edge. After 95 frames it is below
            // y = 100, the snare at (0, 200) is "ready" and its MouthOpen animation is playing.
            _arena.Click(0, 300);
            _arena.Frames(95);
            Assert.True(_ball.PositionY > 100);
            Assert.Equal("ready", _snare.GetVariable("snareStatus"));
            Assert.True(_snare.FindComponent<SkeletonAnimation>("MouthOpen").Executing);

            // 30 frames later the ball is lost once. After 60 more, the ball is back at n0 (-200,
            // 0) and the magnet at its start corner, with no finish raised.
            _arena.Frames(30);
            Assert.Equal(1, Options.onLoseBall.RiseCount);
            _arena.Frames(60);
            Assert.Equal(-200, _ball.PositionX);
            Assert.Equal(0, _ball.PositionY);
            Assert.Equal(-400, _magnet.PositionX, 1);
            Assert.Equal(-300, _magnet.PositionY, 1);
            Assert.Equal(0, Options.OnFinishTask.RiseCount);
        }

        [Fact]
        public void ClicksAwayFromTheBorderOrWithTheMagnetOffAreIgnoredAndTrackingCanBeStopped()
        {
            // (0, 0) is far from the border, so the magnet stays at x = -400.
            _arena.Click(0, 0);
            _arena.Frames(30);
            Assert.Equal(-400, _magnet.PositionX, 1);

            // With the magnet off, even a border click leaves it in place.
            _arena.Call("ActivateMagnet", false);
            _arena.Click(400, -300);
            _arena.Frames(30);
            Assert.Equal(-400, _magnet.PositionX, 1);

            _arena.Call("ActivateMagnet", true);
            _arena.Click(400, -300);
            _arena.Frames(20);
            var stopped = _ball.PositionX;
            Assert.True(stopped > -200);
            // 20 frames after this border click the ball has moved; once tracking is off it stays
            // where it stopped.
            _arena.Call("SetTrackingEnabled", false);
            _arena.Frames(20);
            Assert.Equal(stopped, _ball.PositionX);
        }
    }
}
