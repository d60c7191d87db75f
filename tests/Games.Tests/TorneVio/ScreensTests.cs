/*
 * Exercises four TorneVio behaviours in an Arena-hosted scene: the tab strip's drag-and-coast
 * scroll, the camera's arrow stepping, the sound pad's bindings and the puzzle grid. Each test
 * writes the behaviour's options, runs frames and sends touches, then asserts on positions, event
 * counts or the sounds recorded. The tests share the "TorneVio" xunit collection, so they do not
 * run in parallel with one another.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Platform.Sound;
using StandartBehaviors.SystemBehaviors;
using TorneVio.CameraScroll;
using TorneVio.Puzzle;
using Xunit;

namespace Games.Tests.TorneVio
{
    [Collection("TorneVio")]
    public class ScreensTests
    {
        [Fact]
        public void TheTabStripFollowsTheDragThenCoastsAndStopsAtItsLimit()
        {
            var arena = new Arena("TorneVio.TabsScrollBehavior");
            var tabs = arena.Add<Dummy>("DefaultLayer", "tabs", 0, 0);
            // Each option is written as a name=value string and split on '='. The hit area spans y
            // 200 to 360, and the strip may move between MinX -700 and MaxX 0.
            foreach (var pair in new[] { "TabsGroupPath=DefaultLayer\\tabs", "TabsGroupWidth=2000", "MinX=-700", "MaxX=0", "HitareaBottom=200", "HitareaTop=360" })
                arena.Set(pair.Split('=')[0], pair.Split('=')[1]);
            arena.Frames(1);

            arena.Touch(MotionType.Pressed, 200, 0);
            arena.Touch(MotionType.Moved, 100, 0);
            // This first drag is at y 0, below the 200 to 360 hit band, so the strip stays at 0.
            Assert.Equal(0, tabs.PositionX);

            arena.Touch(MotionType.Pressed, 200, 300);
            // The finger moves through x 150, 100, 50, 0, -50 and -100, with one frame before each
            // move.
            for (var x = 150; x >= -100; x -= 50)
            {
                arena.Frames(1);
                arena.Touch(MotionType.Moved, x, 300);
            }
            // The press was at x 200 and the last move at x -100, so the finger travelled 300 to
            // the left and the strip follows it exactly, to -300.
            Assert.Equal(-300, tabs.PositionX);
            arena.Touch(MotionType.Released, -100, 300);
            arena.Frames(3);
            // Three frames after the release the strip is already past -400, beyond where the
            // finger stopped, so it keeps coasting on its own.
            Assert.True(tabs.PositionX < -400);
            arena.Frames(30);
            // After 30 more frames the coast has ended at MinX -700, not beyond it.
            Assert.Equal(-700, tabs.PositionX);
        }

        [Fact]
        public void AReleasedArrowStepsTheCameraWithinItsLimitsUnlessScrollingIsOff()
        {
            var arena = new Arena("TorneVio.CameraScrollBehavior");
            // Registering the standard behaviours is what lets the
            // SystemBehaviors.PrefabInputEventsBehavior buttons below be created by key.
            new global::StandartBehaviors.BehaviorsRegistrator().Register();
            var camera = (Camera)BehaviorsData.CreateBehavior("TorneVio.CameraScrollBehavior");
            // The camera may travel from -2000 to 900 along x.
            camera.MinX = -2000;
            camera.MaxX = 900;
            arena.Scene.Camera = camera;
            arena.Scene.FindByPath("DefaultLayer").Childs.Add(camera);
            var gui = new Layer { Name = "DefaultLayer" };
            arena.Scene.Gui.Layers.Add(gui);
            foreach (var side in new[] { "Left", "Right" })
            {
                var button = BehaviorsData.CreateBehavior("SystemBehaviors.PrefabInputEventsBehavior");
                button.Name = "button" + side;
                // The left arrow sits at x -560 and the right one at 560, and each control is 80
                // by 80.
                button.PositionX = side == "Left" ? -560 : 560;
                gui.Childs.Add(button);
                var control = ((PrefabInputEventsSharedOptions)button.BehaviorOptions).InternalOptions.Control;
                control.Width = control.Height = 80;
            }
            // This event is bound to the GUI's "GUI_Button.showHide" action, so it counts the
            // behaviour's calls to show or hide an arrow and keeps the parameters of the last one.
            var visibility = new Event();
            arena.Scene.Gui.GetEventBus().Add(new EventBusItem { ActionName = "GUI_Button.showHide", Event = visibility });
            arena.Frames(1);

            arena.Touch(MotionType.Released, 560, 0);
            arena.Frames(70);
            // A release on the right arrow followed by 70 frames moves the camera by one full
            // step, to 250.
            Assert.Equal(250, camera.PositionX, 1);

            arena.Touch(MotionType.Released, 560, 0);
            arena.Frames(70);
            // The second step moves only 10 further, to 260, because the limit stops it.
            Assert.Equal(260, camera.PositionX, 1);

            arena.Call("SetScrollEnabled", false);
            // Turning scrolling off raises the show/hide event twice; the last call hides
            // buttonRight.
            Assert.Equal(2, visibility.RiseCount);
            Assert.Equal("buttonRight", visibility.LastParameters["buttonName"]);
            Assert.Equal(false, visibility.LastParameters["value"]);
            arena.Touch(MotionType.Released, -560, 0);
            arena.Frames(70);
            // With scrolling off, the left arrow leaves the camera at 260.
            Assert.Equal(260, camera.PositionX, 1);
        }

        /// <summary>
        /// The platform's sound: it notes its name when played.
        /// </summary>
        private class Played : ISoundEffectInstance
        {
            private readonly string _name;
            /// <summary>
            /// The list is shared by every Played instance in a test, so it records the order of
            /// plays across sounds.
            /// </summary>
            private readonly List<string> _played;

            public Played(string name, List<string> played)
            {
                _name = name;
                _played = played;
            }

            /// <summary>
            /// The looped flag is ignored, and each call appends this sound's name once.
            /// </summary>
            public void Play(bool looped)
            {
                _played.Add(_name);
            }
        }

        [Fact]
        public void ThePadPlaysTheSoundBoundToTheButtonPressed()
        {
            var arena = new Arena("TorneVio.TunesAndBeats.TunesAndBeatsScene");
            var played = new List<string>();
            // The source object carries two sound components, drum and clap, and each records into
            // the shared list when played.
            var source = arena.Add<Dummy>("DefaultLayer", "source", 0, 0);
            foreach (var name in new[] { "drum", "clap" })
                source.Components.Add(new SoundComponent { Name = name, NativeInstance = new Played(name, played) });
            arena.Add<Dummy>("DefaultLayer", "quest", 0, 0);
            foreach (var i in new[] { 0, 1 })
            {
                // The buttons are placed in relative units: soundButton0 at x 0.25 and
                // soundButton1 at x 0.75, both at y 0.5, each 0.2 wide and high.
                var button = arena.Add<Prefab>("DefaultLayer\\quest", "soundButton" + i, 0.25f + i * 0.5f, 0.5f);
                button.Width = button.Height = 0.2f;
            }
            arena.Set("SoundSource", "source");
            arena.Set("MainQuest", "quest");
            arena.Frames(1);

            // Drum goes on button 0. Clap is bound to button 1 twice, a duplicate, and then "none"
            // replaces it.
            arena.Call("TunesAndBeatsBindSoundToButton", "drum", "soundButton0");
            arena.Call("TunesAndBeatsBindSoundToButton", "clap", "soundButton1");
            arena.Call("TunesAndBeatsBindSoundToButton", "clap", "soundButton1");
            arena.Call("TunesAndBeatsBindSoundToButton", "none", "soundButton1");
            // These touches go straight to the platform's native touch events and not through the
            // arena's helper. The points 320,360 and 960,360 land on soundButton0 and
            // soundButton1.
            PlatformFacade.NativeTouchEvents.Touch(new TouchArgs { MotionType = MotionType.Pressed, Position = new Moon.Framework.Mathematics.Vector(320, 360) });
            PlatformFacade.NativeTouchEvents.Touch(new TouchArgs { MotionType = MotionType.Released, Position = new Moon.Framework.Mathematics.Vector(320, 360) });
            PlatformFacade.NativeTouchEvents.Touch(new TouchArgs { MotionType = MotionType.Pressed, Position = new Moon.Framework.Mathematics.Vector(960, 360) });
            // Only "drum" is recorded: the press and release on button 0 play once, and button 1,
            // last bound to "none", plays nothing.
            Assert.Equal(new[] { "drum" }, played);

            arena.Scene.Unload();
            PlatformFacade.NativeTouchEvents.Touch(new TouchArgs { MotionType = MotionType.Pressed, Position = new Moon.Framework.Mathematics.Vector(320, 360) });
            // Once the scene is unloaded, a press on button 0 adds nothing, so the pad no longer
            // listens to touches.
            Assert.Single(played);
        }

        [Fact]
        public void ThePuzzleCopiesItsPieceIntoTheDefaultFourByFourGrid()
        {
            var arena = new Arena("TorneVio.Puzzle.PuzzleEngine");
            // The piece is created as the sender of the PuzzleModule behaviour and is placed in
            // the default layer before any frame runs.
            var piece = (Mesh2D)BehaviorsData.CreateBehavior("TorneVio.Puzzle.PuzzleModule");
            arena.Scene.FindByPath("DefaultLayer").Childs.Add(piece);
            arena.Frames(2);
            var pieces = arena.Behavior<PuzzleEngine>().puzzleModules;
            // After two frames the engine holds 16 modules, a 4 by 4 grid, and each has its own
            // PuzzleModule behaviour.
            Assert.Equal(16, pieces.Count);
            Assert.All(pieces, p => Assert.IsType<PuzzleModule>(p.BehaviorInstance));
            // The last copy in the grid has 54 indices.
            Assert.Equal(54, pieces[15].Indices.Length);
        }
    }
}
