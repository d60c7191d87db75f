/*
 * Replays a recorded movement track for a runner NPC. Each frame it interpolates position and
 * velocity between time-stamped samples taken from a spline's metadata and moves the object there.
 * It then picks the run, fly-up or fly-down state from the height above the ground, found by a
 * downward ray cast. Playback speed is scaled by the player's distance, so the runner slows when
 * the player falls behind and speeds up when the player is close, and a countdown event is raised
 * while the player stays out of range. Progress along a separate polyline is published every
 * frame. Load must run before Update, because it builds the controller and fills the track.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.Helpers;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Physics.Portable;
using Moon.Framework.Objects.Models.Components.Animations;
using StandartBehaviors.Strongmen.Npc.Squirrel;
using Moon.PlatformSolutions;

namespace StandartBehaviors.Strongmen.Npc.Roma
{
    public class RomaBehavior : PrefabBehavior<RomaBehaviorSharedOptions>, IUpdateBehavior, ILoadBehavior, IBehaviorAnimationContainer, IShadowCaster
    {
        public RomaOptions RomaOptions;
        public RomaController Controller;
        public Vector[] Path;
        public bool IsOnPlatform = false;
        public Vector Position;
        public PlayerPositionData[] PositionData;
        public float Len;
        private float _time;
        /// <summary>
        /// Index of the sample at or before _time, kept between frames so the search resumes there
        /// instead of starting from zero.
        /// </summary>
        private int _lastIndex = 0;
        /// <summary>
        /// Multiplier on frame time, chosen each frame from the player's distance.
        /// </summary>
        private float _timeScale = 1;
        private EventDataEnemyChangePosition _changePosition = new EventDataEnemyChangePosition();

        /// <summary>
        /// Countdown in seconds that is reported by the timeout event; it is restored to full while
        /// the player is near.
        /// </summary>
        public float _timeout = 0;

        public bool IsOnGround = false;

        /// <summary>
        /// Last interpolated position after FixtureOffset is applied; it serves as the shadow
        /// caster position and as the point the player's distance is measured from.
        /// </summary>
        private Vector _position;

        private EventDataTimeout _timeoutData = new EventDataTimeout();

        /// <summary>
        /// Casts from 150 units above to 1000 units below the point against platforms and blocks
        /// and returns the height of the highest hit, or null on a miss. As a side effect it sets
        /// IsOnPlatform from that hit, and leaves it unchanged on a miss.
        /// </summary>
        public float? GetBottomCollisions(Vector position)
        {
            var collisions = new List<MoonCollision>();
            Sender.Scene.GetWorld().RayCast(position + Vector.AxisY*150f, position - Vector.AxisY*1000f,
                StandartHelper.CollisionCategory.Platform | StandartHelper.CollisionCategory.Block, collisions);
            // Descending by y, so the first entry is the highest surface, which may lie up to 150
            // units above the point.
            collisions.Sort((c1, c2) => (c1.Position.y > c2.Position.y) ? -1 : 1);
            if (collisions.Any())
            {
                var l = collisions.FirstOrDefault();
                IsOnPlatform = ((l.CollisionGroup & MoonCollisionGroup.Platform) != 0);
                return l.Position.y;
            }
            return null;
        }

        /// <summary>
        /// A miss becomes a very low height, so the caller's height difference is huge and the
        /// runner counts as airborne.
        /// </summary>
        public float GetBottomCollision(Vector position)
        {
            float? d = GetBottomCollisions(position);
            if (d.HasValue)
                return d.Value;
            return -10000000000;
        }

        public void Update(UpdateArgs e)
        {
            if (PositionData == null)
                return;
            // Finds the first sample later than _time and steps back one; if no sample is later,
            // li keeps the previous index.
            int li = _lastIndex;
            for (int i = _lastIndex; i < PositionData.Length; i++)
            {
                PlayerPositionData ppd = PositionData[i];
                if (_time < ppd.Time)
                {
                    li = i - 1; 
                    break;
                }
            }
            _lastIndex = li;

            float at = PositionData[li].Time;
            int i2 = li + 1;
            // Skips samples whose time equals li's within 0.0001, so bt - at is not zero; if such
            // duplicates run to the end, i2 stops on the last sample.
            while (MathF.Abs(PositionData[i2].Time - PositionData[li].Time) < 0.0001)
            {
                i2++;
                if (i2 >= PositionData.Length)
                {
                    i2--;
                    break;
                }
            }

            float bt = PositionData[i2].Time;

            // Example: at = 1.0, bt = 1.5 and _time = 1.2 give lerpK = 0.4, which blends both the
            // positions and the velocities.
            float lerpK = (_time - at)/(bt - at);
            Vector apos = PositionData[li].Position;
            Vector bpos = PositionData[i2].Position;
            Vector pos = Vector.Lerp(apos, bpos, lerpK);
            Vector aDir = PositionData[li].Velocity;
            Vector bDir = PositionData[i2].Velocity;
            Vector aResDir = Vector.Lerp(aDir, bDir, lerpK);


            // Lowers the recorded track by a fixed amount before any other use, including the ray
            // cast, the shadow and the player distance.
            pos.y -= Options.FixtureOffset;

            _position = pos;

            if (Path != null)
            {
                float len;
                // k2 is the fraction along Path and len is its length, so len * (1 - k2) is the
                // distance still to run; for example, len 2000 and k2 0.9 leave 200.
                float k2 = PolylineHelper.GetProjectionPercent(Path, pos, out len);
                _changePosition.PathPercent = k2;
                _changePosition.Position = pos;
                Scene.BehaviorEventsManager.RiseEvent(_changePosition);
                // Inside SlowDistance of the end of ProgressPath all three speed factors are forced
                // to the slow value for good.
                float distanceLeft = len * (1 - k2);
                if (Options.SlowDistance > 0.001f && distanceLeft <= Options.SlowDistance)
                    Options.InternalOptions.VelocityK = Options.InternalOptions.FastVelocityK = Options.InternalOptions.SlowVelocityK;
            }

            Sender.AbsolutePosition = pos;
            Sender.RiseTransformChanged();
            // _timeScale comes from the previous frame's distance to the player, so a pace change
            // shows up one frame late.
            _time += e.Time * _timeScale;

            float groundY = GetBottomCollision(pos);
            // More than 40 units over the ground counts as airborne; the interpolated vertical
            // velocity then chooses rising (y > 1) or falling.
            if (pos.y - groundY > 40)
            {
                IsOnGround = false;
                if (aResDir.y > 1)
                {
                    // The jump sound plays only on take-off from running, not on every airborne
                    // frame, because the state changes right after.
                    if (Controller.CurrentState is RomaStateRun)
                    {
                        Controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceJump);
                    }
                    Controller.SetState<RomaStateFlyUp>(0);
                }
                else
                    Controller.SetState<RomaStateFlyDown>(0);
            }
            else
            {
                IsOnGround = true;

                // Landing sound and particles fire only on the first grounded frame after flight,
                // using the platform sound when the ground hit was a platform.
                if (Controller.CurrentState is RomaStateFlyUp || Controller.CurrentState is RomaStateFlyDown)
                {
                    Controller.SoundController.PlaySound(IsOnPlatform ? Options.InternalOptions.SoundSourceLandingPlatform : Options.InternalOptions.SoundSourceLanding);
                    StartJumpParticles();
                }
                Controller.SetState<RomaStateRun>(0);
            }

            // When no player position arrives this frame, pace and countdown keep their previous
            // values.
            EventDataPlayerChangePosition epd = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);
            if (epd != null)
            {
                Vector pp = new Vector(epd.PlayerPositionX, epd.PlayerPositionY, epd.PlayerPositionZ);
                float d = (pp - _position).GetLengthXY();
                if (d > Options.InternalOptions.SlowDistance * 1.1)
                {
                   _timeScale = 0.0001f;
                }

                // Farther than SlowDistance gives the slow factor, between FastDistance and
                // SlowDistance gives the normal one, and nearer gives the fast one; for example,
                // SlowDistance 800, FastDistance 300 and d 500 select VelocityK.
                if (d > Options.InternalOptions.SlowDistance)
                {
                    _timeScale = Options.InternalOptions.SlowVelocityK;
                }
                else if (d > Options.InternalOptions.FastDistance)
                {
                    _timeScale = Options.InternalOptions.VelocityK;
                }
                else
                {
                    _timeScale = Options.InternalOptions.FastVelocityK;
                }

                // A refill event overwrites the countdown; it is only read on frames that carry a
                // player position.
                EventDataTimeoutRefill etrv = Scene.BehaviorEventsManager.ListenEvent<EventDataTimeoutRefill>(this);
                if (etrv != null)
                {
                    _timeout = etrv.Time;
                }

                // refresh timeout
                if (d > Options.InternalOptions.TimeoutDistance)
                {
                    // Reached only while the player is farther than TimeoutDistance: the countdown
                    // drops by frame time, and its value is raised every frame, reported as zero
                    // once it goes negative.
                    _timeout -= e.Time;
                    if (_timeout < 0f)
                    {
                        _timeoutData.TimeLeft = 0;
                    }
                    else
                    {
                        _timeoutData.TimeLeft = _timeout;
                    }
                    Scene.BehaviorEventsManager.RiseEvent(_timeoutData);
                }
                else
                {
                    // Back within range, the countdown returns to the full Timeout and no event is
                    // raised.
                    _timeout = Options.InternalOptions.Timeout;
                }
            }

            // Shadow and step particles run after this frame's position and ground flag are set,
            // so they use current values.
            RaycastHelper.UpdateShadow(this);
            
            UpdateSteps();
            Controller.Update();
        }

        /// <summary>
        /// Restarts the jump emitters when the dummy is assigned.
        /// </summary>
        public void StartJumpParticles()
        {
            Dummy fall = Options.InternalOptions.ParticlesSytemJump;
            if (fall != null)
            {
                fall.RestartChildsEmitters();
            }
        }

        /// <summary>
        /// Step emitters run while grounded and stop in the air; nothing happens if no dummy is
        /// set.
        /// </summary>
        public void UpdateSteps()
        {
            Dummy fall = Options.InternalOptions.ParticlesSytemSteps;
            if (fall != null)
            {
                if (IsOnGround)
                    fall.ExecuteChildsEmitters();
                else
                    fall.StopChildsEmitters();
            }
        }

        /// <summary>
        /// RomaOptions is read before the controller is created. PositionData comes from the Path
        /// spline's metadata and stays null if the metadata is not of that type, which makes Update
        /// return at once. Time and index are reset to the start of the track.
        /// </summary>
        public void Load (LoadArgs e)
        {
            RomaOptions = Options.InternalOptions.AnimationContainer.NativeDataModel as RomaOptions;
            Controller = new RomaController(this);
            ObjectsMetaDataPlayerPositionData r = Options.Path.MetaData as ObjectsMetaDataPlayerPositionData;
            if (r != null)
            {
                PositionData = r.Value;
            }

            Len = 0;
            _lastIndex = 0;
            _time = 0;
            if (Options.ProgressPath != null)
                Path = Options.ProgressPath.GetVertexes();
        }

        public BasicAnimation FindAnimation(string name)
        {
            return Options.InternalOptions.AnimationContainer.FindComponent<BasicAnimation>(name);
        }

        public MoonWorld PhisicalWorld
        {
            get { return Scene.GetWorld(); }
        }

        // IShadowCaster

        public Mesh2D ShadowMesh
        {
            get { return Options.InternalOptions.Shadow; }
        }

        public Vector CasterPosition
        {
            get { return _position; }
        }

        public float ShadowOffset
        {
            get { return Options.InternalOptions.ShadowOffset; }
        }

        /// <summary>
        /// Mirrored when the horizontal scale is negative.
        /// </summary>
        public bool ReverseDirection
        {
            get { return Sender.ScaleX < 0; }
        }

        /// <summary>
        /// Playback time on the track's clock; setting it moves the runner on the next Update,
        /// whose sample search resumes from _lastIndex.
        /// </summary>
        public float Time
        {
            get { return _time; }
            set { _time = value; }
        }

        public float ShadowSize
        {
            get { return Options.InternalOptions.ShadowSize; }
        }

        public float ShadowWeight
        {
            get { return Options.InternalOptions.ShadowWeight; }
        }

        /// <summary>
        /// A fixed 50, independent of the options.
        /// </summary>
        public float CenterOffset
        {
            get { return 50; }
        }
    }
}
