/*
 * Turns pointer drags around an object into rotation that sets a value on another scene object,
 * reached through IVentilDrivenObject. VentilSharedOptions names that object, numbers this one
 * while the graph is built and hands the number on. On Load, VentilBehavior finds the target and
 * copies its value, limit and Circled flag into the controller. While the player is attached,
 * Motion collects drag angles, AfterMotion treats a release without turning as a tap that returns
 * control, and Update caps, wraps or clamps the angle, rotates the animator and writes Angle /
 * M2PI to the target.
 */
using System.Linq;
using Zaldezo.Helpers;
using Zaldezo.Misc;
using Zaldezo.Players;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Controls
{
    [GenerateBooster]
    public class VentilSharedOptions : PrefabBehaviorOptions<VentilInternalOptions>, IEditorRender, Zaldezo.Scenes.IGraphModifier, Zaldezo.Scenes.IGraphSourcesModifier
    {
        /// <summary>
        /// Number from ProcessGraph. Zero means the graph has not numbered this object, and
        /// GetIndexText then shows nothing.
        /// </summary>
        int _index;
        
        /// <summary>
        /// Target object name; the editor filter offers only objects whose behavior is an
        /// IVentilDrivenObject.
        /// </summary>
        [MoonBehaviorTypeFilter(typeof (IVentilDrivenObject))]
        [MoonTypeEditor("VisualObjectName")]
        public string ObjectToActivate { get; set; }

        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }

        public void EditorRender(EditorRenderArgs e)
        {
			CanvasHelper.RenderConnection(e.Canvas, e.Sender, ObjectToActivate);
        }

        public Zaldezo.Scenes.ModifierPriority GetSourcesModifierProprity()
        {
            return Zaldezo.Scenes.ModifierPriority.WalkPlatforms;
        }

        /// <summary>
        /// Adds the object's absolute position as a graph projection; a Sender that is not a
        /// VisualObject adds nothing.
        /// </summary>
        public void ProcessGraphSources(Zaldezo.Scenes.GraphSourcesModifierArgs e)
        {
            var v = Sender as VisualObject;
            if (v == null)
                return;

            e.AddProjection(v.AbsolutePosition);
        }


        public Zaldezo.Scenes.ModifierPriority GetModifierProprity()
        {
            return Zaldezo.Scenes.ModifierPriority.Buttons;
        }

        /// <summary>
        /// Takes the next value of the builder's shared TriggersIndex counter, so each processed
        /// trigger gets its own number in processing order. The number goes with this object's name
        /// to the target when its options implement ITriggerIndexBehavior, and into NumberText.
        /// </summary>
        public void ProcessGraph(Zaldezo.Scenes.GraphModifierArgs e)
        {
            e.Builder.TriggersIndex++;

            _index = e.Builder.TriggersIndex;

            if (ObjectToActivate != null)
            {
                var visual = e.Scene.FindObjectByName(ObjectToActivate);
                if (visual != null)
                    (visual.BehaviorOptions as ITriggerIndexBehavior)?.SetIndex(e.Scene, ((BasicObject)e.Sender).Name, _index);
            }

            TriggerSharedOptions.UpdateText(InternalOptions.NumberText, _index);
        }

        public string GetIndexText()
        {
            if (_index == 0)
                return string.Empty;

            return $"<p align='center'>{_index}</p>";
        }
    }

    [GenerateBooster]
    public class VentilInternalOptions : PrefabInternalOptions, IAnimatorOptions
    {
        [MoonNativeData(typeof (VentilAnimatorOptions))]
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public VisualObject Animator { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundRotate { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public TextItem NumberText { get; set; }
    }

    [GenerateBooster]
    public class VentilAnimatorOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string Idle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string RotateLeft { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string RotateRight { get; set; }
    }

    public class VentilBehavior : ZaldezoAnimatorBehaviorBase<VentilSharedOptions, VentilInternalOptions, VentilAnimatorOptions>,
        IMotionBehavior,
        IAfterMotionBehavior,
        IPlayerHandlerBehavior,
        ICameraTarget,
        IGameMode
    {
        /// <summary>
        /// Created by InstanciateStateController; holds the Angle, Value, Max and WasRotate shared
        /// with the state classes.
        /// </summary>
        VentilController _controller;
        PlayerHandler _playerHandler;
        /// <summary>
        /// Angle at load; turning more than half of M2PI away from it submits the ventil tutorial.
        /// </summary>
        float _startupAngle;
        IVentilDrivenObject _objectBehaviorToActivate;

        /// <summary>
        /// Pointer point that angle deltas are measured from; null means no drag is in progress. A
        /// Down event sets it, and OnDown and OnOverrideFocusCamera clear it.
        /// </summary>
        Vector? _downPosition;
        /// <summary>
        /// Press point kept unchanged during the drag, so a turn can be told from a tap.
        /// </summary>
        Vector _downCopy;
        /// <summary>
        /// Rotation gathered by Motion since the last Update, which caps it, applies it and sets it
        /// back to zero.
        /// </summary>
        float _angle;
        bool _cirled;
        ISoundSource _rotationSound;

        public override Vector GetMapTextOffset()
        {
            return new Vector(0, -5);
        }

        public override string GetMapText()
        {
            return Options.GetIndexText();
        }

        public override UpdateOrder GetUpdateOrder()
        {
            return UpdateOrder.Ventils;
        }

        protected override StateController InstanciateStateController()
        {
            return _controller = new VentilController(this);
        }

        /// <summary>
        /// InitVentil runs before the target's VentilValue, VentilMax and Circled are read. A value
        /// of 0.5 starts Angle at half of M2PI. Without a target the controller keeps its defaults,
        /// and Update stops after the base call.
        /// </summary>
        public override void Load(LoadArgs e)
        {
            base.Load(e);

            _rotationSound = Moon.Framework.Objects.Behaviors.States.SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundRotate);

            if (Options.ObjectToActivate != null)
            {
                var visual = Scene.FindObjectByName(Options.ObjectToActivate);
                if (visual != null)
                    _objectBehaviorToActivate = visual.BehaviorInstance as IVentilDrivenObject;
                else
                    _objectBehaviorToActivate = null;

                if (_objectBehaviorToActivate != null)
                {
                    _objectBehaviorToActivate.InitVentil();

                    _controller.Value = _objectBehaviorToActivate.VentilValue;
                    _controller.Angle = _startupAngle = _controller.Value * MathF.M2PI;
                    _controller.Max = _objectBehaviorToActivate.VentilMax;

                    _cirled = _objectBehaviorToActivate.Circled;
                }
            }

            _playerHandler = new PlayerHandler(this, Sender, null, GameModeButtons.ExitMode);
            _playerHandler.ClickOffset = new Vector(0, 150);
        }

        /// <summary>
        /// Camera focus points: the target's focus positions followed by this object's own
        /// position, or only its own position when there is no target.
        /// </summary>
        public Vector[] GetPositions()
        {
            if (_objectBehaviorToActivate == null)
                return new[] { Sender.AbsolutePosition };

            return new System.Collections.Generic.List<Vector>(_objectBehaviorToActivate.GetFocusPositions())
            {
                Sender.AbsolutePosition
            }.ToArray();
        }

        public bool IsMoving
        {
            get { return false; }
        }


        /// <summary>
        /// A positive angle selects the right rotate states for the controller and the player; zero
        /// or negative selects the left ones.
        /// </summary>
        public void HandleRotation(float angle)
        {
            if (angle > 0)
            {
                _controller.SetState<VentilRotateRight>();
                SceneGraphBehavior.Zaldezo.SetState<ZaldezoVentilRotateRight>();

            }
            else
            {
                _controller.SetState<VentilRotateLeft>();
                SceneGraphBehavior.Zaldezo.SetState<ZaldezoVentilRotateLeft>();
            }
        }

        public bool IsPlayerHandled()
        {
            return _playerHandler.PlayerHandled;
        }

        public void Motion(MotionArgs e)
        {
            if (!_playerHandler.PlayerHandled)
                return;

            if (!SceneGraphBehavior.Zaldezo.IsEnabled)
                return;

            // A press clears WasRotate and starts the drag from this point.
            if (e.MotionInfo.Type == MotionType.Down)
            {
                _controller.WasRotate = false;
                _downPosition = _downCopy = e.MotionInfo.PositionScene;
            }
            else if (e.MotionInfo.Type == MotionType.Move && _downPosition != null)
            {
                // Angles are measured around a center offset by (0, 125) from the object's
                // position.
                var center = Sender.AbsolutePosition + new Vector(0, 125);
                var down = _downPosition.Value - center;
                var pointer = e.MotionInfo.PositionScene - center;

                // Within 25 units of the center the angle swings wildly, so the drag origin just
                // follows the pointer and nothing is added.
                if (pointer.GetLengthXY() < 25)
                {
                    _downPosition = e.MotionInfo.PositionScene;
                    return;
                }

                var angleDelta = Vector.GetAngleXY(down, pointer);
                // Once the pointer is more than 20 units from the press point, the gesture counts
                // as a turn, and the release will not act as a tap.
                if (!Vector.EqualXY(_downCopy, e.MotionInfo.PositionScene, 20.0f))
                    _controller.WasRotate = true;

                // The origin moves with each step, so deltas are incremental. The object turns by
                // half the pointer's angle with the opposite sign: a sweep of 0.2 rad changes
                // _angle by −0.1.
                if (MathF.Abs(angleDelta) > 1e-08f)
                {
                    _downPosition = e.MotionInfo.PositionScene;
                    _angle -= angleDelta * 0.5f;
                }
            }
        }

        public void AfterMotion(MotionArgs e)
        {
            if (!_playerHandler.PlayerHandled)
                return;

            if (!SceneGraphBehavior.Zaldezo.IsEnabled)
                return;

            // A release is a tap when a drag had started, no turn happened and the player can go
            // to the released point; control then returns to the player with that point.
            if (e.MotionInfo.Type == MotionType.Up && _downPosition != null && !_controller.WasRotate && SceneGraphBehavior.Zaldezo.CanGo(e.MotionInfo.PositionScene))
                _playerHandler.ReturnPlayerControl(e.MotionInfo.PositionScene);
        }

        public override void Update(UpdateArgs e)
        {
            base.Update(e);

            if (_objectBehaviorToActivate == null)
                return;

            // Caps the speed at half of M2PI per time unit: with e.Time 0.1, _angle is limited to
            // ±0.05 × M2PI. A zero frame time skips the cap.
            if (e.Time > 1e-08f)
            {
                var speed = _angle / e.Time;

                const float maxSpeed = MathF.M2PI * 0.5f;

                if (MathF.Abs(speed) > maxSpeed)
                {
                    if (speed > 0)
                        _angle = maxSpeed * e.Time;
                    else
                        _angle = -maxSpeed * e.Time;
                }
            }

            _controller.Angle += _angle;
            _angle = 0;

            if (MathF.Abs(_controller.Angle - _startupAngle) > MathF.M2PI * 0.5f)
                SubmitTutorial(TutorialType.Ventil);

            // While attached, the tap tutorial is submitted and the ventil hint is shown at offset
            // (0, 100); otherwise the tap hint is shown.
            if (_playerHandler.PlayerHandled)
            {
                SubmitTutorial(TutorialType.Tap);
                UpdateTutorial(SceneGraphBehavior.Zaldezo, new Vector(0, 100), TutorialType.Ventil, false);
            }
            else
            {
                UpdateTutorial(SceneGraphBehavior.Zaldezo, Vector.Empty, TutorialType.Tap, false);
            }

            // The range is 0 to Max × M2PI. A circled target wraps, so with Max 2 an angle of −0.5
            // becomes 2 × M2PI − 0.5; any other target clamps to the ends.
            if (_cirled)
            {
                if (_controller.Angle < 0)
                    while (_controller.Angle < 0)
                        _controller.Angle += _controller.Max * MathF.M2PI;

                while (_controller.Angle > _controller.Max * MathF.M2PI)
                    _controller.Angle -= _controller.Max * MathF.M2PI;
            }
            else
            {
                if (_controller.Angle < 0)
                    _controller.Angle = 0;

                if (_controller.Angle > _controller.Max * MathF.M2PI)
                    _controller.Angle = _controller.Max * MathF.M2PI;
            }


            Options.InternalOptions.Animator.Rotation = _controller.Angle;
            Options.InternalOptions.Animator.ImmediateRiseTransformChanged();

            // Value counts whole M2PI turns, so it lies between 0 and Max.
            _controller.Value = _controller.Angle / MathF.M2PI;

            if (SceneGraphBehavior.Zaldezo != null && _playerHandler.PlayerHandled)
                SceneGraphBehavior.Zaldezo.SetVentilAngle(_controller.Angle / 0.25f);

            // Changes under 0.001 are not sent, so the sound starts and the target updates only on
            // a real change.
            if (MathF.Equal(_objectBehaviorToActivate.VentilValue, _controller.Value, 0.001f))
                return;

            if (!_rotationSound.IsPlaying)
                _rotationSound.Play();

            _objectBehaviorToActivate.VentilValue = _controller.Value;
        }

        public IInputEnabler InputEnabler
        {
            get { return SceneGraphBehavior.Zaldezo; }
        }

        /// <summary>
        /// Clears the drag so a camera change does not turn the object, then runs the callback if
        /// there is one.
        /// </summary>
        public void OnOverrideFocusCamera(System.Action callback)
        {
            _downPosition = null;
            callback?.Invoke();
        }

        public void OnHandlePlayerState()
        {
            SceneGraphBehavior.Zaldezo.SetState<ZaldezoVentilIdle>();
        }

        /// <summary>
        /// Move events are ignored until the next Down sets a new origin.
        /// </summary>
        public void OnDown()
        {
            _downPosition = null;
        }

        /// <summary>
        /// Player interaction is off while in game mode; ExitGameMode and Pause turn it back on and
        /// Resume turns it off again.
        /// </summary>
        public void EnterGameMode()
        {
            SceneGraphBehavior.Zaldezo.Sender.UserInteractions = false;
        }

        public void ExitGameMode()
        {
            SceneGraphBehavior.Zaldezo.Sender.UserInteractions = true;
        }

        public int GetExitIndex()
        {
            return 0;
        }

        public int GetActionIndex()
        {
            return 0;
        }

        public void Exit()
        {
            _playerHandler.ReturnPlayerControl();
        }

        public int Action()
        {
            return 0;
        }

        public void Pause()
        {
            SceneGraphBehavior.Zaldezo.Sender.UserInteractions = true;
            // Pause raises the game-mode event with no buttons, and Resume raises it again with
            // the exit button.
            Scene.BehaviorEventsManager.RiseEvent(new EventDataEnterGameMode {Buttons = GameModeButtons.None});
        }

        public void Resume()
        {
            Scene.BehaviorEventsManager.RiseEvent(new EventDataEnterGameMode {Buttons = GameModeButtons.ExitMode});
            SceneGraphBehavior.Zaldezo.Sender.UserInteractions = false;
        }

        public bool AllowExitWithMove()
        {
            return true;
        }

        public bool AllowTapTutorial
        {
            get
            {
                return false;
            }
        }
        BasicScene IPlayerHandlerBehavior.Scene { get { return Scene; } }
    }
}
