using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Xunit;

namespace Games.Tests.WorldOfQualevia
{
    /// <summary>
    /// The behaviours read the platform's touch screen and the engine's registry, so their tests
    /// run alone.
    /// </summary>
    [CollectionDefinition("WorldOfQualevia", DisableParallelization = true)]
    public class WorldOfQualeviaCollection
    {
    }

    /// <summary>
    /// A game scene with one layer and a touch screen, as the engine runs it, with 004 registered;
    /// objects are added by path and options written as the scene data would.
    /// </summary>
    public sealed class Board : IDisposable
    {
        private readonly TouchScreen _touchScreen = PlatformFacade.TouchScreen;

        public readonly DataPackage Package = new DataPackage { PlayMode = true };
        public readonly GameScene Scene = new GameScene { Name = "scene", Camera = new Camera() };
        public readonly ScriptFacade Scripts;

        public Board()
        {
            PlatformFacade.TouchScreen = new TouchScreen();
            new global::WorldOfQualevia.WorldOfQualeviaRegistrator().Register();
            Scene.Package = Package;
            Package.CurrentScene = Scene;
            Scene.Layers.Add(new Layer { Name = "layer" });
            Scene.Gui.Layers.Add(new Layer { Name = "gui" });
            Scripts = new ScriptFacade(Package);
        }

        /// <summary>
        /// The scene's own behaviour, created by its key.
        /// </summary>
        public T SceneBehavior<T>(string key)
        {
            Assert.True(BehaviorsData.CreateSceneBehavior(key, Scene));
            return (T)Scene.BehaviorInstance;
        }

        /// <summary>
        /// A new object of type T (or the sender of the behaviour registered as
        /// <paramref name="key"/>) under the object <paramref name="path"/> names.
        /// </summary>
        public T Add<T>(string path, float x = 0, float y = 0, float size = 0, string key = null, BasicScene scene = null) where T : VisualObject, new()
        {
            scene = scene ?? Scene;
            var slash = path.LastIndexOf('/');
            var item = key == null ? new T() : (T)BehaviorsData.CreateBehavior(key);
            item.Name = path.Substring(slash + 1);
            item.Transform.Position = new Vector(x, y);
            item.Width = item.Height = size;
            (slash < 0 ? scene.Layers[0] : scene.FindObjectByPath(path.Substring(0, slash))).Childs.Add(item);
            return item;
        }

        public static T Component<T>(VisualObject owner, string name) where T : BasicComponent, new()
        {
            var component = new T { Name = name };
            owner.Components.Add(component);
            return component;
        }

        public static void Set(object options, params string[] values)
        {
            foreach (var value in values)
            {
                var pair = value.Split('=', 2);
                BehaviorsData.SetOption(options, pair[0], pair[1]);
            }
        }

        public object Call(string function, params object[] args)
        {
            return Scripts.Call(function, args, out _);
        }

        /// <summary>
        /// A touch at the scene point (the camera is at the origin, in the middle of the window).
        /// </summary>
        public void Touch(MotionType type, float x, float y)
        {
            Scene.Motion(type, new Vector(x + 640, y + 360));
        }

        public void Frames(int count, float time = 0.02f)
        {
            for (var i = 0; i < count; i++)
                Scene.Update(time);
        }

        public void Dispose()
        {
            PlatformFacade.TouchScreen = _touchScreen;
        }
    }
}
