using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace Games.Tests.StandartBehaviors
{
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
        /// Puts <paramref name="behavior"/> with <paramref name="options"/> on <paramref name="sender"/>.
        /// </summary>
        public T Attach<T>(VisualObject sender, T behavior, object options) where T : BasicBehavior
        {
            sender.BehaviorOptions = options;
            sender.BehaviorInstance = behavior;
            return behavior;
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
}
