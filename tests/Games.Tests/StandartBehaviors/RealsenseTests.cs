/*
 * Checks the player claws, box and fish behaviours of the Realsense set. Child items named score,
 * blood, crate or body are attached before the first frame, and results are read from those
 * children, the layer and the physics world. Kill events are raised directly on the scene's
 * BehaviorEventsManager, and the fish test records them through its EventRaised hook.
 */
using System.Linq;
using System.Threading;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Realsense;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class RealsenseTests
    {
        private readonly Stage _stage = new Stage();

        [Fact]
        public void ClawsCountTheFishKilledAndBleedWhereTheyDie()
        {
            var player = _stage.Create("StandartBehaviors.Realsense.PlayerBehavior", Vector.Empty);
            var score = new TextItem { Name = "score" };
            var blood = new ParticlesEmitter { Name = "blood" };
            player.Childs.Add(score);
            player.Childs.Add(blood);
            _stage.Frames(1);

            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataKillFish { Position = new Vector(30, 40) });
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataKillFish { Position = new Vector(50, 60) });

            // Two kills give a count of 2, and the blood emitter must sit at the second kill's
            // position, having restarted once per kill.
            Assert.Equal("2", score.Text);
            Assert.Equal(new Vector(50, 60), blood.AbsolutePosition);
            Assert.Equal(2, blood.Restarts);
        }

        [Fact]
        public void BoxHandsItsItemsToTheLayerEachWithItsOwnBody()
        {
            var box = _stage.Create("StandartBehaviors.Realsense.BoxBehavior", new Vector(100, 0));
            var crate = new Dummy { Name = "crate" };
            box.Childs.Add(crate);
            // This is set after the crate is added to the box, so (110, 20) is the absolute
            // position it must keep once moved.
            crate.AbsolutePosition = new Vector(110, 20);
            crate.AddCircleFixture("crate", Vector.Empty, 10, ObjectCategory.One);
            _stage.Frames(1);

            // After one frame the crate must belong to the layer directly, at the same absolute
            // position, with its body in the scene's physics world.
            Assert.Same(_stage.Layer, crate.Parent);
            Assert.Equal(new Vector(110, 20), crate.AbsolutePosition);
            Assert.Contains(crate.PhisicalBody, _stage.Scene.GetWorld().Bodies);
        }

        [Fact]
        public void FishSwimsAsOneBodyAndDiesWhereItIsTornApart()
        {
            // Its death fades out in an async void that outlives the test, which xunit's context would wait for.
            SynchronizationContext.SetSynchronizationContext(null);
            var fish = _stage.Create("StandartBehaviors.Realsense.FishBehavior", Vector.Empty);
            var body = new Spline { Name = "body" };
            body.Points.AddRange(new[] { new Vector(-60, 0), new Vector(0, 0), new Vector(60, 0) });
            fish.Childs.Add(body);
            var behavior = (FishBehavior)fish.BehaviorInstance;
            EventDataKillFish killed = null;
            // The handler keeps the last kill event, and the ?? fallback leaves it unchanged for
            // other event types.
            _stage.Scene.BehaviorEventsManager.EventRaised += e => killed = e as EventDataKillFish ?? killed;
            _stage.Frames(1);
            var start = behavior.Head.Position;
            // Two Mesh2D objects are expected in the layer after the first frame.
            Assert.Equal(2, _stage.Layer.Childs.OfType<Mesh2D>().Count());

            _stage.Frames(5);
            Assert.NotEqual(start, behavior.Head.Position);
            Assert.Null(killed);

            // Pulling the head 20 off the body's line should tear the fish and raise the kill
            // event on the next frame.
            behavior.Head.Position += new Vector(0, 20);
            _stage.Frames(1);
            Assert.NotNull(killed);
            Assert.True(behavior._isDead);
        }
    }
}
