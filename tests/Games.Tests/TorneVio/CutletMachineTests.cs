/*
 * Tests the CutletMachineScene on an Arena, whose frames each advance 1/60 s. Two carriages at x =
 * -200 and 200 (y = 100) each hold a sandwich of bread, cutlet and top. A fly template is copied
 * into one fly per carriage, at (0, -300). Flies head for the cutlets; a press on a fly kills it
 * and another replaces it. Calling EjectGarnish drops the garnish onto the sandwich below, and
 * once the single requested sandwich is made the scene raises its finish event.
 */
using System.Linq;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using TorneVio;
using Xunit;

namespace Games.Tests.TorneVio
{
    [Collection("TorneVio")]
    public class CutletMachineTests
    {
        private readonly Arena _arena = new Arena("TorneVio.CutletMachineScene");
        private readonly VisualObject[] _carriages = new VisualObject[2];
        private readonly Dummy[] _cutlets = new Dummy[2];

        /// <summary>
        /// Two carriages with a sandwich each; flies are copies of the scene's fly and appear at
        /// (0, -300); one sandwich is asked for.
        /// </summary>
        public CutletMachineTests()
        {
            // The corner at (-640, -360); a fly that has gobbled a cutlet is moved under it.
            _arena.Add<Dummy>("DefaultLayer", "leftTopCorner", -640, -360);
            for (var i = 0; i < 2; i++)
            {
                // carriage0 at x = -200 and carriage1 at x = 200, both at y = 100.
                _carriages[i] = BehaviorsDataCreate("TorneVio.Carriage", "carriage" + i, i == 0 ? -200 : 200);
                var bread = _arena.Add<Dummy>("DefaultLayer\\carriage" + i, "breadComplex", 0, 0);
                _cutlets[i] = _arena.Add<Dummy>("DefaultLayer\\carriage" + i + "\\breadComplex", "cutlet", 0, -20, "cutlet");
                _arena.Add<Dummy>("DefaultLayer\\carriage" + i + "\\breadComplex", "top", 0, -40);
            }
            var fly = BehaviorsDataCreate("TorneVio.Fly", "fly", 0);
            fly.Width = fly.Height = 40;
            foreach (var animation in new[] { "flyGobble", "flyOut", "flyKilled" })
                fly.Components.Add(new SkeletonAnimation { Name = animation, Duration = 0.5f });
            // Each pair is split at '=' into an option path and the text value given to Arena.Set.
            // FlyMinX and FlyMaxX of 0 pin the spawn x to 0.
            foreach (var pair in new[] { "Carriage0=DefaultLayer\\carriage0", "Carriage1=DefaultLayer\\carriage1", "MaxFlyCount=2",
                "FlyMinX=0", "FlyMaxX=0", "FlyBaseY=-300", "OfferSkipDelay=1.5", "TomatoCheeseSandwiches=1",
                "CheeseCucumberSandwiches=0", "TomatoCheeseSauceSandwiches=0", "OnFinishScene=finish", "SetTime=time", "OfferSkipScene=skip" })
                _arena.Set(pair.Split('=')[0], pair.Split('=')[1]);
        }

        /// <summary>
        /// Creates an object from a behaviour key and adds it to DefaultLayer at (x, 100).
        /// </summary>
        private VisualObject BehaviorsDataCreate(string key, string name, float x)
        {
            var item = Moon.Framework.Objects.BehaviorsData.CreateBehavior(key);
            item.Name = name;
            item.PositionX = x;
            item.PositionY = 100;
            _arena.Scene.FindByPath("DefaultLayer").Childs.Add(item);
            return item;
        }

        private CutletMachineShared Options => (CutletMachineShared)_arena.Scene.BehaviorOptions;

        /// <summary>
        /// Each carriage's current fly is a child found by the name "fly".
        /// </summary>
        private VisualObject FlyOf(int carriage) => _carriages[carriage].FindObjectByName("fly");

