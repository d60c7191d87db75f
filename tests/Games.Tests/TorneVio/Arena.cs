using System.Threading;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Platform;
using TorneVio;
using Xunit;

namespace Games.Tests.TorneVio
{
    /// <summary>
    /// The scene behaviours reach engine-wide statics (the registry, native touches, services), so
    /// their tests run alone.
    /// </summary>
    [CollectionDefinition("TorneVio", DisableParallelization = true)]
    public class TorneVioCollection
    {
    }

    /// <summary>
    /// A game scene that the engine made for the 005 scene behaviour registered under a key (a
    /// plain one for an object's behaviour), with the scene data given to it, run frame by frame
    /// as the engine runs it.
    /// </summary>
    public class Arena
    {
        public readonly DataPackage Package = new DataPackage { PlayMode = true };
        public readonly GameScene Scene;
        public readonly ScriptFacade Scripts;

        public Arena(string key)
        {
            Services.Register(new MoonContext());
            new TorneVioRegistrator().Register();
            Scene = (GameScene)BehaviorsData.CreateSceneBehavior(key) ?? new GameScene { Layers = { new Layer { Name = "DefaultLayer" } } };
            Scene.Camera = new Camera();
            Scene.Package = Package;
            Package.CurrentScene = Scene;
            Scripts = new ScriptFacade(Package);
        }

        public T Behavior<T>()
        {
            return (T)Scene.BehaviorInstance;
        }

        /// <summary>
        /// An object under the object at <paramref name="parentPath"/>, with placeholder animations.
        /// </summary>
        public T Add<T>(string parentPath, string name, float x, float y, params string[] animations) where T : VisualObject, new()
        {
            var item = new T { Name = name, PositionX = x, PositionY = y };
            foreach (var animation in animations)
                item.Components.Add(new SkeletonAnimation { Name = animation, Duration = 0.5f });
            Scene.FindByPath(parentPath).Childs.Add(item);
            return item;
        }

        /// <summary>
        /// A value of the scene data for the behaviour's options.
        /// </summary>
        public void Set(string path, string value)
        {
            BehaviorsData.SetOption(Scene.BehaviorOptions, path, value, Scene.Layers[0]);
        }

        public object Call(string function, params object[] args)
        {
            object result = null;
            InLoop(() => result = Scripts.Call(function, args, out _));
            return result;
        }

        public void Frames(int count)
        {
            InLoop(() =>
            {
                for (var i = 0; i < count; i++)
                {
                    Scene.Update(1 / 60f);
                }
            });
        }

        /// <summary>
        /// Runs <paramref name="action"/> as the engine's loop does, with no synchronization context:
        /// what the behaviours await goes on inside the frame that completes it (the test runner's
        /// own context would post it to another thread).
        /// </summary>
        private static void InLoop(System.Action action)
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// A touch at the scene point (the camera at the origin, in the middle of the 1280 x 720
        /// window), to the GUI scene and then the scene.
        /// </summary>
        public void Touch(MotionType type, float x, float y)
        {
            InLoop(() =>
            {
                Scene.Gui.Motion(type, new Vector(x + 640, y + 360));
                Scene.Motion(type, new Vector(x + 640, y + 360));
            });
        }

        public void Click(float x, float y)
        {
            Touch(MotionType.Pressed, x, y);
            Touch(MotionType.Released, x, y);
            Touch(MotionType.Click, x, y);
        }
    }
}
