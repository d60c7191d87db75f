/*
 * Tests for several system behaviours. Each test creates a behaviour from its registered key on a
 * Stage, sets its options, runs at least one frame so the behaviour starts, and then drives it
 * with touches, gamepad input or direct calls. The assertions check the events raised, positions,
 * mesh data and visibility. xUnit builds a new instance of the class for each test, so every test
 * gets its own `_stage`.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Resources;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using StandartBehaviors.SystemBehaviors;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class SystemBehaviorsTests
    {
        private readonly Stage _stage = new Stage();

        /// <summary>
        /// A fixed data source of ten rows with texts "row 0" to "row 9" and no sub-cell text.
        /// </summary>
        private class Rows : IGridDataSource
        {
            public int GetCount() => 10;

            public string GetCellText(int i) => "row " + i;

            public string GetSubCellText(int i) => null;
        }

        [Fact]
        public void GridViewClicksTheRowTappedAndScrollsWithADrag()
        {
            var grid = (GuiArea)_stage.Create("SystemBehaviors.GridView", Vector.Empty);
            grid.Width = 200;
            grid.Height = 400;
            var options = Stage.Options<GridViewShared>(grid);
            // A fresh Event replaces the option before the first frame, so RiseCount and
            // LastParameters count only the clicks made in this test.
            options.CellClicked = new Event();
            _stage.Frames(1);
            options.SetDataSource(grid, new Rows());

            // A press and release at the same point is a tap; at y = -150 on this 200 x 400 grid
            // the test expects the row at index 3 to be clicked.
            _stage.Touch(MotionType.Down, 0, -150);
            _stage.Touch(MotionType.Up, 0, -150);
            Assert.Equal(3, options.CellClicked.LastParameters["Index"]);

            // A press at y = -150 and a move to y = 50 drag by 200 units, so the position reads
            // 200 to one decimal place. The release that ends the drag is not a click, so
            // RiseCount stays at the 1 left by the first tap.
            _stage.Touch(MotionType.Down, 0, -150);
            _stage.Frames(1);
            _stage.Touch(MotionType.Move, 0, 50);
            Assert.Equal(200, options.GetPosition(), 1);
            _stage.Touch(MotionType.Up, 0, 50);
            Assert.Equal(1, options.CellClicked.RiseCount);
        }

        [Fact]
        public void PrefabInputEventsHandsATouchLiftedOnItsControlToTheHandlerBoundLast()
        {
            var button = _stage.Create("SystemBehaviors.PrefabInputEventsBehavior", new Vector(100, 0));
            var input = (PrefabInputEventsBehavior)button.BehaviorInstance;
            var control = Stage.Options<PrefabInputEventsSharedOptions>(button).InternalOptions.Control;
            control.Width = control.Height = 40;
            object tapped = null;
            // This handler is the one set before the first frame. The tap at (110, 10) stores the
            // sender, the control, even though a second handler is assigned afterwards.
            input.UpActionHandler = (o, data) => tapped = o;
            _stage.Frames(1);

            input.UpActionHandler = (o, data) => tapped = data.PositionScene;
            _stage.Touch(MotionType.Up, 110, 10);
            Assert.Same(control, tapped);

            tapped = null;
            // RebindEvents switches to the handler assigned last, which stores the scene position.
            // (200, 10) lies off the 40 x 40 control at x = 100, so only the second release calls
            // it.
            input.RebindEvents();
            _stage.Touch(MotionType.Up, 200, 10);
            Assert.Null(tapped);
            _stage.Touch(MotionType.Up, 110, 10);
            Assert.Equal(new Vector(110, 10), tapped);
        }

        [Fact]
        public void GamepadSwitcherMovesTheFocusToTheItemInThePushedDirection()
        {
            var switcher = (GamepadSwitcher)_stage.Create("SystemBehaviors.GamepadSwitcher", Vector.Empty).BehaviorInstance;
            var focus = Stage.Options<GamepadSwitcherOptions>(switcher.Sender).FocusChanged = new Event();
            // Items item0, item1 and item2 at (0, 0), (100, 0) and (100, 100), boxed as objects
            // for SetItems.
            var items = new[] { new Vector(0, 0), new Vector(100, 0), new Vector(100, 100) }
                .Select((p, i) => (object)_stage.Add<Dummy>("item" + i, p)).ToList();
            var gamepad = new Gamepad();
            // PlatformFacade.Gamepad is static, so the finally block resets it to null even when
            // an assertion fails.
            PlatformFacade.Gamepad = gamepad;
            try
            {
                _stage.Frames(1);
                switcher.SetItems(items);
                switcher.SetSelection(0);
                // From item0 at (0, 0), Right leads to item1 at (100, 0).
                gamepad.Pressed.Add(GamepadKeys.Right);
                _stage.Frames(1);
                Assert.Equal("item1", focus.LastParameters["ItemName"]);

                // The pressed keys are cleared so that only the stick acts. A Y axis of 0.9 moves
                // from item1 at (100, 0) to item2 at (100, 100).
                gamepad.Pressed.Clear();
                gamepad.Axes[GamepadAxis.Y] = 0.9f;
                _stage.Frames(1);
                Assert.Equal("item2", focus.LastParameters["ItemName"]);
            }
            finally
            {
                PlatformFacade.Gamepad = null;
            }
        }

        [Fact]
        public void ScrollerFollowsTheDragAlongItsAxisWithinItsLimits()
        {
            var list = _stage.Create("SystemBehaviors.ScrollerBehavior", new Vector(0, 100));
            _stage.Frames(1);

            // The touch moves by (30, 300) and the list goes from (0, 100) to (0, 400). Only the
            // vertical part of the drag applies.
            _stage.Touch(MotionType.Down, 50, 0);
            _stage.Touch(MotionType.Move, 80, 300);
            Assert.Equal(new Vector(0, 400), list.AbsolutePosition);
            // Releasing at y = 2000 would put the list at 2100, but its position stops at 1000,
            // the limit.
            _stage.Touch(MotionType.Up, 80, 2000);
            Assert.Equal(1000, list.PositionY);

            // A move after the release leaves the position unchanged.
            _stage.Touch(MotionType.Move, 80, 0);
            Assert.Equal(1000, list.PositionY);
        }

        [Fact]
        public void NarrativeBoxShowsALineATapAndHidesAfterTheLast()
        {
            var box = _stage.Create("SystemBehaviors.NarrativeBox", Vector.Empty);
            var options = Stage.Options<NarrativeBoxShared>(box);
            // Two lines separated by a newline; the first is shown after the first frame and each
            // tap advances one line.
            options.Narrative = "Once upon a time\nThe end";
            var finished = options.InternalOptions.Finished = new Event();
            _stage.Frames(1);
            Assert.Equal("Once upon a time", options.InternalOptions.Text.Text);

            _stage.Touch(MotionType.Touch, 0, 0);
            Assert.Equal("The end", options.InternalOptions.Text.Text);
            Assert.True(box.Visible);
            // One tap past the last line hides the box. The extra tap after that must not raise
            // Finished a second time, so RiseCount stays 1.
            _stage.Touch(MotionType.Touch, 0, 0);
            _stage.Touch(MotionType.Touch, 0, 0);

            Assert.False(box.Visible);
            Assert.Equal(1, finished.RiseCount);
        }

        [Fact]
        public void ArrowPointsAtItsTargetWithARowOfDotsFromTheStart()
        {
            var sender = _stage.Create("SystemBehaviors.Arrow", Vector.Empty);
            var options = Stage.Options<ArrowShared>(sender).InternalOptions;
            options.Arrow = new ResourceImage { SourceWidth = 10, SourceHeight = 20 };
            options.Dot = new ResourceImage { SourceWidth = 8, SourceHeight = 8 };
            var arrow = (Arrow)sender.BehaviorInstance;
            _stage.Frames(1);

            // Start at the origin and target at (0, 100). The first mesh child is placed at the
            // target, and six of the remaining meshes (the dots) are visible.
            arrow.InvalidateStart(Vector.Empty);
            arrow.InvalidateTarget(new Vector(0, 100), true);
            _stage.Frames(1);

            var meshes = sender.Childs.OfType<Mesh2D>().ToArray();
            Assert.Equal(new Vector(0, 100), meshes[0].Transform.Position);
            Assert.Equal(6, meshes.Skip(1).Count(m => m.Visible));
        }

        [Fact]
        public void TerrainFillFillsBelowItsLineAndFadesOrWavesWhenIdle()
        {
            var line = (Spline)_stage.Create("StandartBehaviors.TerrainFillBehavior", Vector.Empty);
            // Three points on the spline; the line peaks at y = 20 in the middle.
            line.Points.AddRange(new[] { new Vector(0, 0), new Vector(100, 20), new Vector(200, 0) });
            var options = Stage.Options<TerrainFillBehaviorOptions>(line);
            options.IdleMode = TerrainFillIdleMode.Alpha;
            var fill = (TerrainFillBehavior)line.BehaviorInstance;
            _stage.Frames(1);
            // Each line point gives two vertices, itself and one 200 below: 0 and -200, 20 and
            // -180, 0 and -200. The 12 indices are two quads of two triangles with three indices
            // each.
            Assert.Equal(new[] { 0f, -200, 20, -180, 0, -200 }, fill.Fill.Vertices.Select(v => v.Position.y));
            Assert.Equal(12, fill.Fill.Indices.Length);

            // 75 frames of 1/50 s make 1.5 s of idling, after which the fill's alpha reads 0.7 to
            // two decimal places.
            _stage.Frames(75, 1 / 50f);
            Assert.Equal(0.7f, fill.Fill.ColorA, 2);

            // In Deformation mode the top vertex moves off the line after one frame, while the
            // bottom vertex stays at -200.
            options.IdleMode = TerrainFillIdleMode.Deformation;
            _stage.Frames(1);
            Assert.NotEqual(0, fill.Fill.Vertices[0].Position.y, 2);
            Assert.Equal(-200, fill.Fill.Vertices[1].Position.y);
        }
    }
}