        [Fact]
        public void FliesComeForTheCutletsGobbleThemAndDieWhenHit()
        {
            // After one frame the template is gone from DefaultLayer and carriage0's fly stands at
            // (0, -300); carriage1's fly appears one frame later.
            _arena.Frames(1);
            Assert.Null(_arena.Scene.FindByPath("DefaultLayer\\fly"));
            Assert.Equal(0, FlyOf(0).AbsolutePosition.X, 1);
            Assert.Equal(-300, FlyOf(0).AbsolutePosition.Y, 1);
            _arena.Frames(1);
            Assert.NotNull(FlyOf(1));

            // At frame 29 a press at the fly's position kills it. After 33 more frames it has been
            // removed and a different fly has taken its place.
            _arena.Frames(27);
            var swatted = FlyOf(0);
            var at = swatted.AbsolutePosition;
            _arena.Touch(Moon.Framework.Objects.MotionType.Pressed, at.X, at.Y);
            Assert.IsType<StateKilled>(((Fly)swatted.BehaviorInstance).State);
            _arena.Frames(33);
            Assert.Null(swatted.Parent);
            Assert.NotNull(FlyOf(0));
            Assert.NotSame(swatted, FlyOf(0));

            var gobbler = FlyOf(1);
            // 40 frames later the other fly has eaten cutlet 1. The cutlet is hidden, carriage1 is
            // damaged, one cutlet is counted lost, and the fly now hangs under the corner.
            _arena.Frames(40);
            var machine = _arena.Behavior<CutletMachineScene>();
            Assert.False(_cutlets[1].Visible);
            Assert.True(((Carriage)_carriages[1].BehaviorInstance).Damaged);
            Assert.Equal(1, machine.numberOfLostCutlets);
            Assert.True(_cutlets[0].Visible);
            Assert.Same(_arena.Scene.FindByPath("DefaultLayer\\leftTopCorner"), gobbler.Parent);

            // After 60 more frames the gobbler has been removed, with a scale of 2.
            _arena.Frames(60);
            Assert.Null(gobbler.Parent);
            Assert.Equal(2, gobbler.ScaleX);
        }

        [Fact]
        public void EjectGarnishDropsItOntoTheSandwichBelowAndTheLastSandwichFinishesTheScene()
        {
            // The garnish starts at (-200, -300), straight above carriage0.
            var garnish = _arena.Add<Dummy>("DefaultLayer", "garnish", -200, -300);
            _arena.Frames(1);
            _arena.Call("EjectGarnish", garnish);
            // Not finished after 10 frames; after 20 the garnish sits under carriage0's bread at
            // (-200, 100). The finish event has fired once, with no lost cutlets and a bonus of 5.
            _arena.Frames(10);
            Assert.Equal(0, Options.OnFinishScene.RiseCount);

            _arena.Frames(10);
            Assert.Same(_carriages[0].FindObjectByName("breadComplex"), garnish.Parent);
            Assert.Equal(-200, garnish.AbsolutePosition.X, 1);
            Assert.Equal(100, garnish.AbsolutePosition.Y, 1);
            Assert.Equal(1, Options.OnFinishScene.RiseCount);
            Assert.Equal(0, Options.OnFinishScene.LastParameters["lostCutlets"]);
            Assert.Equal(5, Options.OnFinishScene.LastParameters["bonus"]);
        }

        [Fact]
        public void FliesDoNothingOnceTheMachineHasFinished()
        {
            var garnish = _arena.Add<Dummy>("DefaultLayer", "garnish", -200, -300);
            _arena.Frames(1);
            _arena.Call("EjectGarnish", garnish);
            // 150 frames (2.5 s) after finishing, both cutlets are still there and none are
            // counted lost.
            _arena.Frames(150);
            Assert.Equal(1, Options.OnFinishScene.RiseCount);
            Assert.True(_cutlets[0].Visible && _cutlets[1].Visible);
            Assert.Equal(0, _arena.Behavior<CutletMachineScene>().numberOfLostCutlets);
        }

        [Fact]
        public void TheTimeIsToldEachSecondAndASkipIsOfferedAfterTheDelay()
        {
            // 61 frames pass 1 s, so the time 1 is told, but the 1.5 s skip delay has not run out.
            // By 121 frames the time has been told twice and the skip offered once.
            _arena.Frames(61);
            Assert.Equal(1, Options.SetTime.LastParameters["time"]);
            Assert.Equal(0, Options.OfferSkipScene.RiseCount);
            _arena.Frames(60);
            Assert.Equal(2, Options.SetTime.RiseCount);
            Assert.Equal(1, Options.OfferSkipScene.RiseCount);
        }
    }
}
