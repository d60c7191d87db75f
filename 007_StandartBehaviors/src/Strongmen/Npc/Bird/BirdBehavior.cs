/*
 * Drives a bird NPC. Load reads BirdOptions from the configured bird object's native data and
 * throws if they are absent. It then builds the sound source, the player sensor, the collider and
 * the state controller, picks a movement by trajectory, and starts in the eat state. Each frame a
 * random 1.5–3 s timer flips the eating direction. The controller updates, and the direction is
 * pushed into the current state. The first time the sensor fires, the bird switches to flying, and
 * the movement then runs.
 */
using System;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Npc.Bird
{
    public class BirdBehavior : PrefabBehavior<BirdBehaviorSharedOptions>, IUpdateFrameBehavior, ILoadBehavior, IBehaviorAnimationContainer
    {
        public BasicAnimation Run;
        public ISoundSource Sound;
        public bool HasFrontCollision;
        public bool HasBackCollision;
        private BirdController _controller;
        private VisualObject _birdObject;
        /// <summary>
        /// Sign of the direction while eating: 1 or -1. It starts from ReverseDirection and is
        /// negated each time the timer fires.
        /// </summary>
        private float _dir = 1f;
        private BirdMovement _movement;
        public BirdOptions BirdOptions;
        public Sensor PlayerSensor;
        public float LinearVelocityX;
        public float LinearVelocityY;
        /// <summary>
        /// Null means no direction flip is pending, so the next UpdateFrame schedules one.
        /// </summary>
        private Timer _timer;


        public void Load(LoadArgs e)
        {
            _birdObject = Options.InternalOptions.BirdObject;
            // The 'as' cast yields null when the native data is not BirdOptions, which leads to
            // the exception below.
            BirdOptions = _birdObject.NativeDataModel as BirdOptions;
            if (BirdOptions == null)
            {
                throw new Exception("Bird options are inavaliable");
            }
            Sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);
            PlayerSensor = Sender.AddCircleSensor("player_sensor", Vector.Empty, Options.InternalOptions.PlayerSensorRadius, ObjectCategory.Player, ObjectCategory.Obstacles);
            Sender.CreateCollider();
            _controller = new BirdController(this);
            if (Options.ReverseDirection)
            {
                _dir = -1f;
            }
            // Any unrecognised trajectory falls back to seagull movement, so _movement is never
            // null after Load.
            switch (Options.InternalOptions.Trajectory)
            {
                case Trajectory.Seagull:
                    _movement = new SeagullMovement();
                    break;
                case Trajectory.Bat:
                    _movement = new BatMovement();
                    break;
                default:
                    _movement = new SeagullMovement();
                    break;
            }
            // The movement needs these references before its first DoUpdate call in UpdateFrame.
            _movement.Behavior = this;
            _movement.Sender = Sender;
            _controller.SetState<BirdStateEat>(0f);
        }

        /// <summary>
        /// Timer callback. Clearing _timer lets the next UpdateFrame start a fresh random timer, so
        /// flips keep recurring.
        /// </summary>
        private void ChangeDirection(object sender, EventArgs eventArgs)
        {
            _dir = -_dir;
            _timer = null;
        }

        public void UpdateFrame()
        {
            if (_timer == null)
            {
                // For example, a random value of 2.2 flips _dir after 2.2 s, and a new interval is
                // drawn on the following frame.
                _timer = Timer.StartTimer(Sender.Scene, ChangeDirection, MathF.Random(1.5f, 3f));
            }
            _controller.Update();
            // States that do not implement IStateDirection become null here, and their direction
            // is left untouched.
            var state = _controller.CurrentState as IStateDirection;
            if (state is BirdStateEat)
            {
                state.Direction = _dir;
            }
            else if (state != null)
            {
                // Other direction-aware states ignore the wandering _dir and use the fixed
                // direction from ReverseDirection.
                state.Direction = Options.ReverseDirection ? -1f : 1f;
            }
            if (PlayerSensor.IsActive)
            {
                // Disabling the sensor stops it firing again, so the switch to flying happens only
                // once.
                PlayerSensor.Enabled = false;
                _controller.SetState<BirdStateFly>(0f);
            }
            _movement.DoUpdate();
        }

        public BasicAnimation FindAnimation(string name) => _birdObject.FindComponent<BasicAnimation>(name);
    }
}
