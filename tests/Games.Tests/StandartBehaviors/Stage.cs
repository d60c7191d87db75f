using System;
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Analytics;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    /// <summary>
    /// The behaviours reach engine-wide statics (the platform, analytics, shared game state), so
    /// their tests run alone.
    /// </summary>
    [CollectionDefinition("StandartBehaviors", DisableParallelization = true)]
    public class StandartBehaviorsCollection
    {
    }

    /// <summary>
    /// A scene with one layer, as the engine loads it, and the pieces the behaviours are put on.
    /// </summary>
    public class Stage
    {
        public readonly DataPackage Package = new DataPackage { PlayMode = true };
        public readonly GameScene Scene = new GameScene { Name = "level", Camera = new Camera() };
        public readonly Layer Layer = new Layer { Name = "main" };

        public Stage()
        {
            Scene.Package = Package;
            Package.CurrentScene = Scene;
            Scene.Layers.Add(Layer);
        }

        public T Add<T>(string name, Vector position) where T : VisualObject, new()
        {
            var item = new T { Name = name };
            Layer.AddObject(item);
            item.AbsolutePosition = position;
            return item;
        }

        /// <summary>
        /// The behaviour registered under <paramref name="key"/>, created by the engine on a new
        /// sender at <paramref name="position"/> in the layer.
        /// </summary>
        public VisualObject Create(string key, Vector position)
        {
            new global::StandartBehaviors.BehaviorsRegistrator().Register();
            var sender = BehaviorsData.CreateBehavior(key);
            Layer.AddObject(sender);
            sender.AbsolutePosition = position;
            return sender;
        }

        /// <summary>
        /// A touch at the scene point <paramref name="x"/>, <paramref name="y"/> (the camera is at
        /// the origin, in the middle of the 1280 x 720 window).
        /// </summary>
        public void Touch(MotionType type, float x, float y)
        {
            Scene.Motion(type, new Vector(x + 640, y + 360));
        }

        public static TOptions Options<TOptions>(VisualObject sender)
        {
            return (TOptions)sender.BehaviorOptions;
        }

        /// <summary>
        /// The player's body: a dynamic circle of the player's category, at rest.
        /// </summary>
        public Dummy Player(Vector position)
        {
            var player = Add<Dummy>("Hero", position);
            player.AddCircleFixture("playerFixture", Vector.Empty, 20, ObjectCategory.Player, ObjectCategory.Player | ObjectCategory.Enemy);
            player.DynamicBody = true;
            player.CreateCollider();
            return player;
        }

        public static SkeletonAnimation Animation(VisualObject owner, string name, float duration)
        {
            var animation = new SkeletonAnimation { Name = name, Duration = duration };
            owner.Components.Add(animation);
            return animation;
        }

        public void Frames(int count, float time = 0.02f)
        {
            for (var i = 0; i < count; i++)
                Scene.Update(time);
        }
    }

    /// <summary>
    /// What the host sets up before a game runs: the platform and an analytics service (here one
    /// that records event names); the previous ones come back on Dispose.
    /// </summary>
    public sealed class Host : IDisposable, IAnalytics
    {
        private readonly PlatformImplementation _platform = MoonContext.Platform;
        private readonly IAnalytics _analytics = PlatformFacade.Analytics;

        public readonly List<string> Events = new List<string>();

        public Host()
        {
            MoonContext.Platform = new PlatformImplementation();
            PlatformFacade.Analytics = this;
        }

        public void Event(string name, Dictionary<string, string> attributes = null, Dictionary<string, float> metrics = null)
        {
            Events.Add(name);
        }

        public void LoadScene(string name)
        {
        }

        public void Purchase(string currency, float price, string productId)
        {
        }

        public void Dispose()
        {
            MoonContext.Platform = _platform;
            PlatformFacade.Analytics = _analytics;
        }
    }
}
