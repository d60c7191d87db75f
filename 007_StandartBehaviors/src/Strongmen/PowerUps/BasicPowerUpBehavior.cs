/*
 * Base behavior for a collectible power-up. On load it finds its named animations and creates a
 * sound source and a circular player sensor. Each frame it keeps the idle animation running until
 * the sensor turns active. It then disables the sensor for good and asks AllowPick. On a pick it
 * starts the activated animation, plays the sound and hands the object to an ObjectScreenMover,
 * which flies it toward a GUI position and calls MovedToGui when done. Subclasses change the
 * target, the flight preset, the pick rule and the load steps through the virtual members.
 */
using System.Linq;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Scripting;
using StandartBehaviors.Strongmen.Player;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class BasicPowerUpBehavior<TSharedOptions, TInternalOptions> : PrefabBehavior<TSharedOptions>, 
        ILoadBehavior, IUpdateFrameBehavior where TSharedOptions : BasicPowerUpSharedOptions<TInternalOptions> where TInternalOptions : BasicPowerUpInternalOptions, new()
    {
        #region private members

        /// <summary>
        /// Created in Load after OnLoad returns, so OnLoad overrides must not touch it; UpdateFrame
        /// and subclasses read IsActive and Enabled from it.
        /// </summary>
        protected Sensor Sensor;

        private BasicAnimation _animationIdle;
        private BasicAnimation _animationActivated;
        private BasicAnimation _animationDeactivated;

        private ISoundSource _sound;

        private VisualObject _animatedObject;

        #endregion

        #region public members

        /// <summary>
        /// One mover per power-up, reused by Picked; it registers itself with the scene only while
        /// flying.
        /// </summary>
        public ObjectScreenMover Mover = new ObjectScreenMover();

        public bool Enabled = true;

        #endregion
        #region public methods

        public void StopAnimation()
        {
            _animationIdle.Stop();
        }


        public void Load(LoadArgs e)
        {
            _animatedObject = Options.InternalOptions.AnimationsContatainerObject;
          
            // If the container's data model is not BasicPowerUpAnimationOptions, all three
            // animations stay null; most later uses check for null first.
            if (_animatedObject.NativeDataModel is BasicPowerUpAnimationOptions options)
            {
                _animationIdle = _animatedObject.Components.OfType<BasicAnimation>()
                  .FirstOrDefault(c => c.Name == options.AnimationNameIdle);

                _animationActivated = _animatedObject.Components.OfType<BasicAnimation>()
                  .FirstOrDefault(c => c.Name == options.AnimationNameActivated);

                _animationDeactivated = _animatedObject.Components.OfType<BasicAnimation>()
                  .FirstOrDefault(c => c.Name == options.AnimationNameDeactivated);
            }

            if(_animationIdle != null)
            {
                _animationIdle.Stop();
                // Idle is not set to loop; DoIdle restarts it each frame it is not executing, so
                // it still repeats while the sensor is enabled.
                _animationIdle.Circled = false;
            }

            _sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);


            // Subclass hook that runs before the sensor and collider exist.
            OnLoad();

            // Sensor is centred on the object (zero offset), with the radius from the internal
            // options.
            Sensor = Sender.AddCircleSensorPlayer("player_sensor", Vector.Empty, Options.InternalOptions.SensorRadius);


            Sender.CreateCollider();
            Sender.UserInteractions = false;


            // Runs last, after the collider is created and user interaction is turned off.
            AfterLoad();
        }

        protected virtual void OnLoad()
        {
        }

        protected virtual void AfterLoad()
        {
        }

        protected virtual Vector ScreenPosition
        {
            get
            {
                // Takes the power-up slot position from the events manager; with no such event the
                // target is Vector.Empty.
                var power = Scene.BehaviorEventsManager.ListenEvent<EventDataPowerUpSlotPosition>(this);

                if (power != null)
                    return power.Position;

                return Vector.Empty;
            }
        }

        protected virtual MoveToGuiConfiguration MoveToGuiConfiguration => MoveToGuiConfiguration.Default;

        public virtual void Picked()
        {
            // Flight time is the fixed 0.5 passed here, and MovedToGui is the mover's completion
            // callback.
            Mover.Init(Scene, Sender, MoveToGuiConfiguration, ScreenPosition, 0.5f, MovedToGui);


            // The mover stops this animation when the flight ends.
            Mover.MovedObjectAnimation = _animationIdle;
            Scene.AddUpdateObject(Mover);

            if (_animationIdle != null)
            {
                _animationIdle.Stop();
            }

            StartActivated();
        }

        public void StartActivated()
        {
            _animationActivated?.Start(0);
        }

        public async void StartDeactivated()
        {
            _animationDeactivated?.Start(0);
        }


        public virtual void MovedToGui()
        {
        }

        public virtual void OnUpdateFrame()
        {
        }

        public virtual bool AllowPick()
        {
            return true;
        }

        /// <summary>
        /// Does nothing when no idle animation was found.
        /// </summary>
        public void DoIdle()
        {
            if (_animationIdle != null && !_animationIdle.Executing)
            {
                _animationIdle.Start();
            }
        }

        public void UpdateFrame()
        {
            // Runs every frame before the sensor check, so subclass logic keeps running after a
            // pick.
            OnUpdateFrame();

            // Once the sensor is disabled, idle and pick handling stop for good.
            if (Sensor.Enabled == false)
                return;

            if (_animationIdle != null)
                _animationIdle.Circled = false;

            if (Sensor.Enabled)
            {
                DoIdle();
            }
            

            if (Sensor.IsActive)
            {
                // The sensor is disabled before AllowPick, so a refused pick is not tried again.
                Sensor.Enabled = false;


                if (AllowPick())
                {
                    Picked();

                    if (_sound != null)
                    {
                        _sound.Play(false);
                    }
                }
            }
        }

        #endregion

    }
}
