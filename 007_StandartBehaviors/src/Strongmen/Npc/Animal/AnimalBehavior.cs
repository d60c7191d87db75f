namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using System;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Models.Components.Animations;
    using Moon.Framework.Objects.Models.Scripting;
    using Moon.Framework.Physics.Portable;

    /// <summary>
    /// An animal on a dynamic circle body that stands idle or runs, as its controller's states say.
    /// </summary>
    public class AnimalBehavior : PrefabBehavior<AnimalBehaviorSharedOptions>, ILoadBehavior, IUpdateFrameBehavior, IBehaviorAnimationContainer
    {
        private AnimalController _controller;

        public AnimalOptions AnimalOptions;

        /// <summary>
        /// The animator's X scale at load; the run state flips its sign.
        /// </summary>
        public float OriginScale;

        public void Load(LoadArgs e)
        {
            var animator = Options.InternalOptions.Animator;
            AnimalOptions = animator?.NativeDataModel as AnimalOptions;
            if (AnimalOptions == null)
                throw new Exception("Animal options are inavaliable");
            OriginScale = Sender.ScaleX;
            Sender.AddCircleFixture("fixture", Vector.Empty, Options.InternalOptions.FixtureRadius,
                ObjectCategory.Enemy, ~(ObjectCategory.Player | ObjectCategory.Enemy));
            Sender.DynamicBody = true;
            Sender.FixedRotation = true;
            Sender.CreateCollider();
            _controller = new AnimalController(this);
            _controller.SetState<AnimalStateIdle>();
        }

        public void UpdateFrame()
        {
            _controller.Update();
        }

        public BasicAnimation FindAnimation(string name)
        {
            return Options.InternalOptions.Animator.FindComponent<BasicAnimation>(name);
        }
    }
}
