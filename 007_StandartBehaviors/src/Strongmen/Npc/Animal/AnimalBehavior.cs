/*
 * Load reads the animal's options from the animator's native data, creates the sound, keeps the X
 * scale, builds a dynamic circle body and starts the controller idle. Each UpdateFrame starts a
 * state timer and a sound timer when none is pending, then steps the controller. Each timer's
 * callback acts and clears its field, so the next frame starts a new timer of a new random length.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using System;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Behaviors.States;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Components.Animations;
    using Moon.Framework.Objects.Models.Scripting;

    /// <summary>
    /// An animal on a dynamic circle body that wanders: it stands idle, then runs the other way,
    /// each for a random 1.5 to 3 seconds, and plays its sound at random intervals, as the rat does.
    /// </summary>
    public class AnimalBehavior : PrefabBehavior<AnimalBehaviorSharedOptions>, ILoadBehavior, IUpdateFrameBehavior, IBehaviorAnimationContainer
    {
        private AnimalController _controller;
        private Timer _timer;
        private Timer _timerSound;
        /// <summary>
        /// Flipped before each run, so runs alternate: starting from 1, the first run goes -1 and
        /// the next goes 1.
        /// </summary>
        private float _dir = 1;

        public AnimalOptions AnimalOptions;

        public ISoundSource Sound;

        /// <summary>
        /// The object's X scale at load; the run state flips its sign.
        /// </summary>
        public float OriginScale;

        public void Load(LoadArgs e)
        {
            AnimalOptions = Options.InternalOptions.Animator?.NativeDataModel as AnimalOptions;
            if (AnimalOptions == null)
            {
                // Reached when the animator is unset or its native data is not AnimalOptions.
                throw new Exception("Animal options are inavaliable");
            }
            Sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);
            OriginScale = Sender.ScaleX;
            // The mask leaves out Player and Enemy, so the animal passes through them.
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
            if (_timer == null)
            {
                _timer = Timer.StartTimer(Sender.Scene, SwitchState, MathF.Random(1.5f, 3f));
            }

            if (_timerSound == null)
            {
                // The sound plays every 2 to 5 seconds, independently of the state switches.
                _timerSound = Timer.StartTimer(Sender.Scene, PlaySound, MathF.Random(2f, 5f));
            }

            _controller.Update();
        }

        private void SwitchState(object sender, EventArgs eventArgs)
        {
            if (_controller.CurrentState is AnimalStateIdle)
            {
                _dir = -_dir;
                // Direction is set on the state that SetState has just made current.
                _controller.SetState<AnimalStateRun>();
                ((AnimalStateRun)_controller.CurrentState).Direction = _dir;
            }
            else
            {
                _controller.SetState<AnimalStateIdle>();
            }
            _timer = null;
        }

        private void PlaySound(object sender, EventArgs eventArgs)
        {
            Sound?.Play();
            _timerSound = null;
        }

        public BasicAnimation FindAnimation(string name)
        {
            // Animator was non-null when Load succeeded, since Load throws otherwise.
            return Options.InternalOptions.Animator.FindComponent<BasicAnimation>(name);
        }
    }
}
