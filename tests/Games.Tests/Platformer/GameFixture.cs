/*
 * Starts one PlatformerGame on a dedicated worker thread and sends every piece of test code
 * through Run. Run queues the action on that thread, blocks until it finishes and rethrows its
 * exception on the caller. xUnit builds one fixture for the Platformer collection, so those tests
 * share the game, its screen manager and a content manager, and Reset puts the static game state
 * back before each test. Dispose disposes the game on its own thread, ends the queue and deletes
 * the temporary save folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Platformer;
using Xunit;

namespace Games.Tests.Platformer
{
    /// <summary>
    /// One started PlatformerGame (it needs a display: run under xvfb-run, with ALSOFT_DRIVERS=null),
    /// owned by one thread that runs every test body, as MonoGame wants.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        readonly Thread _thread;

        internal PlatformerGame Game;
        internal ScreenManager Screens;
        internal ContentManager Content;
        /// <summary>
        /// A new folder per fixture, so saves from different fixtures do not share files; Dispose
        /// removes it.
        /// </summary>
        internal string SaveRoot = Path.Combine(Path.GetTempPath(), "platformer-tests-" + Guid.NewGuid().ToString("N"));

        public GameFixture()
        {
            _thread = new Thread(() =>
            {
                foreach (Action action in _work.GetConsumingEnumerable())
                    action();
            });
            _thread.Start();

            Run(() =>
            {
                Game = new PlatformerGame();
                // Runs a single frame before looking up the ScreenManager; Single throws unless
                // exactly one such component is registered.
                Game.RunOneFrame();
                Screens = Game.Components.OfType<ScreenManager>().Single();
                Content = new ContentManager(Game.Services, "Content");
            });
        }

        /// <summary>
        /// Fresh stats saved into this fixture's own folder, and a level loaded as START! does.
        /// </summary>
        internal void Reset(LevelTypes levelType)
        {
            PublicStats.InitStats();
            Global.SaveDevice = new FolderSaveDevice(SaveRoot);
            PreLoadConfirm.hasSaveDevice = true;
            PreloadLevel.ResetLevelVariables();
            PreloadLevel.LoadTiles(Content, levelType);
            PreloadLevel.LoadLevel(Game.Services, levelType);
            foreach (GameScreen screen in Screens.GetScreens())
                Screens.RemoveScreen(screen);
        }

        internal static GameTime Frame(int i)
        {
            // Total time is i/60 s with a 1/60 s step, so Frame(60) is one second in and each
            // frame is one step after the last.
            return new GameTime(TimeSpan.FromSeconds(i / 60.0), TimeSpan.FromSeconds(1 / 60.0));
        }

        public void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // Calling Run from inside an action would wait forever, since the one worker
                // thread is the one busy running that action.
                _work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            // ExceptionDispatchInfo rethrows with the failure's original stack trace, so a failed
            // assert points into the test body rather than here.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            // CompleteAdding ends the worker's consuming loop so Join can return.
            _work.CompleteAdding();
            _thread.Join();
            if (Directory.Exists(SaveRoot))
                Directory.Delete(SaveRoot, true);
        }
    }

    [CollectionDefinition("Platformer")]
    public class PlatformerCollection : ICollectionFixture<GameFixture>
    {
    }
}
