/*
 * Runs a side-scrolling player character frame by frame. Touch, gamepad, mouse and keyboard input
 * is merged into LeftTap/RightTap flags and, in Motile mode, into run speeds and facing. DoUpdate
 * then moves a computed Position along X, integrates vertical speed against raycast ground and
 * ceiling levels, and pushes the result into a fixed physics joint, the visual object and a
 * smoothed camera. Load has to run first, because it builds the PlayerController, detaches the
 * shadow and punch meshes, creates the fixture, joint and camera controller, and subscribes to
 * physics, animation and behavior events. The listener overloads change health, flags and
 * velocities, and the next DoUpdate reads them. Each frame ends by raising the position and health
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Engine.Serialization.Attributes;
using Moon.Framework.GameServices;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.Helpers;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Platform.Rendering;
using Moon.Framework.Physics.Portable;
using Moon.Framework.Utilities;

namespace StandartBehaviors.Strongmen.Player
{
    /// <summary>
    /// Implements IPlayerStarter so other code can read its position, transform and bone positions.
    /// It has one IBehaviorEventListener per event type, and each of these is a separate EventRised
    /// overload further down.
    /// </summary>
    public class PlayerArcadeBehavior : PrefabBehavior<PlayerArcadeBehaviorSharedOptions>, IMotionBehavior, 
        ILoadBehavior, IUpdateBehavior, IBehaviorDebugRender, IBehaviorEventListener<EventDataHealthPicked>, IBehaviorEventListener<EventDataEnemyAttack>,
        IBehaviorEventListener<EventDataPlayerDamageContact>, IBehaviorEventListener<EventDataEnemyCirlceAttack>,
        IBehaviorEventListener<EventDataSuperpowerActivated>, IBehaviorEventListener<EventDataSuperpowerDeactivated>,
        IBehaviorEventListener<EventDataScriptMessage>, IBehaviorEventListener<EventDataPlayerTramploline>,
        IBehaviorAnimationContainer, IPlayerStarter
    {
        #region Fields

        /// <summary>
        /// Taken from InternalOptions.AnimationsContatainerObject in Load. It supplies the talk
        /// animation, the step animation events, bone positions and named animations.
        /// </summary>
        public Moon.Framework.Objects.Models.Entities.Skeleton PlayerSkeleton;

        /// <summary>
        /// Looping talk animation and its own state. Both are created in Load only when the
        /// skeleton data contains an animation named SkeletonOptions.AnimationNameTalk; UpdateTalk
        /// layers it onto the skeleton while a voice sound plays.
        /// </summary>
        Moon.Framework.Platform.Spine.ISpineAnimation _talkAnimation;
        Moon.Framework.Platform.Spine.ISpineAnimationState _talkState;

        /// <summary>
        /// Vertices of Options.ProgressPath. DoUpdate projects the player onto this polyline and
        /// reports the result as PathPercent, which stays 0.15 when there is no path.
        /// </summary>
        public Vector[] Path;

        public int AttackIndex;

        /// <summary>
        /// The skeleton's NativeDataModel cast to PlayerArcadeBehaviorOptions. When it is null,
        /// Load creates no player fixture and UpdatePlayerPath records nothing.
        /// </summary>
        public PlayerArcadeBehaviorOptions SkeletonOptions;
        /// <summary>
        /// Camera depth captured in Load, so a respawn can put the camera back at its original Z.
        /// </summary>
        private float _cameraZ;

        /// <summary>
        /// Current horizontal speed. DoUpdate raises it by RunAcceleration while on ground, clamps
        /// it to MaxLinearVelocityX and then to at least RunMinVelocity, and drops it to
        /// RunMinVelocity on a front collision.
        /// </summary>
        public float ActualLinearVelocityX;
        /// <summary>
        /// Upper bound for ActualLinearVelocityX. The write-only LinearVelocityX property below
        /// also sets it.
        /// </summary>
        public float MaxLinearVelocityX;
        /// <summary>
        /// Recomputed in each DoUpdate. ProcessInput runs before that recomputation, so its jump
        /// guard sees the value from the previous frame.
        /// </summary>
        public bool IsOnGround;
        /// <summary>
        /// Updated by GetBottomCollisions when testPlatform is true. It selects the platform
        /// variants of the step and landing sounds.
        /// </summary>
        public bool IsOnPlatform;
        private PlayerController _controller;
        /// <summary>
        /// Set by the trampoline event. The next DoUpdate plays the jump sound, applies
        /// ForceJumpVelocity and clears the flag, and this path takes priority over a tap jump.
        /// </summary>
        public bool ForceJump;
        public float ForceJumpVelocity;

        /// <summary>
        /// Per-frame input flags that ProcessInput resets first. RightTap means a jump request, and
        /// every assignment that can make it true is guarded by IsOnGround and LinearVelocityY
        /// &lt;= 0.1.
        /// </summary>
        public bool RightTap;
        public bool LeftTap;

        /// <summary>
        /// Ratio of ActualLinearVelocityX to MaxLinearVelocityX, refreshed in DoUpdate only when
        /// nothing blocks the front.
        /// </summary>
        public float RunAnimationScale;
        /// <summary>
        /// RunVelocity and RunMinVelocity as configured, saved in Load. In Motile mode the live
        /// option values are rebuilt from these every frame as a fraction of them, because Load
        /// zeroes the live ones.
        /// </summary>
        public float RunVelocityBackup;
        public float RunMinVelocityBackup;

        /// <summary>
        /// Right mouse button state from the previous ProcessInput call, used to detect the moment
        /// it is pressed.
        /// </summary>
        public bool _prevRightTapState;
        

        /// <summary>
        /// Fixed joint with strength 100000 created in Load. DoUpdate moves it to Position every
        /// frame, so the dynamic body is pulled to the computed position rather than moved by
        /// forces.
        /// </summary>
        private MoonFixedJoint _joint;
        /// <summary>
        /// The shadow is the first Mesh2D child and the punch flash is the second. Load moves both
        /// out of the player into its layer, so later AbsolutePosition writes do not pass through
        /// the player's flipped ScaleX.
        /// </summary>
        private Mesh2D _shadow;
        private Mesh2D _punch;
        /// <summary>
        /// Equals 20% of viewport height and is set in Load. Motion skips pointer events whose
        /// window-scaled Y is below it, and it also builds the bounds passed to SetBlockMotions.
        /// </summary>
        private float _offset;

        /// <summary>
        /// The simulated position. DoUpdate writes it, then the joint and _actualPosition follow
        /// it. The direction script messages shift its X by 150.
        /// </summary>
        public Vector Position;

        /// <summary>
        /// Reused buffers for the two shadow quads, 8 vertices and 12 indices, rebuilt by
        /// UpdateShadow.
        /// </summary>
        private RenderVertexModel[] _renderShadowVertices = new RenderVertexModel[8];

        private ushort[] _renderShadowIndices = new ushort[12];
        /// <summary>
        /// Raycast masks used when PathThroughObstacles is false. The ceiling mask leaves out
        /// Platform, so platforms never stop upward motion, but the floor mask includes them so
        /// they can be stood on.
        /// </summary>
        private const ObjectCategory TopCollisionsCategory = ObjectCategory.Ground | ObjectCategory.LeftRightObstacle;
        private const ObjectCategory BottomCollisionsCategory = ObjectCategory.Ground | ObjectCategory.LeftRightObstacle | ObjectCategory.Platform;
        public Vector[] ShadowVertices;
        /// <summary>
        /// PunchSize is the half-width of the square flash quad.
        /// </summary>
        private const float PunchSize = 100f;
        private const float PunchDuration = 0.3f;

        private const float PunchTimeout = 0.5f;

        /// <summary>
        /// Starts at PunchDuration, which gives percent 1 in UpdatePunch and alpha 1 - 0.8/0.8 = 0,
        /// so the flash stays invisible until StartPunch zeroes it.
        /// </summary>
        private float _punchTime = PunchDuration;

        /// <summary>
        /// Square centred on the mesh origin with the full 0..1 UV range, drawn as the two
        /// triangles listed in the indices below.
        /// </summary>
        private RenderVertexModel[] _renderPunchVertices = new[]
        {
            new RenderVertexModel(-PunchSize, -PunchSize, 0, Color.White.Value, 0f, 0f),
            new RenderVertexModel(PunchSize, -PunchSize, 0, Color.White.Value, 1f, 0f),
            new RenderVertexModel(PunchSize, PunchSize, 0, Color.White.Value, 1f, 1f),
            new RenderVertexModel(-PunchSize, PunchSize, 0, Color.White.Value, 0f, 1f)
        };

        private ushort[] _renderPunchIndices = new ushort[]
        {
            0, 1, 2, 0, 2, 3
        };

        /// <summary>
        /// Horizontal camera lead taken from WatchAfterOffsetX. DoUpdate sets its sign from the
        /// facing direction.
        /// </summary>
        private float _cameraXOffset;
        private float _cameraActualXOffset;
        /// <summary>
        /// One event instance that DoUpdate refills and raises every frame instead of allocating a
        /// new one.
        /// </summary>
        private EventDataPlayerChangePosition _changePosition = new EventDataPlayerChangePosition();

        /// <summary>
        /// Time accumulated only in non-idle states. It drives the shadow pulse and is stored with
        /// each recorded path point.
        /// </summary>
        private float _time;
        
        /// <summary>
        /// Result of GetFrontCollisions for the current frame; while it is true the X position does
        /// not change.
        /// </summary>
        public bool FrontCollision;
        
        /// <summary>
        /// Stays false until the first DoUpdate, which plays the level-start sound once and then
        /// sets it.
        /// </summary>
        private bool _started;

        /// <summary>
        /// Позиция камеры - сглаженная оглаженной позиции игрока для предотвращения резких движений
        /// </summary>
        private float _actualCameraPositionX;

        // Тоже самое по высоте
        private float _actualCameraPositionY;

        // ну и... по глубине)
        private float _actualCameraPositionZ;
        /// <summary>
        /// DoUpdate resets this to GravityDown before integrating, so the initial -30 matters only
        /// before the first frame.
        /// </summary>
        public float Gravity = -30;
        public bool IsLanding;
        
        /// <summary>
        /// Vertical speed in the same scaled units as X. Position moves by value / 0.01 * dt, so 10
        /// at dt 0.016 moves 16 units.
        /// </summary>
        public float LinearVelocityY { get; set; }
        
        /// <summary>
        /// Write-only alias that sets the speed cap, not the current speed.
        /// </summary>
        public float LinearVelocityX
        {
            set { MaxLinearVelocityX = value; }
        }

        /// <summary>
        /// Height of the position above the probed ground level, set in each DoUpdate before jumps
        /// are applied.
        /// </summary>
        public float DistanceToGround { get; set; }
        public bool HasFrontCollision;
        /// <summary>
        /// Current non-sensor contacts keyed by both fixture ids packed into one long, with A's id
        /// shifted into the high 32 bits plus B's id. For example, ids 3 and 5 give 12884901893.
        /// Because A and B are not sorted, the same pair in the other order gets a different key.
        /// </summary>
        public Dictionary<long, MoonContact> Contacts = new Dictionary<long, MoonContact>();
        /// <summary>
        /// Reused UpdateArgs. Update copies only Time into it before calling DoUpdate.
        /// </summary>
        private UpdateArgs _e = new UpdateArgs();

        #region IPlayerStarter
        /// <summary>
        /// Reads and writes Sender's position directly. The attribute marks it to be ignored by the
        /// engine's serializer.
        /// </summary>
        [MoonPropertyIgnore]
        public Vector AbsolutePosition
        {
            get { return Sender.AbsolutePosition; }
            set
            {
                Sender.AbsolutePosition = value; 
            }
        }

        public Matrix GetFullTransform()
        {
            return Sender.GetFullTransform();
        }

        /// <summary>
        /// Delegates to the skeleton and returns Vector.Empty when no skeleton is set.
        /// </summary>
        public Vector GetBonePosition(string name, int offset)
        {
            if (PlayerSkeleton != null)
            {
                return this.PlayerSkeleton.GetBonePosition(name, offset);
            }

            return Vector.Empty;
        }
        #endregion

        private float _len;

        private Vector _actualPosition;
        private bool _receivedDamage;
        private string _killer;
        public bool Superpower;
        private bool _finish;
        private bool _risedDefeat;

        #endregion

        #region Public methods

        /// <summary>
        /// Rebuilds LeftTap and RightTap from scratch on every call and, in Motile mode, also sets
        /// RunVelocity, RunMinVelocity and ReverseDirection. Sources are combined with |=, so any
        /// device can raise a flag. The touch branch runs only when no mouse is present, and with a
        /// mouse the jump comes from the right button's press edge. DoUpdate calls this before
        /// recomputing IsOnGround and LinearVelocityY, so the jump guard uses last frame's values.
        /// </summary>
        public void ProcessInput()
        {
            LeftTap = false;
            RightTap = false;

            // Если тач-скрина нет, но есть мышь - не обрабатываем, чтобы исключить дубликат клавиша/тач.
            // С мышью обрабатываем ниже, в этом же методе

            if (PlatformFacade.TouchScreen != null && PlatformFacade.Mouse == null)
            {
                foreach (var touch in PlatformFacade.TouchScreen.GetTouches())
                {
                    // PercentPosition is normalized, so x below 0.5 is the left half of the screen
                    // and sets LeftTap; any other touch asks for a jump.
                    if (touch.PercentPosition.x < 0.5f)
                    {
                        LeftTap = true;
                    }
                    else
                    {
                        RightTap = IsOnGround && LinearVelocityY <= 0.1f;
                    }
                }
            }

            

            // Если не Motile и Геймпад есть то обработка геймпада
            if (PlatformFacade.Gamepad != null && !Options.InternalOptions.Motile)
            {
                // Non-Motile gamepad: A or either bumper asks for a jump, and Left or either
                // trigger sets LeftTap.
                if (PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.A) ||
                    PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.LBumber) ||
                    PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.RBumber))
                {
                    RightTap |= IsOnGround && LinearVelocityY <= 0.1f; ;
                }

                LeftTap |= PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.Left) ||
                           PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.LTrigger) ||
                           PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.RTrigger);
            }

            // Если Motile и Геймпад есть то обработка геймпада

            if (PlatformFacade.Gamepad != null && Options.InternalOptions.Motile)
            {
                // Takes whichever thumbstick is pushed further along X. For example, left -0.3 and
                // right 0.6 gives dirX 0.6, which faces forward.
                float dirX = 0;
                var leftThumbX = PlatformFacade.Gamepad.GetAxis(GamepadAxis.LeftThumbstickX);
                var rightThumbX = PlatformFacade.Gamepad.GetAxis(GamepadAxis.RightThumbstickX);
                if (MathF.Abs(leftThumbX) > MathF.Abs(rightThumbX))
                {
                    dirX = leftThumbX;
                }
                else
                {
                    dirX = rightThumbX;
                }

                // A dead zone of 0.001 keeps the previous facing when the stick is centred.
                if (MathF.Abs(dirX) > 0.001f)
                {
                    Options.ReverseDirection = dirX < 0;
                }

                // Speed scales with stick deflection. With RunVelocityBackup 10, a deflection of
                // 0.5 gives RunVelocity 5, and a centred stick gives 0, which stops the player.
                Options.InternalOptions.RunVelocity = MathF.Abs(dirX) * RunVelocityBackup;
                Options.InternalOptions.RunMinVelocity = MathF.Abs(dirX) * RunMinVelocityBackup;

                if (PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.A)||
                    PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.B))
                {
                    RightTap |= IsOnGround && LinearVelocityY <= 0.1f;
                }

                LeftTap |= PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.Left) ||
                           PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.X);
            }


            if (PlatformFacade.Mouse != null)
            {
                // Если мышь есть - используется только она.

                // Правая кнопка исп. для Jump. Чтение только фронта, т.к. кнопка еще и для сброса попытки ранее.
                var rightClick = PlatformFacade.Mouse.IsKeyPressed(MouseButton.Right);
                if (rightClick != _prevRightTapState)
                {
                    if (rightClick)
                    {
                        RightTap |= IsOnGround && LinearVelocityY <= 0.1f;
                        ;
                    }
                }
                _prevRightTapState = rightClick;

                // Фронт не нужен, т.к. кнопка еще и для сброса попытки
                LeftTap |= PlatformFacade.Mouse.IsKeyPressed(MouseButton.Left);

                // Если Motile и есть клавиатура, то вод и прыжок с клавы (прыжок еще и с мыши)

                if (Options.InternalOptions.Motile && PlatformFacade.Keyboard != null)
                {
                    // In Motile keyboard mode, holding E or N cuts movement to 30% of the saved
                    // speeds.
                    float punchScale = 1;
                    var isPunchPressed = PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.E) || PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.N);
                    if (isPunchPressed)
                    {
                        punchScale = 0.3f;
                    }

                    // The A key sets LeftTap even when the left mouse button is not held.
                    if (PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.A))
                    {
                        LeftTap = true;
                    }

                    if (PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.D2) ||
                        PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.S))
                    {
                        RightTap |= IsOnGround && LinearVelocityY <= 0.1f;
                    }

                    // D0 or D faces backward, and D1 or F faces forward. Each branch returns right
                    // after setting the speed, so D0/D wins when both groups are held. With
                    // neither held, both speeds fall to zero.
                    if (PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.D0) ||
                        PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.D))
                    {
                        Options.ReverseDirection = true;
                        Options.InternalOptions.RunVelocity = punchScale * RunVelocityBackup;
                        Options.InternalOptions.RunMinVelocity = punchScale * RunMinVelocityBackup;
                        return;
                    }

                    if (PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.D1) ||
                        PlatformFacade.Keyboard.IsKeyPressed(KeyboardKeys.F))
                    {
                        Options.ReverseDirection = false;
                        Options.InternalOptions.RunVelocity = punchScale * RunVelocityBackup;
                        Options.InternalOptions.RunMinVelocity = punchScale * RunMinVelocityBackup;
                        return;
                    }

                    Options.InternalOptions.RunVelocity = 0;
                    Options.InternalOptions.RunMinVelocity = 0;
                }
            }


        }

        /// <summary>
        /// Handles pointer motion events only when PlatformFacade reports neither a touch screen
        /// nor a mouse, so they are not counted twice with ProcessInput. For each event at or above
        /// the _offset band, a touch on the right half of the viewport asks for a jump and one on
        /// the left half sets LeftTap. Any event that is neither a touch nor a move clears both
        /// flags.
        /// </summary>
        public void Motion(MotionArgs e)
        {
            if (PlatformFacade.TouchScreen != null)
            {
                return;
            }
            if (PlatformFacade.Mouse != null)
            {
                return;
            }

            foreach (var mi in e.MotionInfos)
            {
                if (mi.PositionWindowScaled.y < _offset)
                {
                    continue;
                }

                // Тач или Клик мышью
                if (mi.Type == MotionType.Touch)
                {
                    if (mi.PositionWindowScaled.x > Scene.ViewPortWidth*0.5f)
                    {
                        RightTap = IsOnGround && LinearVelocityY <= 0.1f;;
                    }
                    else
                    {
                        LeftTap = true;
                    }
                }
                else if (mi.Type != MotionType.Move)
                {
                    RightTap = LeftTap = false;
                }
            }
        }

        /// <summary>
        /// Moves a child out of the player into the player's layer and resets its scale to 1, so
        /// its later placement does not depend on the player's transform.
        /// </summary>
        public void ExtractChild(VisualObject child)
        {
            Sender.RemoveObject(child);
            child.Transform.Scale = new Vector(1f, 1f, 1f);
            Sender.GetLayer().AddObject(child);
        }

        
        /// <summary>
        /// Resets per-level flags and then wires up everything DoUpdate depends on. The controller
        /// is created before the animation event handler is attached, because that handler uses it.
        /// Position, _actualPosition and the camera are set only after the collider and joint
        /// exist. The last steps save the configured run speeds and, in Motile mode, zero the live
        /// ones, so the player stands still until input arrives.
        /// </summary>
        public void Load(LoadArgs e)
        {
            _finish = false;
            _started = false;
            // Clears the camera's own follow target, because camera movement comes from
            // _cameraController in UpdateCamera.
            Scene.Camera.WatchAfter = null;

            _cameraController = new CameraLerpController(Scene.Camera);
            // Looks for a scene variable whose name starts with _material, then scans Dummy
            // children whose names start with that variable's name. A name ending in steps (in any
            // case) replaces the step sound source, and one ending in land replaces the landing
            // sound. Without such a variable, the configured sources stay in place.
            var material = Scene.VariablesList.FirstOrDefault(v => v.Name.StartsWith("_material"));
            if (material != null)
            {
                var testers =
                    from d in Sender.Childs
                    where d is Dummy
                        && d.Name.StartsWith(material.Name)
                    select d;

                foreach (var t in testers)
                {
                    if (t.Name.ToLower().EndsWith("steps"))
                    {
                        Options.InternalOptions.SoundSourceStep = t as Dummy;
                    }

                    if (t.Name.ToLower().EndsWith("land"))
                    {
                        Options.InternalOptions.SoundSourceLanding = t as Dummy;
                    }
                }
            }
            _risedDefeat = false;

            _time = 0;
            _len = 0;
            if (Options.ProgressPath != null)
            {
                Path = Options.ProgressPath.GetVertexes();
            }

            // Health is reset on every load, independently of Respawn.
            EventDataPlayerHealth.Health = Constants.StartHealth;

            PlayerSkeleton = Options.InternalOptions.AnimationsContatainerObject;
            SkeletonOptions = PlayerSkeleton.NativeDataModel as PlayerArcadeBehaviorOptions;

            _talkAnimation = PlayerSkeleton.GetData().Find(SkeletonOptions.AnimationNameTalk);
            if (_talkAnimation != null)
            {
                _talkState = PlayerSkeleton.GetData().StateData.CreateState();
                _talkState.SetAnimation(_talkAnimation, true, false);
            }

            // The first Mesh2D child becomes the shadow and the second becomes the punch flash. If
            // a child is missing, its field stays null and its per-frame update returns early.
            _shadow = this.Sender.Childs.OfType<Mesh2D>().FirstOrDefault();
            _punch = this.Sender.Childs.OfType<Mesh2D>().Skip(1).FirstOrDefault();

            if (_shadow != null)
            {
                ExtractChild(_shadow);
            }

            if (_punch != null)
            {
                ExtractChild(_punch);
            }

            _controller = new PlayerController(this);

            // A dynamic body with fixed rotation, held in place by the joint added below instead
            // of being moved by velocities.
            Sender.DynamicBody = true;
            Sender.FixedRotation = true;

            if (PlayerSkeleton != null)
            {
                PlayerSkeleton.AnimationEventFired += AnimationEventFired;
            }

            if (SkeletonOptions != null)
            {
                // Player-category circle at FixtureOffset with FixtureRadius. The raycasts, the
                // punch placement and the position event use the same offset and radius.
                Sender.AddCircleFixture("playerFixture", Options.InternalOptions.FixtureOffset,
                    Options.InternalOptions.FixtureRadius, ObjectCategory.Player,
                    ObjectCategory.Player | ObjectCategory.Enemy);
            }

            Sender.CreateCollider();

            // The joint starts at the current position so the body does not jump on the first
            // frame.
            _joint = Sender.PhisicalBody.AddFixedJoint(100000);
            _joint.SetPosition(Sender.AbsolutePosition);

            _cameraZ = Scene.Camera.AbsolutePosition.Z;

            Position = Sender.AbsolutePosition;
            _actualPosition = Position;

            // The camera is placed on the player at once, with the current offsets, so the
            // smoothed camera starts on target.
            _actualCameraPositionX = _actualPosition.x + _cameraXOffset;
            _actualCameraPositionY = _actualPosition.y + Scene.Camera.WatchAfterOffsetY;
            _actualCameraPositionZ = _cameraZ;

            Scene.Camera.AbsolutePosition = new Vector(_actualCameraPositionX, _actualCameraPositionY,
                _actualCameraPositionZ);



            Sender.PhisicalBody.OnCollision += OnCollision;
            Sender.PhisicalBody.OnSeparation += OnSeparation;

            // Registers this behavior for every IBehaviorEventListener it implements; the
            // EventRised overloads below are the handlers.
            Scene.BehaviorEventsManager.AddEventListener(this);

            _cameraXOffset = Scene.Camera.WatchAfterOffsetX;

            // For example, a viewport 1080 high gives an _offset of 216. ScriptMessageEndLevel
            // later clears the blocked bounds by passing null.
            _offset = Scene.ViewPortHeight *0.2f;
            
            Scene.SetBlockMotions(new Bounds(0, _offset, Scene.ViewPortWidth, Scene.ViewPortHeight - _offset));

            RunVelocityBackup = Options.InternalOptions.RunVelocity;
            RunMinVelocityBackup = Options.InternalOptions.RunMinVelocity;

            if (Options.InternalOptions.Motile)
            {
                Options.InternalOptions.RunVelocity = 0;
                Options.InternalOptions.RunMinVelocity = 0;
            }
        }

        /// <summary>
        /// Removes the contact stored under the same id packing that OnCollision uses. A separation
        /// reported with A and B swapped builds a different key.
        /// </summary>
        private void OnSeparation(MoonFixture fixtureA, MoonFixture fixtureB)
        {
            var hash = (((long)fixtureA.Id) << 32) + fixtureB.Id;
            if (Contacts.ContainsKey(hash))
            {
                Contacts.Remove(hash);
            }
        }

        /// <summary>
        /// Skips any pair involving a sensor. Otherwise it computes the contact's world normal and
        /// stores the latest contact for the pair, adding or overwriting it. It returns true in
        /// every path.
        /// </summary>
        private bool OnCollision(MoonFixture fixtureA, MoonFixture fixtureB, MoonContact contact)
        {
            if (fixtureA.IsSensor || fixtureB.IsSensor)
            {
                return true;
            }

            contact.CalcWorldNormal();

            var hash = (((long)fixtureA.Id) << 32) + fixtureB.Id;
            if (!Contacts.ContainsKey(hash))
            {
                Contacts.Add(hash, contact);
            }
            else
            {
                Contacts[hash] = contact;
            }
            return true;
        }

        public void ProcessJump()
        {
            _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceJump);
        }

        /// <summary>
        /// Restarts the jump particles and plays the landing sound, using the platform variant when
        /// IsOnPlatform.
        /// </summary>
        public void ProcessLanding()
        {
            StartJumpParticles();
            _controller.SoundController.PlaySound(IsOnPlatform ? Options.InternalOptions.SoundSourceLandingPlatform : Options.InternalOptions.SoundSourceLanding);
        }

        /// <summary>
        /// Both step events play the same step sound, using the platform variant while
        /// IsOnPlatform.
        /// </summary>
        private void AnimationEventFired(object sender, AnimationEventArgs animationEventArgs)
        {
            switch (animationEventArgs.EventName)
            {
                case "shag_lev":
                    _controller.SoundController.PlaySound(IsOnPlatform ? Options.InternalOptions.SoundSourceStepPlatform : Options.InternalOptions.SoundSourceStep);
                    break;
                case "shag_prav":
                    _controller.SoundController.PlaySound(IsOnPlatform ? Options.InternalOptions.SoundSourceStepPlatform : Options.InternalOptions.SoundSourceStep);
                    break;
            }
        }

        /// <summary>
        /// Ray test ahead in the facing direction. With PathThroughObstacles the LeftRightObstacle
        /// category is left out, so those obstacles no longer stop the run.
        /// </summary>
        public bool GetFrontCollisions()
        {
            if (!Options.PathThroughObstacles)
            {
                return
                    RaycastHelper.GetFrontCollisions(Sender.Scene.GetWorld(), Position, Options.ReverseDirection,
                        ObjectCategory.Ground | ObjectCategory.Player | ObjectCategory.LeftRightObstacle);
            }

            return
                RaycastHelper.GetFrontCollisions(Sender.Scene.GetWorld(), Position, Options.ReverseDirection,
                    ObjectCategory.Ground | ObjectCategory.Player);
        }

        private float ShadowOffset => Options.InternalOptions.ShadowOffset;
        private float ShadowSize => Options.InternalOptions.ShadowSize;

        /// <summary>
        /// Casts three vertical rays from 200 above Position to 200 below it. Each ray keeps its
        /// highest hit, or null on a miss. The rays are ShadowSize/4 apart, starting at
        /// ShadowOffset/2 - ShadowSize/4; for example, ShadowOffset 0 and ShadowSize 100 give x
        /// offsets -25, 0 and 25.
        /// </summary>
        public Vector?[] GetBottomShadowPoints()
        {
            var pos = Position;
            pos.y += 200;
            var results = new Vector?[3];
            for (int i = 0; i < 3; i++)
            {
                var offsetX = ShadowOffset * 0.5f - ShadowSize * 0.25f + i * ShadowSize * 0.5f / 2f;
                pos.x = Position.x + offsetX;
                var collisions = new List<MoonCollision>();
                var dir = Vector.AxisY;
                Sender.Scene.GetWorld().RayCast(pos, pos - dir * 400, MoonCollisionGroup.C1 | MoonCollisionGroup.C7,
                    collisions);
                // Sorting by descending Y makes First the topmost surface the ray crossed.
                collisions.Sort((c1, c2) => c1.Position.y > c2.Position.y ? -1 : 1);
                if (collisions.Any())
                {
                    results[i] = (collisions.First().Position);
                }
                else
                {
                    results[i] = null;
                }
            }

            return results;
        }


        /// <summary>
        /// Fans ten 300-unit rays across x offsets from -200 to 142 in steps of 38; integer
        /// division gives i * 380 / 10 = 38i. Their angles run from -π/8 up to π/10. The result
        /// holds the topmost hit of each ray that hit anything, so it can have fewer than ten
        /// points.
        /// </summary>
        public Vector[] GetBottomShadowCollisions()
        {
            var pos = Position;
            pos.y += 200;
            var results = new List<Vector>();
            var count = 10;
            for (int i = 0; i < count; i++)
            {
                var offsetX = -200 + i * 380 / count;
                var offsetAngle = -(float)Math.PI / 8 + i * ((float)Math.PI / 4) / count;
                pos.x = Position.x + offsetX;
                var collisions = new List<MoonCollision>();
                var dir = Vector.Rotate(Vector.AxisY, offsetAngle);
                Sender.Scene.GetWorld().RayCast(pos, pos - dir * 300, MoonCollisionGroup.C1 | MoonCollisionGroup.C5 | MoonCollisionGroup.C7,
                    collisions);
                collisions.Sort((c1, c2) => c1.Position.y > c2.Position.y ? -1 : 1);
                if (collisions.Any())
                {
                    results.Add(collisions.First().Position);
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Centre of the player's circle fixture in world space.
        /// </summary>
        public Vector FixturePosition => Position + Options.InternalOptions.FixtureOffset;

        public Vector FixtureLeftPosition =>
            Position + Options.InternalOptions.FixtureOffset - Vector.AxisX * Options.InternalOptions.FixtureRadius;

        /// <summary>
        /// Height of the nearest ceiling above the fixture centre, from a ray cast 20000 units up.
        /// DoUpdate uses it to cut off a rising jump.
        /// </summary>
        public float GetTopCollisions()
        {
            ObjectCategory category = Options.PathThroughObstacles ? ObjectCategory.Ground : TopCollisionsCategory;
            return
                RaycastHelper.RaycastTop(Sender.Scene.GetWorld(), category, FixturePosition,
                    Vector.AxisY * 20000);
        }

        /// <summary>
        /// Casts 1000 units down from a point 0.7 radius below the fixture centre plus offset; with
        /// a radius of 50, the ray starts 35 below the centre. defaultValue is passed through to
        /// RaycastBottom. When testPlatform is set, IsOnPlatform records whether the hit category
        /// includes Platform.
        /// </summary>
        public float GetBottomCollisions(Vector offset, bool testPlatform, float defaultValue = -1E10f)
        {
            ObjectCategory category = Options.PathThroughObstacles ? ObjectCategory.Ground | ObjectCategory.Platform : BottomCollisionsCategory;
            float val = RaycastHelper.RaycastBottom(Sender.Scene.GetWorld(), category, 
                FixturePosition + offset - Vector.AxisY * Options.InternalOptions.FixtureRadius * 0.7f, Vector.AxisY * -1000, out var hitCategory, defaultValue);
            if (testPlatform)
            {
                IsOnPlatform = (hitCategory & ObjectCategory.Platform) != 0;
            }
            return val;
        }
        /// <summary>
        /// Centre probe that also refreshes IsOnPlatform.
        /// </summary>
        public float GetBottomCollisions()
        {
            return GetBottomCollisions(Vector.Empty, true);
        }

        /// <summary>
        /// Registers this behavior as the scene service's Player on every call, even without a
        /// punch mesh. The flash sits 1.4 radii ahead of the fixture on the facing side, offset by
        /// -1 in Z. Its alpha rises over the first 20% of PunchDuration and then falls. For
        /// example, a percent of 0.1 gives alpha 0.5, and a percent of 0.5 gives 1 - 0.3/0.8 =
        /// 0.625.
        /// </summary>
        public void UpdatePunch()
        {
            Scene.Services.Locate<StrongmenSceneService>().Player = this;

            if (_punch == null)
            {
                return;
            }

            _punch.Visible = true;

            var offset = Options.ReverseDirection ? -Options.InternalOptions.FixtureRadius * 1.4f : Options.InternalOptions.FixtureRadius * 1.4f;

            _punch.IgnoreLighting = true;

            

            _punch.AbsolutePosition = _actualPosition + Options.InternalOptions.FixtureOffset +
                                      new Vector(offset, 0, -1);

            _punch.SetMeshData(_renderPunchVertices, _renderPunchIndices);

            var percent = _punchTime / PunchDuration;

            if (percent > 1)
            {
                _punch.ColorA = 0;
            }
            else if (percent > 0.2f)
            {
                _punch.ColorA = 1 - (percent - 0.2f) / 0.8f;
            }
            else
            {
                _punch.ColorA = percent / 0.2f;
            }


            _punch.RiseChanged();

            // The timer advances after the alpha is set, so the frame right after StartPunch draws
            // alpha 0.
            _punchTime += Scene.LastUpdateTime;
        }

        /// <summary>
        /// Builds the shadow from two quads that meet at the ground point under the centre ray. The
        /// one with U from 0.5 to 0 stretches toward one side sample and the one with U from 0.5 to
        /// 1 toward the other, each 40 units tall around the ground line, so the shadow bends with
        /// a slope. It is hidden when the centre ray misses or both side rays miss.
        /// </summary>
        public void UpdateShadow()
        {
            // Pulse factor with a 0.25 s period: _time % 0.25 * 4 runs from 0 to 1, and its
            // distance from 0.5 is halved and 1 is added, giving a value from 1 to 1.25. For
            // example, _time 0 gives 1.25 and _time 0.125 gives 1.0.
            float runAnimationScale = MathF.Abs(_time % 0.25f * 4 - 0.5f) * 0.5f + 1;

            if (_shadow == null)
            {
                return;
            }

            var points = GetBottomShadowPoints();
            if (!points[1].HasValue)
            {
                _shadow.Visible = false;

                return;
            }
            if (!points[0].HasValue && !points[2].HasValue)
            {
                _shadow.Visible = false;

                return;
            }

            // Vertex coordinates are ground hits relative to Position in X and Y. The Z of
            // shadowPosition is zeroed, so each hit keeps its own Z.
            var position = Position;
            var shadowPosition = Position;
            position.z += 0.01f;
            shadowPosition.z = 0.00f;
            _shadow.AbsolutePosition = position;
            _shadow.ScaleX = MathF.Abs(_shadow.ScaleX);

            var vertices = _renderShadowVertices;

            var indices = _renderShadowIndices;

            // Fills the quad index pattern for all eight vertices into the reused index buffer.
            Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.DoIndexing(indices, 0, vertices.Length, 0);

            var grnd = points[1].Value;

            int index = 0;

            // With ShadowSize 100, topOffset is 50, and a side hit more than 50 above or below the
            // centre hit is discarded below, so only nearby ground bends the shadow.
            var topOffset = ShadowSize*0.5f;

            var rightPushY = Vector.AxisX * -topOffset;
            if (points[0].HasValue)
            {
                if (MathF.Abs(points[0].Value.y - points[1].Value.y) > topOffset)
                {
                    points[0] = null;
                }
            }

            if (points[2].HasValue)
            {
                if (MathF.Abs(points[2].Value.y - points[1].Value.y) > topOffset)
                {
                    points[2] = null;
                }
            }


            // The right edge vector has length topOffset and points toward the left sample, or
            // away from the right sample when only that one exists. With neither, it is -topOffset
            // along X. The clamps keep its Y within ±topOffset.
            if (points[0].HasValue)
            {
                rightPushY = (points[0].Value - points[1].Value).Normalize()*topOffset;
            }
            else if (points[2].HasValue)
            {
                rightPushY = (points[2].Value - points[1].Value).Normalize() * -topOffset;
            }

            if (rightPushY.y > topOffset)
            {
                rightPushY.y = topOffset;
            }

            if (rightPushY.y < -topOffset)
            {
                rightPushY.y = -topOffset;
            }

            // Scaling by the pulse lets both edges breathe by up to 25% while the player runs.
            rightPushY *= runAnimationScale;

            vertices[index++] = new RenderVertexModel(grnd - shadowPosition - Vector.AxisY*20, Color.White.Value, 0.5f, 0);
            vertices[index++] = new RenderVertexModel(grnd - shadowPosition + Vector.AxisY * 20, Color.White.Value, 0.5f, 1);
            vertices[index++] = new RenderVertexModel(grnd - shadowPosition + rightPushY + Vector.AxisY * 20, Color.White.Value, 0, 1);
            vertices[index++] = new RenderVertexModel(grnd - shadowPosition + rightPushY - Vector.AxisY * 20, Color.White.Value, 0, 0);


            // The opposite edge is half as long, and it takes its direction from the samples in
            // the reverse order of the right edge.
            Vector leftPushY = Vector.AxisX * topOffset * 0.5f;

            if (points[2].HasValue)
            {
                leftPushY = (points[2].Value - points[1].Value).Normalize() * topOffset*0.5f;
            }
            else if (points[0].HasValue)
            {
                leftPushY = (points[0].Value - points[1].Value).Normalize() * -topOffset*0.5f;
            }

            if (leftPushY.y > topOffset)
            {
                leftPushY.y = topOffset;
            }

            if (leftPushY.y < -topOffset)
            {
                leftPushY.y = -topOffset;
            }

            leftPushY *= runAnimationScale;

            vertices[index++] = new RenderVertexModel(grnd - shadowPosition - Vector.AxisY * 20, Color.White.Value, 0.5f, 0);
            vertices[index++] = new RenderVertexModel(grnd - shadowPosition + Vector.AxisY * 20, Color.White.Value, 0.5f, 1);
            vertices[index++] = new RenderVertexModel(grnd - shadowPosition + leftPushY + Vector.AxisY * 20, Color.White.Value, 1, 1);
            vertices[index] = new RenderVertexModel(grnd - shadowPosition + leftPushY - Vector.AxisY * 20, Color.White.Value, 1, 0);

            _shadow.Visible = true;

            _shadow.SetMeshData(vertices, indices);
            _shadow.RiseChanged();
        }

        /// <summary>
        /// Restarts every child emitter of the jump particle dummy when one is configured.
        /// </summary>
        public void StartJumpParticles()
        {
            var dummy = Options.InternalOptions.ParticlesSytemJump;

            if (dummy != null)
            {
                    dummy.RestartChildsEmitters();
            }
        }

        /// <summary>
        /// Step particles emit while on ground and stop in the air.
        /// </summary>
        public void UpdateSteps()
        {
            var dummy = Options.InternalOptions.ParticlesSytemSteps;

            if (dummy != null)
            {
                if (IsOnGround)
                {
                    dummy.ExecuteChildsEmitters();
                }
                else
                {
                    dummy.StopChildsEmitters();
                }
            }
        }

        /// <summary>
        /// Dead when health is below 0.01, so the 0 set by a script kill also counts as dead.
        /// </summary>
        public bool IsDead()
        {
            return this.EventDataPlayerHealth.Health < 0.01f;
        }
        


        /// <summary>
        /// After the level finishes, only stops the step particles and skips all simulation.
        /// Otherwise it forwards the frame time through the reused _e.
        /// </summary>
        public void Update(UpdateArgs e)
        {
            if (_finish)
            {
                var dummy = Options.InternalOptions.ParticlesSytemSteps;

                if (dummy != null)
                {
                    dummy.StopChildsEmitters();
                }

                return;
            }

            _e.Time = e.Time;

            DoUpdate(_e);
        }

        /// <summary>
        /// Collects the current voice sounds into the reused _sounds list. If any has played less
        /// than 85%, it advances the talk animation by the frame time and applies it. Otherwise it
        /// resets the animation to its start and applies that pose, so the animation restarts at
        /// frame zero the next time a voice plays.
        /// </summary>
        public void UpdateTalk(UpdateArgs e)
        {
            if (_talkState == null)
            {
                return;
            }

            _controller.SoundController.FillActualVoices(_sounds);

            bool voicePlaying = false;

            foreach (var sound in _sounds)
            {
                if (sound != null && sound.Percent < 0.85)
                {
                    voicePlaying = true;
                }

                if (voicePlaying)
                {
                    break;
                }
            }

            if (voicePlaying)
            {
                _talkState.Update(e.Time);
                _talkState.Apply(PlayerSkeleton.GetSpineSkeleton());
            }
            else
            {
                _talkState.SetAnimation(_talkAnimation, true, false);
                _talkState.Update(0);
                _talkState.Apply(PlayerSkeleton.GetSpineSkeleton());
            }
        }

        /// <summary>
        /// Per-frame order: respawn blink, input, facing, particles, punch and shadow, X movement,
        /// ground and ceiling probes, jumps and gravity, then the controller and talk, joint and
        /// smoothed visual position, position and health events, superpower attack, timeout check,
        /// Motile state choice, camera and, in the editor, path recording. Later steps read values
        /// set earlier in the same call, so moving a step shifts its effect by a frame.
        /// </summary>
        public void DoUpdate(UpdateArgs e)
        {
            // While the respawn timer runs, visibility follows the sign of sin(x²) as x goes from
            // 5 to 10, so blinks speed up toward the end. Once the timer reaches zero, Immortal is
            // cleared on every frame.
            if (_respawnImmortalTimer > 0f)
            {
                float immortalPercent = _respawnImmortalTimer / _respawnImmortalTimerPeriod;
                float xx = (1f - immortalPercent) * 5f + 5f;
                float sin = MathF.Sin(xx * xx);
                Sender.Visible = sin > 0;
                _respawnImmortalTimer -= e.Time;
            }
            else
            {
                Options.Immortal = false;
                Sender.Visible = true;
            }

            ProcessInput();

            if (!_started)
            {
                _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceStartLevel);
            }

            _started = true;

            // Facing is expressed as the sign of ScaleX and of the camera lead. orientation is -1
            // when reversed and picks the side of the second ground probe.
            var orientation = 1f;

            if (Options.ReverseDirection)
            {
                Sender.ScaleX = -MathF.Abs(Sender.ScaleX);
                _cameraXOffset = -MathF.Abs(_cameraXOffset);
                orientation = -1;
            }
            else
            {
                Sender.ScaleX = MathF.Abs(Sender.ScaleX);
                _cameraXOffset = MathF.Abs(_cameraXOffset);
            }

            if (IsDead())
            {
                var dummy = Options.InternalOptions.ParticlesSytemSteps;

                if (dummy != null)
                {
                    dummy.StopChildsEmitters();
                }

                if (_shadow != null)
                {
                    _shadow.Visible = false;
                }
            }
            else
            {
                if (_shadow != null)
                {
                    _shadow.Visible = true;
                }

                if (!(_controller.CurrentState is PlayerStateIdle))
                {
                    UpdateSteps();
                    _time += e.Time;
                }
                else
                {
                    var dummy = Options.InternalOptions.ParticlesSytemSteps;

                    if (dummy != null)
                    {
                        dummy.StopChildsEmitters();
                    }
                }

                UpdatePunch();
                UpdateShadow();
            }
            var position = Position;

            // A blocked front keeps X where it is and drops speed to RunMinVelocity.
            FrontCollision = GetFrontCollisions();

            if (!FrontCollision)
            {
                if (IsOnGround)
                {
                    ActualLinearVelocityX += Options.InternalOptions.RunAcceleration*e.Time;
                }

                if (ActualLinearVelocityX > MaxLinearVelocityX)
                {
                    ActualLinearVelocityX = MaxLinearVelocityX;
                }

                if (ActualLinearVelocityX < Options.InternalOptions.RunMinVelocity)
                {
                    ActualLinearVelocityX = Options.InternalOptions.RunMinVelocity;
                }

                // Movement is ActualLinearVelocityX * VelocityScale / 0.01 * dt; speed 5, scale 1
                // and dt 0.02 move 10 units. Dead or idle players keep their X.
                RunAnimationScale = ActualLinearVelocityX/MaxLinearVelocityX;

                if (!IsDead() && !(_controller.CurrentState is PlayerStateIdle))
                {
                    if (Options.ReverseDirection)
                    {
                        position.x -= ActualLinearVelocityX * VelocityScale / 0.01f * e.Time;
                    }
                    else
                    {
                        position.x += ActualLinearVelocityX * VelocityScale / 0.01f * e.Time;
                    }
                }
            }
            else
            {
                ActualLinearVelocityX = Options.InternalOptions.RunMinVelocity;
            }

            // Outside Motile mode, ground is also probed 150 units behind the facing direction,
            // with the centre level as its default. When the two levels differ by more than 200
            // the higher one wins. For example, a centre of 0 and a trailing probe of 300 give
            // 300, which holds the player up while the rear is still over a ledge.
            var groundLevel = GetBottomCollisions();

            var groundLevel2 = Options.InternalOptions.Motile? groundLevel : GetBottomCollisions(Vector.AxisX * -orientation * 150f, false, defaultValue: groundLevel);

            if (MathF.Abs(groundLevel2 - groundLevel) > 200)
            {
                groundLevel = MathF.Max(groundLevel2, groundLevel);
            }

            // Snapshot taken before a jump clears RightTap, so the position event still reports
            // this frame's tap.
            var rightTap = RightTap;

            DistanceToGround = position.y - groundLevel;
            
            if (ForceJump)
            {
                this.ProcessJump();
                LinearVelocityY = ForceJumpVelocity;
                ForceJump = false;
            }
            else if (RightTap && !(_controller.CurrentState is PlayerStateIdle) && LinearVelocityY <= 0.1f)
            {
                this.ProcessJump();
                LinearVelocityY = Options.InternalOptions.JumpVelocityY;
                RightTap = false;
            }

            Gravity = Options.InternalOptions.GravityDown;

            // Upward motion stops when the gap between the ceiling and position.y plus two radii
            // is smaller than LandingDistance.
            var topLevel = GetTopCollisions();
            if (topLevel - position.y - Options.InternalOptions.FixtureRadius*2 < Options.InternalOptions.LandingDistance && LinearVelocityY > 0)
            {
                LinearVelocityY = 0;
                Gravity = Options.InternalOptions.GravityDown;
            }

            // Airborne means more than half LandingDistance above ground or moving up. Position
            // moves with the old velocity before gravity is added: velocity 10, GravityDown -30
            // and dt 0.02 raise Y by 20 and leave a velocity of 9.4. Otherwise the player snaps
            // onto the ground with zero vertical speed.
            if (position.y - groundLevel > Options.InternalOptions.LandingDistance*0.5f || LinearVelocityY > 0) //проверка на начало падения
            {
                position.y += LinearVelocityY / 0.01f * e.Time;
                LinearVelocityY += Gravity * e.Time /*ускорение */;
                IsOnGround = MathF.Abs(position.y - groundLevel) < Options.InternalOptions.OnGroundsSensor && LinearVelocityY <= 0.1f;
            }
            else
            {
                LinearVelocityY = 0;
                position.y = groundLevel;
                IsOnGround = true;
            }

            Position = position;

            // The controller runs after this frame's physics, so its states see the new IsOnGround
            // and velocities.
            _controller.Update();
            UpdateTalk(e);
            // The joint and visual X/Z follow Position at once, but visual Y may change by at most
            // 2500 units per second. A 100-unit drop at dt 0.02 (5000/s) moves the visual only 50
            // this frame, which smooths snaps onto ledges.
            _joint.SetPosition(Position);
            _actualPosition.X = Position.X;
            _actualPosition.Z = Position.Z;
            float yVelocity = (Position.Y - _actualPosition.Y) / e.Time;
            
            if (MathF.Abs(yVelocity) > 2500)
            {
                if (yVelocity > 0)
                {
                    _actualPosition.Y += 2500 * e.Time;
                }
                else
                {
                    _actualPosition.Y -= 2500 * e.Time;
                }
            }
            else
            {
                _actualPosition.Y = Position.Y;
            }

            //ITERACTIVE OBJECTS HACK
            Sender.AbsolutePosition = _actualPosition;
            Sender.SetIgnorePhysixUpdate(true);

            IsLanding = false;

            HasFrontCollision = false;

            var percent = 0.15f;
            if (Path != null)
            {
                percent = PolylineHelper.GetProjectionPercent(Path, AbsolutePosition);
            }

            var fixturePosition = Position + Options.InternalOptions.FixtureOffset;

            _changePosition.PlayerPositionX = Position.x;
            _changePosition.PlayerPositionY = Position.y;
            _changePosition.PlayerPositionZ = Position.z;
            _changePosition.PlayerFixturePositionX = fixturePosition.x;
            _changePosition.PlayerFixturePositionY = fixturePosition.y;
            _changePosition.PlayerFixturePositionZ = fixturePosition.z;
            _changePosition.FixtureRadius = Options.InternalOptions.FixtureRadius;
            _changePosition.PathPercent = percent;
            _changePosition.LeftTap = this.LeftTap;
            _changePosition.RightTap = rightTap;
            _changePosition.IsOnGround = IsOnGround;
            _changePosition.ReceivedDamage = _receivedDamage;
            _changePosition.Reverse = Options.ReverseDirection;

            // _receivedDamage is reported in this one event and then cleared, so listeners see a
            // hit for exactly one frame.
            Scene.BehaviorEventsManager.RiseEvent(_changePosition);

            _receivedDamage = false;


            // The shared health object is raised every frame, whether or not it changed.
            Scene.BehaviorEventsManager.RiseEvent(EventDataPlayerHealth);

            // During superpower the player emits a circle attack at its fixture with the fixture
            // radius. The hit sound and starter are filled in once, and AttackIndex -1 is set on
            // every emission.
            if (Superpower)
            {
                _eventDataPlayerCirlceAttack.DamageSourceName = Sender.Name;
                _eventDataPlayerCirlceAttack.Center = Position + Options.InternalOptions.FixtureOffset;
                _eventDataPlayerCirlceAttack.Radius = Options.InternalOptions.FixtureRadius;

                if (_eventDataPlayerCirlceAttack.HitSound == null)
                {
                    _eventDataPlayerCirlceAttack.HitSound =
                        SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSourceHit);
                }

                if (_eventDataPlayerCirlceAttack.PlayerStarter == null)
                {
                    _eventDataPlayerCirlceAttack.PlayerStarter = this;
                }

                _eventDataPlayerCirlceAttack.AttackIndex = -1;

                Scene.BehaviorEventsManager.RiseEvent(_eventDataPlayerCirlceAttack);
            }
            // A timeout event with less than 1 ms left records the killer as timeout, raises
            // defeat and idles the player. RiseDefeat's own guard keeps this from repeating until
            // Respawn.
            var timeout = Scene.BehaviorEventsManager.ListenEvent<EventDataTimeout>(this);
            if (timeout != null && timeout.TimeLeft < 1E-3)
            {
                _killer = "timeout";
                RiseDefeat();
                _controller.SetState<PlayerStateIdle>();
            }

            // Motile state choice outside defeat. A player with no motion and no taps goes from
            // Run to Idle, and any motion or tap moves Idle to Run. When a walk animation is
            // named, Run switches to Walk at or below 75% of RunVelocityBackup; with a backup of
            // 10, a speed of 7 walks and 8 runs.
            if (Options.InternalOptions.Motile &&!(_controller.CurrentState is PlayerStateDefeat))
            {
                if (MathF.Abs(LinearVelocityY)<0.01f 
                    && MathF.Abs(ActualLinearVelocityX)<0.01f
                    && !RightTap
                    && !LeftTap)
                {
                    if (_controller.CurrentState is PlayerStateRun)
                    {
                        _controller.SetState<PlayerStateIdle>();
                    }
                }
                else
                {
                    if (_controller.CurrentState is PlayerStateIdle)
                    {
                        _controller.SetState<PlayerStateRun>();
                    }
                    
                    if (this.SkeletonOptions.AnimationNameWalk!=null)
                    {
                        if (_controller.CurrentState is PlayerStateRun)
                        {
                            if (MathF.Abs(ActualLinearVelocityX) <= RunVelocityBackup*0.75) //threshhold 75%
                            {
                                _controller.SetState<PlayerStateWalk>();
                            }
                            else
                            {
                                _controller.SetState<PlayerStateRun>();
                            }

                        }
                    }


                }
            }


            UpdateCamera(e.Time);

            Sender.RiseTransformChanged();

            if (MoonContext.Platform.IsEditor)
            {
                UpdatePlayerPath();
            }
        }

        /// <summary>
        /// Moves the camera X at the configured run speed (RunVelocity / 0.01 * dt) regardless of
        /// the player, then clamps both axes to the camera's Min/Max bounds.
        /// </summary>
        public void UpdateCameraSimple(float time)
        {
            _actualCameraPositionX += Options.InternalOptions.RunVelocity * time / 0.01f ;

            Scene.Camera.AbsolutePosition = new Vector(_actualCameraPositionX, _actualCameraPositionY,
                _actualCameraPositionZ);

            if (Scene.Camera.PositionX < Scene.Camera.MinX)
            {
                Scene.Camera.PositionX = Scene.Camera.MinX;
            }

            if (Scene.Camera.PositionX > Scene.Camera.MaxX)
            {
                Scene.Camera.PositionX = Scene.Camera.MaxX;
            }

            if (Scene.Camera.PositionY < Scene.Camera.MinY)
            {
                Scene.Camera.PositionY = Scene.Camera.MinY;
            }

            if (Scene.Camera.PositionY > Scene.Camera.MaxY)
            {
                Scene.Camera.PositionY = Scene.Camera.MaxY;
            }
        }

        /// <summary>
        /// Feeds the smoothed visual position, its Y twice, and the facing into the lerp
        /// controller, then advances it by the frame time.
        /// </summary>
        public void UpdateCamera(float time)
        {
            _cameraController.SetPlayerPosition(_actualPosition, _actualPosition.y, _actualPosition.y, Options.ReverseDirection);
            
                _cameraController.Update(time);
        }

        /// <summary>
        /// Editor-only path recording. It skips the point when MathF.Equal with tolerance 1 matches
        /// both coordinates of the last recorded one. Otherwise it adds the XY distance from that
        /// point to _len and stores the position, the velocity vector, the total length and _time.
        /// </summary>
        public void UpdatePlayerPath()
        {
            if (SkeletonOptions == null)
            {
                return;
            }

            Vector position = Position + Options.InternalOptions.FixtureOffset;

            if (Statistics.Instance.Player.LastPath.Count > 0 && MathF.Equal(Statistics.Instance.Player.LastPath.Last().x, position.x, 1) && 
                MathF.Equal(Statistics.Instance.Player.LastPath.Last().y, position.y, 1))
            {
                return;
            }

            if (Statistics.Instance.Player.LastPath.Count > 0)
            {
                _len += (position - Statistics.Instance.Player.LastPath.Last()).GetLengthXY();
            }

            Statistics.Instance.Player.LastPath.Add(position);
            Statistics.Instance.Player.AddPositionData(position, new Vector(ActualLinearVelocityX, LinearVelocityY), _len, _time);
        }

        public void DebugRender(EditorRenderArgs e)
        {
        }

        public string Killer
        {
            get { return _killer; }
        }

        /// <summary>
        /// Ignored while Immortal, during superpower, or in a damage, fly-damage or defeat state.
        /// Otherwise it raises the ReceiveDamage script, marks the hit for the position event,
        /// enters the damage state and subtracts HealthIncrement. The killer is stored and
        /// FailsCounter increased when the hit leaves the player dead.
        /// </summary>
        public void RecieveDamage(string killer)
        {
            _receivedDamage = false;

            if (Options.Immortal)
            {
                return;
            }

            if (Superpower)
            {
                return;
            }

            if (_controller.CurrentState is PlayerStateDamage || _controller.CurrentState is PlayerStateFlyDamage ||
                _controller.CurrentState is PlayerStateDefeat)
            {
                return;
            }
                        

            if (Options.InternalOptions.ReceiveDamage != null)
            {
                Options.InternalOptions.ReceiveDamage.Rise(Sender);
            }

            _receivedDamage = true;
            _controller.SetDamageState();
            
            EventDataPlayerHealth.Health -= Constants.HealthIncrement;
            if (IsDead())
            {
                _killer = killer;
                SharedData.FailsCounter++;
            }
        }


        /// <summary>
        /// Tests each attack position against a circle of SensorReceiveDamageRadius around
        /// AbsolutePosition plus SensorsOffset, and calls RecieveDamage for each one in range.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataEnemyAttack> e)
        {
            foreach (var attackPosition in e.Data.AttackPositions)
            {
                if ((attackPosition - (AbsolutePosition + Options.InternalOptions.SensorsOffset)).GetLength() < Options.InternalOptions.SensorReceiveDamageRadius)
                {
                    RecieveDamage(e.Data.EnemyName);
                }
            }
        }

        /// <summary>
        /// Unlocks an achievement when a thorn contact leaves the player dead.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataPlayerDamageContact> data)
        {
            RecieveDamage(data.Data.DamageSourceName);

            if (IsDead() && data.Data.Throns)
            {
                PlatformFacade.GameService.UnlockAchievement("sieve");
            }
        }

        /// <summary>
        /// Two circles overlap when the distance between their centres is below the sum of the
        /// radii. Radii of 40 and 60 with centres 90 apart count as a hit.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataEnemyCirlceAttack> data)
        {
            if ((data.Data.Center - AbsolutePosition).GetLength() < Options.InternalOptions.SensorReceiveDamageRadius + data.Data.Radius)
            {
                RecieveDamage(data.Data.DamageSourceName);
            }
        }

        /// <summary>
        /// Looks up a BasicAnimation component by name on the skeleton, or returns null without
        /// one.
        /// </summary>
        public BasicAnimation FindAnimation(string name)
        {
            if (PlayerSkeleton != null)
            {
                return PlayerSkeleton.FindComponent<BasicAnimation>(name);
            }

            return null;
        }

        /// <summary>
        /// Adds HealthIncrement only while health is below 0.99, and plays the pickup sound even at
        /// full health.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataHealthPicked> data)
        {
            if (EventDataPlayerHealth.Health < 0.99)
            {
                EventDataPlayerHealth.Health += Constants.HealthIncrement;
            }
            _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourcePickup);
        }

        /// <summary>
        /// The superpower's velocity scale multiplies horizontal movement in DoUpdate until
        /// deactivation resets it to 1.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataSuperpowerActivated> data)
        {
            Superpower = true;
            VelocityScale = data.Data.VelocityScale;
        }

        public void EventRised(BehaviorEventArgs<EventDataSuperpowerDeactivated> data)
        {
            Superpower = false;
            VelocityScale = 1;
        }

        /// <summary>
        /// Set by the kill script message, so that Respawn moves the player to the nearest tagged
        /// respawn point; other deaths respawn in place.
        /// </summary>
        bool _killedByScript = false;

        public void EventRised(BehaviorEventArgs<EventDataScriptMessage> data)
        {
            switch (data.Data.Message)
            {
                // Flipping direction also moves Position 150 units toward the new facing side.
                case "ScriptMessageSetBackDirection":
                    Options.ReverseDirection = true;
                    Position.x -= 150;
                    return;
                case "ScriptMessageSetFrontDirection":
                    Options.ReverseDirection = false;
                    Position.x += 150;
                    return;
                // Sets health to 0 directly, bypassing the immortality and state checks in
                // RecieveDamage. The killer comes from the first parameter when it is a string,
                // and is script otherwise.
                case "ScriptMessageKillTheHero":
                    _killedByScript = true;
                    _killer = data.Data.GetParameter(0) as string ?? "script";
                    EventDataPlayerHealth.Health = 0;
                    SharedData.FailsCounter++;
                    return;
                case "ScriptMessageDrowned":
                    PlatformFacade.GameService.UnlockAchievement("drowned");
                    return;
                // Resets FailsCounter and caches the finish GUI event, found by name, on first
                // use; the finish sound plays only during that first lookup on a GameScene. The
                // player then goes idle with an immediate controller update, and _finish stops
                // further simulation in Update. Finally the GUI event is raised and motions are
                // unblocked.
                case "ScriptMessageEndLevel":
                    SharedData.FailsCounter = 0;
                    if (_eventFinishLevel == null)
                    {
                        GameScene gameScene = Scene as GameScene;
                        if (gameScene != null)
                        {
                            var evn = gameScene.Gui.EventBus.FirstOrDefault(s => s.Name == this.Options.InternalOptions.FinishLevelGuiScriptName);
                            if (evn != null)
                            {
                                _eventFinishLevel = evn.Event;
                            }

                            _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceFinishLevel);
                        }
                    }
                    _controller.SetState<PlayerStateIdle>();
                    _controller.Update();
                    _finish = true;
                    if (_eventFinishLevel != null)
                    {
                        _eventFinishLevel.Rise(((GameScene) Scene).Gui);
                    }
                    Scene.SetBlockMotions(null);
                    return;
            }
        }

        /// <summary>
        /// Restores start health, grants Immortal and enters the run state. The blink timer in
        /// DoUpdate keeps Immortal for _respawnImmortalTimerPeriod seconds and then clears it.
        /// After a script kill, it moves Sender, joint, body, Position and camera state to the
        /// nearest object tagged _player_respawn_point. It also re-arms RiseDefeat and raises a
        /// timeout refill of 10.
        /// </summary>
        public void Respawn()
        {
            EventDataPlayerHealth.Health = Constants.StartHealth;
            Options.Immortal = true;

            _controller.SetRunState();

            if (_killedByScript)
            {
                _killedByScript = false;
                var respawnPoints = Scene.FindObjectsByTags(new[] { "_player_respawn_point" });
                VisualObject bestPoint = null;
                float bestRange = 1E10f;
                var pos = Sender.AbsolutePosition;

                foreach (var respawnPoint in respawnPoints)
                {
                    var dummy = respawnPoint as VisualObject;
                    if (dummy != null)
                    {
                        float range = (dummy.AbsolutePosition - pos).GetLengthXY();
                        // !(bestRange < range) also accepts equal distances, so the last of
                        // several equally near points wins.
                        if (!(bestRange < range))
                        {
                            bestRange = range;
                            bestPoint = dummy;
                        }
                    }
                }
                if (bestPoint != null)
                {
                    var respawnPoint = bestPoint.AbsolutePosition;
                    Sender.PositionX = respawnPoint.x;
                    Sender.PositionY = respawnPoint.y;

                    _joint.SetPosition(Sender.AbsolutePosition);
                    Sender.PhisicalBody.Position = Sender.AbsolutePosition;

                    Position = Sender.AbsolutePosition;
                    _actualPosition = Position;

                    _actualCameraPositionX = _actualPosition.x + _cameraXOffset;
                    _actualCameraPositionY = _actualPosition.y + Scene.Camera.WatchAfterOffsetY;
                    _actualCameraPositionZ = _cameraZ;
                }
                else
                {
                    Log.Instance.Error("Respawn point not found");
                }
            }

            _respawnImmortalTimer = _respawnImmortalTimerPeriod;
            _risedDefeat = false;
            Scene.BehaviorEventsManager.RiseEvent(new EventDataTimeoutRefill(){Time = 10f});
        }

        /// <summary>
        /// GUI events found by name on first use and cached. The respawn timer counts down from 4
        /// seconds, and _afterTimer is non-null while a delayed after-hit sound is pending.
        /// </summary>
        Event _eventDefeatGui;        
        Event _eventFinishLevel;
        float _respawnImmortalTimer = 0f;
        float _respawnImmortalTimerPeriod = 4f;
        private Timer _afterTimer;
        /// <summary>
        /// Runs once until Respawn clears _risedDefeat. It unlocks an achievement and passes the
        /// killer name as the killer parameter, in Block mode, to the Defeat script and to the GUI
        /// defeat event. That GUI event is looked up by DefeatGuiScriptName and cached.
        /// </summary>
        public void RiseDefeat()
        {
            if (_risedDefeat) return;
            _risedDefeat = true;

            var parameters = new Dictionary<string, object> {{"killer", _killer}};
            GameServiceFacade.FastUnlockAchievement(@"whipped");

            if (Options.InternalOptions.Defeat != null)
            {
                Options.InternalOptions.Defeat.Rise(Sender, parameters, ScriptParametersMode.Block);
            }

            if (_eventDefeatGui == null)
            {
                var gameScene = Scene as GameScene;
                if (gameScene != null)
                {
                    var evn = gameScene.Gui.EventBus.FirstOrDefault(s => s.Name == this.Options.InternalOptions.DefeatGuiScriptName);
                    if (evn != null)
                    {
                        _eventDefeatGui = evn.Event;
                    }
                }
            }

            if (_eventDefeatGui != null)
            {
                _eventDefeatGui.Rise(((GameScene)Scene).Gui, parameters, ScriptParametersMode.Block);
            }
        }

        /// <summary>
        /// Only queues the jump; the next DoUpdate applies the velocity.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataPlayerTramploline> data)
        {
            ForceJump = true;
            ForceJumpVelocity = data.Data.JumpVelocity;
        }

        /// <summary>
        /// Restarts the flash by zeroing _punchTime, but only once 0.5 s have passed since the last
        /// start; UpdatePunch advances the timer.
        /// </summary>
        public void StartPunch()
        {
            if (_punchTime < PunchTimeout)
            {
                return;
            }


            _punchTime = 0;
        }

        /// <summary>
        /// Does nothing while any voice plays or a delayed sound is pending. Otherwise a random
        /// draw either plays the threat sound now or schedules the after-hit sound 0.25 s later.
        /// </summary>
        public void StartThreat()
        {
            if (_controller.SoundController.IsAnyVoicePlaying())
            {
                return;
            }

            if (_afterTimer != null)
            {
                return;
            }

            if (MathF.Random(0, 1) > 0.5f)
            {
                _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceThreat);
            }
           else
            {
                _afterTimer = Timer.StartTimer(Scene, OnAfterTimer, 0.25f);
            }
                
        }

        /// <summary>
        /// Clearing the timer lets StartThreat schedule again.
        /// </summary>
        void OnAfterTimer(object s, EventArgs e)
        {
            _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceAfterHit);
            _afterTimer = null;
        }

        /// <summary>
        /// Reused circle-attack event raised every frame while Superpower is on.
        /// </summary>
        private EventDataPlayerCirlceAttack _eventDataPlayerCirlceAttack = new EventDataPlayerCirlceAttack(string.Empty);
        /// <summary>
        /// Multiplier on horizontal movement, set by the superpower events.
        /// </summary>
        public float VelocityScale = 1;
        #endregion

        #region HACK ONLY

        /// <summary>
        /// Shared health object raised every frame. Load and Respawn reset its Health to
        /// StartHealth.
        /// </summary>
        public EventDataPlayerHealth EventDataPlayerHealth = new EventDataPlayerHealth();

        #endregion

        #region Internal and Private methods

        /// <summary>
        /// Reused list that FillActualVoices fills on each UpdateTalk.
        /// </summary>
        private List<ISoundSource> _sounds = new List<ISoundSource>();
        /// <summary>
        /// Created in Load, and given the smoothed player position in UpdateCamera.
        /// </summary>
        private ICameraLerpController _cameraController;

        #endregion
    }
}
