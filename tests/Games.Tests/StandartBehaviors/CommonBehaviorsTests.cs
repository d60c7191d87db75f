/*
 * Exercises several stand-alone behaviours, each on a fresh Stage. They are a character driven by
 * swipe gestures, a scale-rotation behaviour, a swaying flower, a map point fed from the
 * leaderboard, a sector mesh and a countdown timer. Behaviours are created by type name and
 * configured through Stage.Options before frames are run. The StandartBehaviors collection keeps
 * these tests from running alongside the others that share static data such as SharedData and the
 * leaderboard result.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scripting;
using StandartBehaviors;
using StandartBehaviors.CommonUtils;
using StandartBehaviors.SystemBehaviors.Scripting;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    /// <summary>
    /// The behaviours outside the Strongmen and system groups.
    /// </summary>
    [Collection("StandartBehaviors")]
    public class CommonBehaviorsTests
    {
        private readonly Stage _stage = new Stage();

        /// <summary>
        /// Builds gesture arguments that carry the given gestures in order.
        /// </summary>
        private static GestureArgs Gesture(params Gestures[] gestures)
        {
            var args = new GestureArgs();
            args.Gestures.AddRange(gestures);
            return args;
        }

        [Fact]
        public void CharacterWalksTheWaySwipedAndJumpsOnlyFromTheGround()
        {
            var ground = _stage.Add<Dummy>("ground", Vector.Empty);
            // The ground is a box 1000 wide whose top edge is at y 0.
            ground.AddPolygonFixture("ground", new List<Vector> { new Vector(-500, -50), new Vector(500, -50), new Vector(500, 0), new Vector(-500, 0) },
                ObjectCategory.Ground, ObjectCategory.All, true);
            ground.CreateCollider();
            var character = _stage.Create("StandartBehaviors.CharacterBehavior", new Vector(0, 24));
            foreach (var name in new[] { "walk", "idle", "fly_down", "fly_up" })
                Stage.Animation(character, name, 1);
            character.AddCircleFixture("body", Vector.Empty, 20, ObjectCategory.Player);
            // The body circle of radius 20 around y 24 ends at y 4, while the ground sensor
            // centred at y 4 with radius 5 reaches y -1. So the sensor overlaps the ground while
            // the body rests just above it.
            character.AddCircleSensor("ShumadanSensorGround", new Vector(0, -20), 5, ObjectCategory.Player, ObjectCategory.Ground);
            character.DynamicBody = true;
            character.CreateCollider();
            _stage.Frames(2);
            bool Playing(string name) => character.FindComponent<SkeletonAnimation>(name).Executing;

            _stage.Scene.Gesture(Gesture(Gestures.LEFT));
            _stage.Frames(20);
            Assert.True(character.AbsolutePosition.x < 0);
            // A negative ScaleX means the character is mirrored to face left.
            Assert.True(character.ScaleX < 0);
            Assert.True(Playing("walk"));

            _stage.Scene.Gesture(Gesture(Gestures.UP));
            _stage.Frames(20);
            Assert.True(Playing("fly_up"));
            Assert.Equal(0, character.PhisicalBody.LinearVelocityX);
            var rising = character.PhisicalBody.LinearVelocityY;
            // A second UP while airborne must not change the vertical speed, because jumps come
            // only from the ground.
            _stage.Scene.Gesture(Gesture(Gestures.UP));
            Assert.Equal(rising, character.PhisicalBody.LinearVelocityY);
        }

        [Fact]
        public void ScaleRotationTakesScaleAndRotationGesturesAndLeavesTheObject()
        {
            var item = _stage.Create("StandartBehaviors.ScaleRotationBehavio", new Vector(10, 20));
            var behavior = item.BehaviorInstance;
            _stage.Frames(1);

            ((IMotionScaleBeginBehavior)behavior).MotionScaleBegin(new MotionScaleArgs());
            ((IMotionScaleMoveBehavior)behavior).MotionScaleMove(new MotionScaleArgs());
            ((IMotionRotationMoveBehavior)behavior).MotionRotationMove(new MotionRotationArgs());

            // Calling the scale and rotation handlers with default arguments must leave the
            // object's position, scale and rotation as they were.
            Assert.Equal(new Vector(10, 20), item.AbsolutePosition);
            Assert.Equal(1, item.ScaleX);
            Assert.Equal(0, item.Rotation);
        }

        [Fact]
        public void FlowerSwaysToEachSideAboutWhereItStood()
        {
            var flower = _stage.Create("StandartBehaviors.CustomBehaviors.FlowerBehavior", Vector.Empty);
            flower.Rotation = 1;

            // Starting at rotation 1, the flower is at 1.1 after 31 frames of 1/60 s and at 0.9
            // after 60 more. That is a swing of 0.1 to each side of where it stood.
            _stage.Frames(31, 1 / 60f);
            Assert.Equal(1.1f, flower.Rotation, 3);
            _stage.Frames(60, 1 / 60f);
            Assert.Equal(0.9f, flower.Rotation, 3);
        }

        [Fact]
        public void VkMapProgressShowsTheFriendsOfItsLevelOnceTheirPhotosAreIn()
        {
            SystemBehaviorsScripts.LeaderboardGroupedResult = new Dictionary<string, List<SystemBehaviorsScripts.LeaderboardItem>>
            {
                ["level2"] = new List<SystemBehaviorsScripts.LeaderboardItem> { new SystemBehaviorsScripts.LeaderboardItem { Id = "42", Photo50 = "photo_42" } }
            };
            // The leaderboard result is static, so it is cleared in finally whatever the asserts
            // do.
            try
            {
                var point = _stage.Create("StandartBehaviors.VkMapProgressBehavior", Vector.Empty);
                var options = Stage.Options<VkMapProgressSharedOptions>(point);
                options.Level = "level2";
                var photo = new SpriteImage { Name = "photo" };
                var user = new Dummy { Name = "user" };
                user.Components.Add(photo);
                // Gives the left slot a child named user holding a sprite named photo, for the
                // behaviour to fill.
                options.InternalOptions.LeftUser.Childs.Add(user);
                _stage.Frames(1);

                // One friend on level2 shows only the left slot. The sprite gets the friend's id
                // as its source, and the photo address is saved under that id.
                Assert.True(options.InternalOptions.LeftUser.Visible);
                Assert.False(options.InternalOptions.CenterUser.Visible);
                Assert.False(options.InternalOptions.RightUser.Visible);
                Assert.Equal("42", photo.Source);
                Assert.Equal("photo_42", Image.Saved["42"]);
            }
            finally
            {
                SystemBehaviorsScripts.LeaderboardGroupedResult = null;
            }
        }

        [Fact]
        public void DrawSectorFillsTheSliceOfItsAngleAndFollowsItsChanges()
        {
            var mesh = (Mesh2D)_stage.Create("StandartBehaviors.CommonUtils.DrawSector", Vector.Empty);
            var options = Stage.Options<DrawSectorShared>(mesh);
            options.Radius = 50;
            options.Angle = 90;
            _stage.Frames(1);
            // One triangle per 10 degrees: 90 degrees gives 9 triangles, so 27 indices and 11
            // vertices (the centre plus 10 rim points), the last at (0,50) on radius 50.
            Assert.Equal(11, mesh.Vertices.Length);
            Assert.Equal(27, mesh.Indices.Length);
            Assert.Equal(0, mesh.Vertices.Last().Position.x, 3);
            Assert.Equal(50, mesh.Vertices.Last().Position.y, 3);

            options.Angle = 180;
            _stage.Frames(1);
            // 180 degrees doubles this to 18 triangles and 54 indices, with the last vertex at x
            // -50.
            Assert.Equal(54, mesh.Indices.Length);
            Assert.Equal(-50, mesh.Vertices.Last().Position.x, 3);
        }

        [Fact]
        public void DisplayTimerCountsDownToZeroAndRaisesFinishedOnce()
        {
            var text = (TextItem)_stage.Create("StandartBehaviors.CommonUtils.DisplayTimer", Vector.Empty);
            var options = Stage.Options<DisplatTimerShared>(text);
            options.Time = 2;
            var finished = options.Finished = new Event();
            // A zero-length first frame shows the full 2 seconds before any time has passed.
            _stage.Frames(1, 0);
            Assert.Equal("00:02", text.Text);

            _stage.Frames(55);
            Assert.Equal("00:01", text.Text);
            Assert.Equal(0, finished.RiseCount);
            // Finished must rise exactly once, even though more frames run after the timer reaches
            // zero.
            _stage.Frames(100);
            Assert.Equal("00:00", text.Text);
            Assert.Equal(1, finished.RiseCount);
        }
    }
}
