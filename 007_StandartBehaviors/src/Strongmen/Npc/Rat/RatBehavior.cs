/*
 * Drives a rat NPC that runs back and forth. Load reads the rat sprite and its RatOptions, sets up
 * a looping run animation, a sound source and a dynamic circle collider, then enters the run
 * state. Physics callbacks keep Contacts current, and UpdateFrame combines them with two
 * self-renewing random timers to flip direction, play sounds and pass the direction to the run
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen.Npc.Rat
{
    public class RatBehavior : PrefabBehavior<RatBehaviorSharedOptions>, IUpdateFrameBehavior, ILoadBehavior,
        IBehaviorAnimationContainer
    {

        /// <summary>
        /// RatOptions must be in place before RatController is constructed, because its constructor
        /// reads AnimationRunName.
        /// </summary>
        public void Load(LoadArgs e)
        {
            _ratObject = Options.InternalOptions.RatObject;
            RatOptions = _ratObject.NativeDataModel as RatOptions;
            if (RatOptions == null)

            {
                throw  new Exception("Rat options are inavaliable");
            }
            Run = _ratObject.Components.OfType<BasicAnimation>().FirstOrDefault(a => a.Name == RatOptions.AnimationRunName);
            Sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);


            Run.Circled = true;

            // Category Enemy, colliding with every category except Player and Enemy.
            Sender.AddCircleFixture("fixture", Moon.Framework.Mathematics.Vector.Empty, Options.InternalOptions.FixtureRadius,
                ObjectCategory.Enemy, ~(ObjectCategory.Player | ObjectCategory.Enemy));
            Sender.DynamicBody = true;
            Sender.FixedRotation = true;
            Sender.CreateCollider();
            Sender.PhisicalBody.OnCollision = OnCollision;
            Sender.PhisicalBody.OnSeparation = OnSeparation;
            _controller = new RatController(this);
            // ReverseDirection only sets the starting direction; timers and collisions change it
            // later.
            if (Options.ReverseDirection)
            {
                _dir = -1;
            }
            _controller.SetState<RatStateRun>();
        }

        /// <summary>
        /// Clearing _timer makes the next UpdateFrame schedule a fresh random flip.
        /// </summary>
        private void ChangeDirection(object sender, EventArgs eventArgs)
        {
            _dir = -_dir;
            _timer = null;
        }

        private void OnSeparation(MoonFixture fixtureA, MoonFixture fixtureB)
        {
            // The key packs fixture A's id into the high 32 bits and adds B's, e.g. A=3, B=5 gives
            // 3·2^32+5; (A,B) and (B,A) give different keys.
            long id = ((long)fixtureA.Id << 32) + fixtureB.Id;
            if (Contacts.ContainsKey(id))
            {
                Contacts.Remove(id);
            }
        }


        private bool OnCollision(MoonFixture fixtureA, MoonFixture fixtureB, MoonContact contact)
        {
            // The world normal is computed here so UpdateFrame can read WorldNormal from the
            // stored contact.
            contact.CalcWorldNormal();
            long id = ((long)fixtureA.Id << 32) + fixtureB.Id;
            if (!Contacts.ContainsKey(id))
            {
                Contacts.Add(id, contact);
            }
            else
            {
                Contacts[id] = contact;
            }
            return true;
        }

        /// <summary>
        /// Each timer is recreated only after its callback has cleared it, so exactly one flip
        /// timer (1.5 to 3) and one sound timer (2 to 5) are pending at a time.
        /// </summary>
        public void UpdateFrame()
        {
            if (_timer == null)
            {
                _timer = Timer.StartTimer(Sender.Scene, ChangeDirection, MathF.Random(1.5f, 3f));
            }

            if (_timerSound == null)
            {
                _timerSound = Timer.StartTimer(Sender.Scene, PlaySound, MathF.Random(2f, 5f));
            }

            _controller.Update();
            HasFrontCollision = false;
            HasBackCollision = false;
            foreach (var contact in Contacts)
            {
                // A normal mostly along +X forces direction 1 and one mostly along -X forces -1;
                // only the first such contact counts because of the break.
                var dot = Vector.DotProduct(contact.Value.WorldNormal, Vector.AxisX);
                if (dot > 0.7f)
                {
                    HasFrontCollision = true;
                    _controller.SetState<RatStateRun>();
                    _dir = 1;
                    break;
                }
                if (dot < -0.7f)
                {
                    HasBackCollision = true;
                    _controller.SetState<RatStateRun>();
                    _dir = -1;
                    break;
                }
            }
            // The run state reads Direction when it sets velocity and facing, so the direction is
            // copied to it every frame.
            var state = _controller.CurrentState as RatStateRun;
            if (state != null)
            {
                state.Direction = _dir;
            }
        }

        /// <summary>
        /// Clearing _timerSound lets the next UpdateFrame schedule another sound.
        /// </summary>
        private void PlaySound(object sender, EventArgs eventArgs)
        {
            if (Sound != null)
            {
                Sound.Play();
            }
            _timerSound = null;
        }

        /// <summary>
        /// Finds an animation on the rat sprite by component name; frame animations also get
        /// HasOnePage called before being returned.
        /// </summary>
        public BasicAnimation FindAnimation(string name)
        {
            var animation = _ratObject.FindComponent<BasicAnimation>(name);
            var frameAnimation = animation as FrameAnimation;
            if (frameAnimation != null)
            {
                frameAnimation.HasOnePage();
            }
            return animation;
        }

        /// <summary>
        /// Latest contact per fixture pair, added or replaced on collision and removed on
        /// separation.
        /// </summary>
        public Dictionary<long, MoonContact> Contacts = new Dictionary<long, MoonContact>();

        public BasicAnimation Run;

        /// <summary>
        /// Either 1 or -1; the run state multiplies it into velocity and ScaleX.
        /// </summary>
        private float _dir = 1;
        private RatController _controller;
        public ISoundSource Sound;

        private SpriteItem _ratObject;

        public RatOptions RatOptions;

        public bool HasFrontCollision;
        public bool HasBackCollision;

        private Timer _timer;

        private Timer _timerSound;
    }
}
