/*
 * Tests WorldOfQualevia behaviours, each on its own Board: the time-of-day carousel, the slicing
 * game and its error marks, circular entry, the scroll pane, vertex painting and the find-clothes
 * game. Helpers such as Carousel, ThrowOne and HangCoats build a scene's objects and options and
 * run its first frames. The tests then drive the scene with touches and frames and check
 * positions, alpha, sprite images, fill rates and event counts. xunit makes a new instance for
 * every test, so each test gets a fresh Board, and Dispose puts back the touch screen that Board
 * replaced.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;
using Moon.Framework.Objects.Models.Scenes;
using WorldOfQualevia.Clothes;
using WorldOfQualevia.Common;
using WorldOfQualevia.ConfectioneryScene;
using WorldOfQualevia.Menu;
using WorldOfQualevia.SlashGameScene;
using Xunit;

namespace Games.Tests.WorldOfQualevia
{
    [Collection("WorldOfQualevia")]
    public sealed class WorldOfQualeviaTests : System.IDisposable
    {
        private readonly Board _board = new Board();

        public void Dispose()
        {
            // Puts back the platform touch screen that the Board swapped out when it was built.
            _board.Dispose();
        }

        /// <summary>
        /// A carousel of the morning, day and evening sections; the evening's background only when
        /// asked for.
        /// </summary>
        private void Carousel(bool eveningSky)
        {
            // The scene behaviour is created first, because the options written at the end of
            // Carousel belong to it.
            _board.SceneBehavior<CarouselNavigation>("WorldOfQualevia.CarouselNavigation");
            foreach (var name in new[] { "morning", "day", "evening" })
            {
                _board.Add<Dummy>(name);
                // Without eveningSky the evening section still names eveningSky as its background,
                // but no such object exists.
                if (eveningSky || name != "evening")
                    _board.Add<SpriteItem>(name + "Sky");
            }
            // Sections are 120 degrees apart, sit on a radius of 300 and start at 90 degrees;
            // "gameSectons" is the option name as the behaviour spells it.
            Board.Set(_board.Scene.BehaviorOptions, "radius=300", "angleOffset=-120", "beginningOffsetAngle=90",
                "gameSectons[0].TOD=morning", "gameSectons[0].emblem=morning", "gameSectons[0].background=morningSky",
                "gameSectons[1].TOD=day", "gameSectons[1].emblem=day", "gameSectons[1].background=daySky",
                "gameSectons[2].TOD=evening", "gameSectons[2].emblem=evening", "gameSectons[2].background=eveningSky");
            _board.Frames(1);
        }

        [Fact]
        public void CarouselTurnsToTheNextSectionWhenDraggedPastHalfAStep()
        {
            Carousel(eveningSky: true);

            // A short drag springs back.
            _board.Touch(MotionType.TouchDown, 0, 0);
            // At the rate stated below, a 100-pixel drag turns only 50 degrees. That is under 60,
            // half of the 120 step, so the carousel springs back to morning, centred at x 0.
            _board.Touch(MotionType.TouchMove, -100, 0);
            _board.Touch(MotionType.TouchUp, -100, 0);
            _board.Frames(30);
            Assert.Equal("morning", _board.Call("GetTOD"));
            Assert.Equal(0, _board.Scene.FindObjectByName("morning").PositionX, 1);

            // Dragging left by 200 turns 100 degrees, past half the step of 120: the turn is finished.
            _board.Touch(MotionType.TouchDown, 0, 0);
            _board.Touch(MotionType.TouchMove, -100, 0);
            _board.Touch(MotionType.TouchMove, -200, 0);
            // The last move, to -210, turns about 105 degrees, still past the 60 needed.
            _board.Touch(MotionType.TouchMove, -210, 0);
            _board.Touch(MotionType.TouchUp, -210, 0);
            // 60 frames of 0.02 s give 1.2 s for the turn to settle.
            _board.Frames(60);
            Assert.Equal("day", _board.Call("GetTOD"));
            Assert.Equal(0, _board.Scene.FindObjectByName("day").PositionX, 1);
            // The current section's background is fully opaque, and the one it left is fully
            // transparent.
            Assert.Equal(1, _board.Scene.FindObjectByName("daySky").ColorA, 2);
            Assert.Equal(0, _board.Scene.FindObjectByName("morningSky").ColorA, 2);
        }

        [Fact]
        public void CarouselLeavesOutASectionWithoutItsBackgroundAndTurnsFromTheLastToTheFirst()
        {
            Carousel(eveningSky: false);

            // Evening has no background and is left out, so the first turn goes morning to day and
            // the second wraps from day, now the last section, back to morning.
            foreach (var expected in new[] { "day", "morning" })
            {
                _board.Touch(MotionType.TouchDown, 0, 0);
                _board.Touch(MotionType.TouchMove, -200, 0);
                _board.Touch(MotionType.TouchMove, -210, 0);
                _board.Touch(MotionType.TouchUp, -210, 0);
                _board.Frames(60);
                Assert.Equal(expected, _board.Call("GetTOD"));
            }
            Assert.Equal(1, _board.Scene.FindObjectByName("morningSky").ColorA, 2);
        }

        /// <summary>
        /// A slicing game that throws one item, straight along the bottom (no lift, no gravity).
        /// </summary>
        private FlyingItem ThrowOne(bool toxic)
        {
            _board.SceneBehavior<SlashGame>("WorldOfQualevia.SlashGame");
            // The left and right side markers stand at x -600 and 600.
            _board.Add<Dummy>("left", -600);
            _board.Add<Dummy>("right", 600);
            // The plum starts at y -1200. Its halves sit at x -75 and 75, 150 wide, and meet at
            // its middle.
            var item = _board.Add<Prefab>("plum", 0, -1200);
            _board.Add<MeshSpriteItem>("plum/half0", -75, 0, 150);
            _board.Add<MeshSpriteItem>("plum/half1", 75, 0, 150);
            _board.Add<ParticlesEmitter>("plum/splat");
            _board.Add<Prefab>("blot0");
            _board.Add<Prefab>("flash0");
            _board.Add<MeshSpriteItem>("trail0", key: "WorldOfQualevia.MotionTrail");
            var options = (SlashGameShared)_board.Scene.BehaviorOptions;
            // Item 0 is the plum with scale 1. Its toxic flag follows the argument, and the
            // basket's bombsTotal is 5 when toxic and 0 otherwise.
            Board.Set(options, "leftSideMarker=left", "rightSideMarker=right", "maxScore=10",
                "FlyingObjects.Objects[0].path=plum", "FlyingObjects.Objects[0].scale=1", "FlyingObjects.Objects[0].toxic=" + toxic,
                "BlotsList.Blots[0].blot=blot0", "SlashFlashList.SFFList[0].path=flash0",
                "IndexOfBaskets.BPList[0].numberInGroup=1", "IndexOfBaskets.BPList[0].bombsTotal=" + (toxic ? 5 : 0));
            _board.Frames(1);
            // One frame before the start lets the behaviour take its options, and one after moves
            // the thrown item once.
            _board.Call("StartSlashGame");
            _board.Frames(1);
            return new FlyingItem { Item = item, Options = options };
        }

        private class FlyingItem
        {
            public Prefab Item;
            public SlashGameShared Options;
        }

        /// <summary>
        /// A swipe across the item, a little above its middle (where its halves meet): down beside
        /// it, then moved through it on the next frame.
        /// </summary>
        private void Swipe(Prefab item)
        {
            var at = item.AbsolutePosition;
            // The line runs from 200 left of the item to 200 right of it, 40 above its position,
            // and is split over two frames so the move is seen as a cut.
            _board.Touch(MotionType.Down, at.x - 200, at.y + 40);
            _board.Frames(1);
            _board.Touch(MotionType.Move, at.x + 200, at.y + 40);
            _board.Frames(1);
            _board.Touch(MotionType.Up, at.x + 200, at.y + 40);
        }

        [Fact]
        public void ASwipeThroughAThrownItemCutsItAndScores()
        {
            var thrown = ThrowOne(false);
            // After the start frame the plum has risen from -1200 to -920.
            Assert.Equal(-920, thrown.Item.PositionY, 1);
            // The half's x before the cut, -75 as placed, is kept for comparison.
            var home = thrown.Item.FindObjectByName("half0").PositionX;

            Swipe(thrown.Item);
            // Cutting one item raises updateScore with a score of 1 and starts the splat
            // particles.
            Assert.Equal(1, thrown.Options.updateScore.LastParameters["score"]);
            Assert.True(((ParticlesEmitter)thrown.Item.FindObjectByName("splat")).IsExecuting);
            _board.Frames(10);
            // Ten frames later the halves have parted: half0 lies more than 20 left of its home
            // and half1 more than 20 right of the mirrored spot.
            Assert.True(thrown.Item.FindObjectByName("half0").PositionX < home - 20);
            Assert.True(thrown.Item.FindObjectByName("half1").PositionX > -home + 20);
        }

        [Fact]
        public void CuttingTheBombLightsTheNextErrorMarkAndScoresNothing()
        {
            // The error manager lives in the GUI scene. Each of its two marks has an image and a
            // highlight that carries a "flash" animation.
            var errors = _board.Add<Prefab>("errors", key: "WorldOfQualevia.FatalErrorManager", scene: _board.Scene.Gui);
            foreach (var mark in new[] { "mark0", "mark1" })
            {
                _board.Add<Prefab>("errors/" + mark, scene: _board.Scene.Gui);
                _board.Add<SpriteItem>("errors/" + mark + "/image", scene: _board.Scene.Gui);
                Board.Component<TransformAnimation>(_board.Add<SpriteItem>("errors/" + mark + "/highlight", scene: _board.Scene.Gui), "flash");
            }
            Board.Set(errors.BehaviorOptions, "ErrorsList.ESList[0].path=mark0", "ErrorsList.ESList[1].path=mark1");
            var thrown = ThrowOne(true);

            Swipe(thrown.Item);
            _board.Frames(20);
            // Cutting the bomb sets the first mark's image to "on", leaves the second unset and
            // raises no score.
            Assert.Equal("on", ((SpriteItem)errors.FindObjectByName("mark0").FindObjectByName("image")).SpriteImage);
            Assert.Null(((SpriteItem)errors.FindObjectByName("mark1").FindObjectByName("image")).SpriteImage);
            Assert.Equal(0, thrown.Options.updateScore.RiseCount);
        }

        [Fact]
        public void CircularEntrySpiralsTheChildrenBackToTheirPlacesWhileTheyGrow()
        {
            var entry = _board.Add<Dummy>("cakes", key: "WorldOfQualevia.CircularEntry");
            var cake = _board.Add<SpriteItem>("cakes/cake", 100, 0);
            _board.Frames(1);
            // After the first frame the child is hidden until the entry is started.
            Assert.False(cake.Visible);

            _board.Call("CircularEntryStart", entry);
            _board.Frames(60);
            Assert.True(cake.Visible);
            // After 60 frames the cake is visible, still 100 from its parent's origin but swung
            // above y 50, and only part-way grown. So it travels on a circle of radius 100 while
            // its scale rises.
            Assert.Equal(100, new Vector(cake.PositionX, cake.PositionY).GetLengthXY(), 1);
            Assert.True(cake.PositionY > 50);
            Assert.InRange(cake.ScaleX, 0.1f, 0.9f);

            _board.Frames(200);
            // After 200 more frames it is back at its place, (100, 0), at full scale 1.
            Assert.Equal(100, cake.PositionX, 1);
            Assert.Equal(0, cake.PositionY, 1);
            Assert.Equal(1, cake.ScaleX, 3);
        }

        [Fact]
        public void ScrollPaneShowsTheGroupAskedForAndScrollsAWideOneByADrag()
        {
            _board.SceneBehavior<ScrollPane>("WorldOfQualevia.ScrollPane");
            // The pane frame sits at 512, -300 with size 200, and the mask shares its position.
            _board.Add<UIPanel>("frame", 512, -300, 200);
            _board.Add<UIPanel>("mask", 512, -300);
            var wide = Enumerable.Range(0, 4).Select(i => _board.Add<Prefab>("b" + i)).ToArray();
            var narrow = _board.Add<Prefab>("c0", 0, 100);
            Board.Set(_board.Scene.BehaviorOptions, "paneFrame=frame", "paneMask=mask", "buttonWidth=400",
                "samplesByGroup.samplesGroup[0].Sample[0].sample=b0", "samplesByGroup.samplesGroup[0].Sample[1].sample=b1",
                "samplesByGroup.samplesGroup[0].Sample[2].sample=b2", "samplesByGroup.samplesGroup[0].Sample[3].sample=b3",
                "samplesByGroup.samplesGroup[1].Sample[0].sample=c0");
            _board.Frames(1);

            _board.Call("UpdateScrollPane", 0);
            // Group 0's four buttons are laid out 400 apart, matching buttonWidth, starting at 77.
            Assert.Equal(new[] { 77f, 477f, 877f, 1277f }, wide.Select(b => b.PositionX));
            _board.Touch(MotionType.Down, 0, -300);
            _board.Touch(MotionType.Move, -100, -300);
            // A 100-pixel drag to the left moves the first button from 77 to -23.
            Assert.Equal(-23, wide[0].PositionX, 1);

            _board.Call("UpdateScrollPane", 1);
            _board.Frames(15);
            // Choosing group 1 puts c0 at the frame's position with z -0.002, and after 15 frames
            // every group 0 button is back at the zero position.
            Assert.Equal(new Vector(512, -300, -0.002f), narrow.AbsolutePosition);
            Assert.All(wide, b => Assert.Equal(Vector.Empty, b.Transform.Position));
        }

        [Fact]
        public void ATouchOnTheMeshPaintsItAndTheFillRateRises()
        {
            var sprite = _board.Add<MeshSpriteItem>("canvas", 0, 0, 400, key: "WorldOfQualevia.VertexPaint");
            Board.Set(sprite.BehaviorOptions, "BrushRadius=60");
            _board.Frames(1);
            _board.Touch(MotionType.Down, -100, 0);
            _board.Frames(1);
            // Before painting is activated, the pressed finger paints nothing.
            Assert.Equal(0f, _board.Call("GetMeshFillRate", sprite));

            _board.Call("ActivateVertexPaint", sprite, true);
            _board.Frames(1);
            // With the finger still down, one frame after activation paints a single dab of 60
            // radius, between 1% and 10% of the mesh.
            var dab = (float)_board.Call("GetMeshFillRate", sprite);
            Assert.InRange(dab, 0.01f, 0.1f);
            _board.Touch(MotionType.Move, 100, 0);
            _board.Frames(1);
            // Moving the finger 200 to the right paints at least half as much again but stays
            // under 20%. The onChanged event carries the latest fillRate.
            Assert.InRange((float)_board.Call("GetMeshFillRate", sprite), dab * 1.5f, 0.2f);
            Assert.Equal(_board.Call("GetMeshFillRate", sprite), ((VertexPaintShared)sprite.BehaviorOptions).onChanged.LastParameters["fillRate"]);
        }

        /// <summary>
        /// The clothes game with five garments hung for a coat; the one that matches the intention.
        /// </summary>
        private UIPanel HangCoats()
        {
            _board.SceneBehavior<FindClothes>("WorldOfQualevia.FindClothes");
            // The sound object carries the two sounds the game plays, and Dina carries the
            // fullTrack animation.
            var sound = _board.Add<Dummy>("sound");
            Board.Component<SoundComponent>(sound, "SND_12_010");
            Board.Component<SoundComponent>(sound, "SND_12_016");
            Board.Component<TransformAnimation>(_board.Add<Prefab>("Dina"), "fullTrack");
            _board.Add<Dummy>("basket", 0, -250);
            _board.Add<Dummy>("hitarea", 0, -250, 200);
            _board.Add<Dummy>("intention", 500, 250);
            Board.Component<SkeletonAnimation>(_board.Add<Skeleton>("Mila"), "MV_SC40_MILA_DEF");
            var details = new[] { "sleeves", "belt", "collar", "hemline", "buttons", "pockets" };
            var options = _board.Scene.BehaviorOptions;
            Board.Set(options, "soundSource=sound", "basket=basket", "basketHitarea=hitarea", "intention=intention", "Mila=Mila", "Dina=Dina",
                "clothesGroups._clothesGroup[0].clothesName=coat");
            // The intention shows a coat, a dress and socks. Five garments g0 to g4 are hung on
            // rope pins a0 to a4, which run along y 200 from x -400 to 400.
            foreach (var garment in new[] { "intention/coat", "intention/dress", "intention/socks" }
                .Concat(Enumerable.Range(0, 5).Select(i => "g" + i + "/clothes")))
            {
                if (garment.StartsWith("g"))
                {
                    // The digit after "g" in "gN/clothes" gives the garment's index.
                    var i = garment[1] - '0';
                    _board.Add<Dummy>("a" + i, -400 + 200 * i, 200);
                    _board.Add<UIPanel>("g" + i, 0, -600, 150);
                    _board.Add<Prefab>("g" + i + "/clothespeg0");
                    _board.Add<Prefab>("g" + i + "/clothespeg1");
                    Board.Set(options, $"clothesGroups._clothesGroup[0].clothesItem[{i}].path=g{i}", $"clothesAnchors.ropePin[{i}].path=a{i}");
                }
                _board.Add<Prefab>(garment);
                // Every garment and every intention item gets the same six detail sprites, so
                // looks can be compared detail by detail.
                foreach (var detail in details)
                    _board.Add<SpriteItem>(garment + "/" + detail);
            }
            _board.Frames(1);

            // Asks for the next coat set and gives it 100 frames to hang the garments.
            _board.Call("FindClothesNextSet", "coat", false);
            _board.Frames(100);
            // A look is the comma-joined sprite images of the six details.
            string Look(string garment) => string.Join(",", details.Select(d => ((SpriteItem)_board.Scene.FindObjectByPath(garment + "/" + d)).SpriteImage));
            // Single fails unless exactly one hung garment looks like the intention's coat.
            return Enumerable.Range(0, 5).Select(i => (UIPanel)_board.Scene.FindObjectByName("g" + i))
                .Single(g => Look(g.Name + "/clothes") == Look("intention/coat"));
        }

        [Fact]
        public void DroppingTheGarmentThatMatchesTheIntentionOnTheBasketRaisesClothesFound()
        {
            var wanted = HangCoats();
            var options = _board.Scene.BehaviorOptions;
            Assert.True(_board.Scene.FindObjectByName("intention").Visible);

            var at = wanted.AbsolutePosition;
            // The garment is dragged from its own position to the basket at 0, -250.
            _board.Touch(MotionType.Down, at.x, at.y);
            _board.Touch(MotionType.Move, 0, -250);
            _board.Touch(MotionType.Up, 0, -250);
            // Long enough for Mila's idle wait (up to 4 s) to run out too, so the test leaves no
            // game method waiting.
            _board.Frames(250);
            // A matching drop raises clothesFound once and screenBlackOut twice, and hides the
            // intention.
            Assert.Equal(1, ((FindClothesShared)options).clothesFound.RiseCount);
            Assert.Equal(2, ((FindClothesShared)options).screenBlackOut.RiseCount);
            Assert.False(_board.Scene.FindObjectByName("intention").Visible);
        }

        [Fact]
        public void DroppingAWrongGarmentOnTheBasketPlaysDinasTrackAndSendsItBack()
        {
            // Mila's idle loop is an async void that outlives the test, which xunit's context would wait for.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var wanted = HangCoats();
            // The first hung garment that is not the matching one.
            var wrong = Enumerable.Range(0, 5).Select(i => (UIPanel)_board.Scene.FindObjectByName("g" + i)).First(g => g != wanted);
            var at = wrong.AbsolutePosition;
            _board.Touch(MotionType.Down, at.x, at.y);
            _board.Touch(MotionType.Move, 0, -250);
            _board.Touch(MotionType.Up, 0, -250);
            _board.Frames(1);
            // One frame after the drop, Dina's fullTrack animation is running.
            Assert.True(_board.Scene.FindObjectByName("Dina").FindComponent<TransformAnimation>("fullTrack").Executing);

            _board.Frames(50);
            // After 50 frames the wrong garment is back where it was picked up, and clothesFound
            // was never raised.
            Assert.Equal(at, wrong.AbsolutePosition);
            Assert.Equal(0, ((FindClothesShared)_board.Scene.BehaviorOptions).clothesFound.RiseCount);
        }
    }
}
