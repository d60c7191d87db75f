/*
 * Checks the movement and state changes of fish, squirrel, rat, bird, animal and Roma NPC
 * behaviours, each created at the origin on a fresh Stage. Tests set the options that matter and
 * add a wall, a player body or path data. They then step frames of 0.02 s and check positions,
 * facing through the sign of ScaleX, body velocity, or the state held by the behaviour's
 * StateController. The animal test polls frame by frame with a 200-frame limit, so a behaviour
 * that never switches fails its assertions rather than hanging.
 */
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.PlatformSolutions;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Npc.Animal;
using StandartBehaviors.Strongmen.Npc.Bird;
using StandartBehaviors.Strongmen.Npc.Rat;
using StandartBehaviors.Strongmen.Npc.Roma;
using StandartBehaviors.Strongmen.Npc.Squirrel;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class NpcTests
    {
        private readonly Stage _stage = new Stage();

        [Fact]
        public void FishSwimsTheWayItFaces()
        {
            var fish = _stage.Create("StandartBehaviors.Strongmen.Npc.FishBehavior", Vector.Empty);
            _stage.Frames(30);

            // After 30 frames, 0.6 s, the fish must be more than 30 from the origin on x, and the
            // negative product means its x and its ScaleX have opposite signs.
            Assert.True(System.Math.Abs(fish.AbsolutePosition.x) > 30);
            Assert.True(fish.AbsolutePosition.x * fish.ScaleX < 0);
        }

        [Fact]
        public void SquirrelRunsAlongItsPath()
        {
            // Its walk is an async void that outlives the test, which xunit's context would wait for.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var squirrel = _stage.Create("StandartBehaviors.Strongmen.Npc.SquirrelBehavior", Vector.Empty);
            // The path has two legs: 200 along x, then 200 up at x 200.
            Stage.Options<SquirrelBehaviorSharedOptions>(squirrel).Path.Points.AddRange(new[] { new Vector(0, 0), new Vector(200, 0), new Vector(200, 200) });
            _stage.Frames(50);

            var position = squirrel.AbsolutePosition;
            Assert.True(position.x > 50, "at " + position);
            // After 50 frames (1 s) the squirrel must be past x 50 and lie on one of the two legs.
            Assert.True(position.y == 0 || position.x == 200, "at " + position);
        }

        [Fact]
        public void RatRunsAndTurnsAwayFromAWallItMeets()
        {
            var rat = _stage.Create("StandartBehaviors.Strongmen.Npc.RatBehavior", Vector.Empty);
            var options = Stage.Options<RatBehaviorSharedOptions>(rat).InternalOptions;
            options.Velocity = 100;
            options.FixtureRadius = 20;
            // The wall spans x 60 to 80 and y -100 to 100 as a Ground fixture that collides with
            // all categories; with a radius of 20, the rat's edge meets x 60 when its centre is at
            // 40.
            var wall = _stage.Add<Dummy>("wall", new Vector(60, 0));
            wall.AddPolygonFixture("wall", new List<Vector> { new Vector(0, -100), new Vector(20, -100), new Vector(20, 100), new Vector(0, 100) },
                ObjectCategory.Ground, ObjectCategory.All, true);
            wall.CreateCollider();

            // After 10 frames (0.2 s) the rat must have moved right past x 15 and still face +x;
            // after 30 more it should have turned, with negative scale and velocity.
            _stage.Frames(10);
            Assert.True(rat.AbsolutePosition.x > 15);
            Assert.True(rat.ScaleX > 0);
            _stage.Frames(30);

            Assert.True(rat.ScaleX < 0);
            Assert.True(rat.PhisicalBody.LinearVelocityX < 0);
        }

        [Fact]
        public void BirdPecksUntilThePlayerComesNearThenFliesOff()
        {
            var bird = _stage.Create("StandartBehaviors.Strongmen.Npc.BirdBehavior", Vector.Empty);
            // The player is later placed 50 away, inside this 100 radius.
            Stage.Options<BirdBehaviorSharedOptions>(bird).InternalOptions.PlayerSensorRadius = 100;
            var behavior = (BirdBehavior)bird.BehaviorInstance;
            _stage.Frames(20);
            Assert.IsType<BirdStateEat>(behavior.StateController.CurrentState);
            // While eating, the bird must not move from the origin.
            Assert.Equal(Vector.Empty, bird.AbsolutePosition);

            _stage.Player(new Vector(50, 0));
            _stage.Frames(20);

            Assert.IsType<BirdStateFly>(behavior.StateController.CurrentState);
            // Flying off must lift the bird more than 10 on y within 20 frames (0.4 s).
            Assert.True(bird.AbsolutePosition.y > 10);
        }

        [Fact]
        public void AnimalStandsThenRunsTheOtherWayThenStandsAgain()
        {
            var animal = _stage.Create("StandartBehaviors.Strongmen.Npc.AnimalBehavior", Vector.Empty);
            var controller = ((AnimalBehavior)animal.BehaviorInstance);
            _stage.Frames(1);
            Assert.IsType<AnimalStateIdle>(controller.StateController.CurrentState);

            var frames = 0;
            // frames++ < 200 caps the wait at 200 frames, so the assertions below fail instead of
            // the loop running forever.
            while (!(controller.StateController.CurrentState is AnimalStateRun) && frames++ < 200)
                _stage.Frames(1);
            _stage.Frames(5);
            // Five frames into the run the body must move left at exactly -2 and face left.
            Assert.Equal(-2, animal.PhisicalBody.LinearVelocityX);
            Assert.True(animal.ScaleX < 0);

            frames = 0;
            while (controller.StateController.CurrentState is AnimalStateRun && frames++ < 200)
                _stage.Frames(1);
            // One frame after the run state ends, the body must be at rest.
            _stage.Frames(1);
            Assert.Equal(0, animal.PhisicalBody.LinearVelocityX);
        }

        [Fact]
        public void RomaReplaysTheRecordedRunAndReportsHowFarAlongThePathHeIs()
        {
            var roma = _stage.Create("StandartBehaviors.Strongmen.Npc.RomaBehavior", Vector.Empty);
            var options = Stage.Options<RomaBehaviorSharedOptions>(roma);
            // The recorded samples are at 0, 1 and 2 s, 100 apart on x.
            options.Path.MetaData = new ObjectsMetaDataPlayerPositionData
            {
                Value = new[]
                {
                    new PlayerPositionData { Time = 0, Position = new Vector(0, 0) },
                    new PlayerPositionData { Time = 1, Position = new Vector(100, 0) },
                    new PlayerPositionData { Time = 2, Position = new Vector(200, 0) }
                }
            };
            options.ProgressPath.Points.AddRange(new[] { new Vector(0, 0), new Vector(200, 0) });
            // 76 frames of 0.02 s; the expected x of 150 lies halfway between the samples at 1 and
            // 2 s, and 150 along the 200-long progress path gives the expected 0.75.
            _stage.Frames(76);

            Assert.Equal(150, roma.AbsolutePosition.x, 0);
            var position = _stage.Scene.BehaviorEventsManager.ListenEvent<EventDataEnemyChangePosition>(this);
            Assert.Equal(0.75f, position.PathPercent, 2);
        }
    }
}
