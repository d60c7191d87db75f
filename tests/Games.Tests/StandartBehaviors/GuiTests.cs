/*
 * Drives three GUI behaviours: health events step the lives sprites down, a score displayer is
 * started at its limit, and the level results screen runs. Each test wires child items into the
 * behaviour's options by hand, runs frames of 0.02 s, then reads sprite names, text and
 * visibility. The results test also sets the shared level counters and a saved star variable. It
 * uses Host so that achievements and analytics event names can be checked. The collection runs
 * these tests without parallelization because they touch those statics.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Platform;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Gui;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class GuiTests
    {
        [Fact]
        public void LivesShowOneSpriteLessForEachHit()
        {
            var stage = new Stage();
            var gui = stage.Create("StandartBehaviors.Strongmen.Gui.GuiLivesBehavior", Vector.Empty);
            // Each life gets two sprite images, empty and full, and the assertions read which one
            // each life's SpriteImage shows.
            var lives = new SpriteItem[3];
            for (var i = 0; i < 3; i++)
            {
                lives[i] = new SpriteItem { Name = "live" + i };
                lives[i].Components.Add(new SpriteImage { Name = "empty" });
                lives[i].Components.Add(new SpriteImage { Name = "full" });
                gui.Childs.Add(lives[i]);
            }
            // The options are cast from the sender's BehaviorOptions, and the three life slots
            // must point at the items created above.
            var options = Stage.Options<GuiLivesBehaviorSharedOptions>(gui).InternalOptions;
            options.Live0 = lives[0];
            options.Live1 = lives[1];
            options.Live2 = lives[2];

            // Starting from StartHealth, each round lowers health by one HealthIncrement, so each
            // expected string has one more empty life from the right, ending with all three empty
            // after three hits.
            var health = Constants.StartHealth;
            foreach (var expected in new[] { "full full full", "full full empty", "full empty empty", "empty empty empty" })
            {
                stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerHealth { Health = health });
                // One frame lets the behaviour act on the raised event before the sprites are
                // read.
                stage.Frames(1);
                Assert.Equal(expected, string.Join(" ", lives[0].SpriteImage, lives[1].SpriteImage, lives[2].SpriteImage));
                health -= Constants.HealthIncrement;
            }
        }

        [Fact]
        public void ACountUpToNoMoreThanItsStartEndsOnItsFirstFrame()
        {
            var stage = new Stage();
            var coins = new TextItem();
            // Started with 0 and 100, the count is expected to finish on the first frame with 0
            // shown rather than run on.
            var state = new ScoreDisplayerInt(coins, "").Start(stage.Scene, 0, 100);
            stage.Frames(1);

            Assert.False(state.IsExecuting);
            Assert.Equal("0", coins.Text);
        }

        [Fact]
        public void ResultsCountTheCoinsUpShowTheStarsAndKeepTheBestScore()
        {
            using var host = new Host();
            var stage = new Stage();
            stage.Scene.Name = "pir5";
            // A best of 3 stars is already saved for this scene name, so the later check that the
            // variable is still 3 shows that a lower result does not overwrite it.
            stage.Package.SetVariable("score_stars_pir5", 3);
            // 70 coins and two of two pirates killed; the test expects the count to end at 70 and
            // the pirates and cleaner achievements to be granted.
            SharedData.LevelCoinsCount = 70;
            SharedData.LevelPiratesCount = 2;
            SharedData.LevelPiratesKilled = 2;
            var results = stage.Create("StandartBehaviors.Strongmen.Gui.GuiScoreBehavior", Vector.Empty);
            var coins = new TextItem { Name = "coins" };
            var next = new Dummy { Name = "next" };
            var stars = new[] { new SpriteItem(), new SpriteItem(), new SpriteItem() };
            foreach (var star in stars)
                results.Childs.Add(star);
            results.Childs.Add(coins);
            results.Childs.Add(next);
            var options = Stage.Options<GuiScoreBehaviorSharedOptios>(results).InternalOptions;
            options.Star0 = stars[0];
            options.Star1 = stars[1];
            options.Star2 = stars[2];
            options.CoinText = coins;
            options.Button1 = next;
            options.CoinsAnimationVelocity = 100;
            options.StarsAnimationTime = 0.3f;

            // 20 frames are 0.4 s, and the next button must still be hidden then; after 100 more
            // frames, 2.4 s in all, everything is expected to have finished.
            stage.Frames(20);
            Assert.False(next.Visible);
            stage.Frames(100);

            Assert.Equal("70", coins.Text);
            Assert.Equal("on on off", string.Join(" ", stars.Select(s => s.Visible ? "on" : "off")));
            Assert.True(next.Visible);
            Assert.Equal(70, stage.Package.SavedVariables["score_coins_pir5"]);
            Assert.Equal(3, stage.Package.GetVariable("score_stars_pir5"));
            Assert.Contains("pirates", PlatformFacade.GameService.Achievements);
            Assert.Contains("cleaner", PlatformFacade.GameService.Achievements);
            // Host records analytics event names, so this checks that exactly one event was sent.
            Assert.Equal(new[] { "LevelCompleate" }, host.Events);
        }
    }
}
