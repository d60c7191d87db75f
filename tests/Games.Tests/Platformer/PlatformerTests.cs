/*
 * Drives the Platformer game through menus, the save device, award titles, level loading and level
 * play. Every test that touches the game is wrapped in _game.Run so it executes on the fixture's
 * game thread. Each of those tests calls _game.Reset first, which reloads stats and the chosen
 * level, so tests don't depend on each other's play. Menu entries are read and selected through
 * reflection on MenuScreen's non-public MenuEntries, and RunLevel steps the loaded level frame by
 * frame with a fixed keyboard state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Platformer;
using Xunit;

namespace Games.Tests.Platformer
{
    [Collection("Platformer")]
    public class PlatformerTests
    {
        readonly GameFixture _game;

        public PlatformerTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// Reads the non-public MenuEntries list by reflection and returns the label of each entry
        /// in order.
        /// </summary>
        static List<string> Entries(MenuScreen menu)
        {
            var entries = (IList<MenuEntry>)typeof(MenuScreen)
                .GetProperty("MenuEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
            return entries.Select(e => e.Text).ToList();
        }

        static void Select(MenuScreen menu, int index)
        {
            var entries = (IList<MenuEntry>)typeof(MenuScreen)
                .GetProperty("MenuEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
            // Fires the entry's selection as player one, the same path a menu press takes.
            entries[index].OnSelectEntry(PlayerIndex.One);
        }

        /// <summary>
        /// Runs the level as the gameplay screen does: update, then input, for some frames or
        /// until stop holds.
        /// </summary>
        static int RunLevel(int frames, KeyboardState keys, System.Func<bool> stop)
        {
            // Frames start at 1 so the first GameTime is one step in; the result is the frame on
            // which stop first held, or frames if it never did.
            for (int i = 1; i <= frames; i++)
            {
                PreloadLevel.Level.Update(GameFixture.Frame(i), DisplayOrientation.Default, 0, false);
                PreloadLevel.Level.HandleInput(keys, new GamePadState());
                if (stop())
                    return i;
            }
            return frames;
        }

        [Fact]
        public void MainMenuListsItsEntriesAndPurchaseInTrialMode()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Main);

                // With false passed to the constructor, the list ends with the purchase entry.
                Assert.Equal(new[] { "START!", "TRAINING", "PROGRESSION", "OPTIONS", "INSTRUCTIONS", "PURCHASE FULL VERSION" },
                             Entries(new MainMenuScreen(false)));
            });
        }

        [Fact]
        public void OptionsSoundEntryTogglesTheSetting()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Main);
                var options = new OptionsMenuScreen();

                // After Reset, sound starts on, so the first select turns it off and the label
                // follows the setting.
                Select(options, 0);
                Assert.False(PublicStats.gameStats.Sound);
                Assert.Equal("SOUND: OFF", Entries(options)[0]);

                Select(options, 0);
                Assert.True(PublicStats.gameStats.Sound);
                Assert.Equal("SOUND: ON", Entries(options)[0]);
            });
        }

        [Fact]
        public void StatsFileIsWrittenAndReadBackThroughTheSaveDevice()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Main);
                Stats stats = PublicStats.gameStats;
                stats.Jumps = 12;
                stats.Distance = 3456;
                stats.Deaths = 7;
                stats.Stars = 5;
                // Furthest is set through updateFurthest; the round trip goes through the
                // FolderSaveDevice that Reset installed.
                stats.updateFurthest(42);
                stats.HasCompletedSwitching = true;

                stats.SaveStats();
                var loaded = new Stats();
                loaded.LoadStats();

                // The stats file lands under SaveRoot, inside the container folder, under
                // Global.fileName_options.
                Assert.True(File.Exists(Path.Combine(_game.SaveRoot, Global.containerName, Global.fileName_options)));
                Assert.Equal((12, 3456, 7, 5, 42, true), (loaded.Jumps, loaded.Distance, loaded.Deaths, loaded.Stars, loaded.Furthest, loaded.HasCompletedSwitching));
            });
        }

        [Fact]
        public void AwardTitleClimbsWithTheStatsAndNeverDrops()
        {
            // Runs on the test thread, not through _game.Run; it only uses Stats and AwardTitle
            // objects.
            var stats = new Stats();
            var titles = new AwardTitle().dictionary;

            stats.decideAwardTitle();
            // AwardTitle holds a key, which is looked up in AwardTitle's dictionary to get the
            // title text.
            Assert.Equal("THE NEWB", titles[stats.AwardTitle]);

            stats.updateFurthest(70);
            stats.decideAwardTitle();
            Assert.Equal("THE DETERMINED", titles[stats.AwardTitle]);

            // A better title needs a rule above the current one; deaths rank below, so they don't lower it.
            stats.Deaths = 1000;
            stats.decideAwardTitle();
            Assert.Equal("THE DETERMINED", titles[stats.AwardTitle]);

            stats.updateFurthest(100);
            stats.AllStarsCollected = true;
            stats.decideAwardTitle();
            // Furthest 100 together with all stars collected lifts the title past THE DETERMINED.
            Assert.Equal("THE RUNNER", titles[stats.AwardTitle]);
        }

        [Fact]
        public void LevelFileIsParsedIntoTilesRunnersGemsAndExit()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Basics);

                Assert.Equal((80, 9), (PreloadLevel.Tiles.GetLength(0), PreloadLevel.Tiles.GetLength(1)));
                Assert.Equal((new Vector2(2, 3), new Vector2(2, 7)), (PreloadLevel.Player1Pos, PreloadLevel.Player2Pos));
                Assert.Equal(4, PreloadLevel.TotalStars);
                Assert.Single(PreloadLevel.Enemies);
                // Tile (6,8) is a speeder on the bottom row, which the gravity test below relies
                // on.
                Assert.Equal(TileCollision.Speeder, PreloadLevel.Tiles[6, 8].Collision);
                Assert.Equal(TileCollision.Finish, PreloadLevel.Tiles[55, 8].Collision);
                // With 80 as the tile size used here, the exit is the centre of tile (65,3):
                // 65*80+40 = 5240 and 3*80+40 = 280. The level's Distance is that X.
                Assert.Equal(new Point(65 * 80 + 40, 3 * 80 + 40), PreloadLevel.Exit);
                Assert.Equal(PreloadLevel.Exit.X, PreloadLevel.Level.Distance);
                // The level turned every bolt into a gem; none is waiting to be put back.
                Assert.Empty(PreloadLevel.Stars);
            });
        }

        [Fact]
        public void RunnerCollectsAGemThatComesBackOnReload()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Basics);

                // With no keys held, the runner collects a gem within 120 frames, and the loop
                // stops on the first one.
                RunLevel(120, new KeyboardState(), () => PublicStats.gameStats.Stars == 1);

                Assert.Equal(1, PublicStats.gameStats.Stars);
                // The collected gem is recorded by its tile position so that a reload can put it
                // back; ReloadTiles does so and empties the list.
                Assert.Equal(new Vector2(5, 3), Assert.Single(PreloadLevel.Stars));

                PreloadLevel.Level.ReloadTiles();
                Assert.Empty(PreloadLevel.Stars);
            });
        }

        [Fact]
        public void RunnerFlipsGravityOnlyOnceASpeederMadeItFast()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Basics);
                Level level = PreloadLevel.Level;

                // Purple holds C from the start; the speeder is tile 6 of its floor.
                RunLevel(120, new KeyboardState(Keys.C), () => !level.Player2.Bottom);

                // The loop stops on the first frame Player2 leaves the floor. By then it has
                // passed the speeder at tile 6, the other runner is still on the floor, and the
                // flip counted as one jump.
                Assert.False(level.Player2.Bottom);
                Assert.True(level.Player2.Position.X > 6 * Tile.Width);
                Assert.True(level.Player.Bottom);
                Assert.Equal(1, PublicStats.gameStats.Jumps);
            });
        }

        [Fact]
        public void ARunnerKilledUpsideDownComesBackRunningOnTheFloor()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Basics);
                Level level = PreloadLevel.Level;
                RunLevel(120, new KeyboardState(Keys.C), () => !level.Player2.Bottom);

                // OnPlayerKilled takes null here; StartNewLife then brings the runners back while
                // Player2 was upside down.
                level.OnPlayerKilled(null);
                level.StartNewLife();
                // Y is taken right after the new life starts; 30 idle frames must leave it equal
                // to one decimal place, so the runner neither falls nor rises.
                float y = level.Player2.Position.Y;
                RunLevel(30, new KeyboardState(), () => false);

                Assert.True(level.Player2.Bottom);
                Assert.True(level.Player2.IsOnGround);
                Assert.Equal(y, level.Player2.Position.Y, 1);
            });
        }

        [Fact]
        public void EnemyKillsAndTheGameplayScreenRespawnsTheRunners()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Basics);
                // The window has the focus, as when a player plays.
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_game.Game);
                // Platform is a non-public field of MonoGame's Game, and its IsActive is set
                // through reflection.
                platform.GetType().GetProperty("IsActive").SetValue(platform, true);
                var gameplay = new GameplayScreen(false, LevelTypes.Basics, PlayerIndex.One);
                _game.Screens.AddScreen(gameplay, PlayerIndex.One);
                var input = new InputState();

                int i = 0;
                // Each frame runs update, input and draw on the gameplay screen. The loop gives up
                // at frame 299, so a runner that never dies fails the assert instead of hanging
                // the test.
                while (PreloadLevel.Level.Player.IsAlive && ++i < 300)
                {
                    gameplay.Update(GameFixture.Frame(i), false, false);
                    gameplay.HandleInput(input);
                    gameplay.Draw(GameFixture.Frame(i));
                }
                // One death is counted both in the saved stats and as a consecutive death of the
                // level.
                Assert.Equal((1, 1), (PublicStats.gameStats.Deaths, PreloadLevel.Level.ConsDeaths));

                // i keeps counting from the first loop, so GameTime keeps moving forward.
                while (!PreloadLevel.Level.Player.IsAlive && ++i < 600)
                {
                    gameplay.Update(GameFixture.Frame(i), false, false);
                    gameplay.HandleInput(input);
                    gameplay.Draw(GameFixture.Frame(i));
                }
                Assert.True(PreloadLevel.Level.Player.IsAlive);
                // The runner comes back at the centre of tile column 2, the column it started in.
                Assert.Equal(2 * Tile.Width + Tile.Width / 2, PreloadLevel.Level.Player.Position.X);
                Assert.Equal(1, PreloadLevel.Level.ConsDeaths);
                // The death was saved.
                Assert.Equal("1", File.ReadAllLines(Path.Combine(_game.SaveRoot, Global.containerName, Global.fileName_options))[3]);
            });
        }

        [Fact]
        public void TrialGateSendsAPlayerWhoCannotSignInBackToTheMenu()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Main);
                var gameplay = new GameplayScreen(false, LevelTypes.Main, PlayerIndex.One);
                _game.Screens.AddScreen(gameplay, PlayerIndex.One);
                Player player = PreloadLevel.Level.Player;
                // Moving the runner to X 25000 is what makes the gameplay screen ask for a sign-in
                // on the next update.
                player.Position = new Vector2(25000, player.Position.Y);

                // The first frame asks for a sign-in; nobody signs in, so the next goes back.
                gameplay.Update(GameFixture.Frame(1), false, false);
                Assert.False(gameplay.IsExiting);
                gameplay.Update(GameFixture.Frame(2), false, false);
                Assert.True(gameplay.IsExiting);

                // Leaving takes several frames, so up to 90 full game frames run until a main menu
                // screen shows up.
                for (int i = 0; i < 90 && !_game.Screens.GetScreens().OfType<MainMenuScreen>().Any(); i++)
                    _game.Game.RunOneFrame();
                Assert.Contains(_game.Screens.GetScreens(), s => s is MainMenuScreen);
            });
        }

        [Fact]
        public void PauseMenuQuitAndSaveRecordsTheRunAndGoesToTheMenu()
        {
            _game.Run(() =>
            {
                _game.Reset(LevelTypes.Main);
                var pause = new PauseMenuScreen(40, LevelTypes.Main);
                _game.Screens.AddScreen(pause, PlayerIndex.One);

                // Entry 1 of the pause menu opens a confirmation box, and Enter on player one's
                // keyboard state confirms it.
                Select(pause, 1);
                MessageBoxScreen box = _game.Screens.GetScreens().OfType<MessageBoxScreen>().Single();
                var input = new InputState();
                input.CurrentKeyboardStates[0] = new KeyboardState(Keys.Enter);
                box.HandleInput(input);

                Assert.Equal(40, PublicStats.gameStats.Furthest);
                Assert.Equal("40", File.ReadAllLines(Path.Combine(_game.SaveRoot, Global.containerName, Global.fileName_options))[5]);
                Assert.Contains(_game.Screens.GetScreens(), s => s is LoadingScreen);
            });
        }
    }
}
