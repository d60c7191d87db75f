/*
 * Drives an on-screen touch joystick. On Load it registers itself as the scene graph's Gamepad,
 * takes the background and stick controls from its options, and starts hidden and disabled. Motion
 * runs only while Enabled and while the player has control. A Move inside Radius of the control's
 * centre captures the touch and turns off camera touch input. Later Drags set Direction from the
 * offset, with a length of at most 1, and move the stick to match. MultiMove and disabling both
 * release the touch and give input back to the camera.
 */
using System;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.InputController;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Gui
{
    public class GamepadBehavior : ZaldezoPrefabBehaviorBase<GamepadBehaviorSharedOptions>, IGamepadBehavior, IMotionBehavior
    {
        private VisualControl _background;
        /// <summary>
        /// Stick is moved relative to the pad and is null-checked at every use, so a pad without
        /// one still produces Direction.
        /// </summary>
        private VisualControl _stick;
        private bool _enabled;
        private IInputTouchDelegate _prevDelegate;
        /// <summary>
        /// Pad centre in absolute coordinates, read on Load and read again on every Motion call.
        /// </summary>
        private float _initPosX;
        private float _initPosY;
        private float _initPosZ;
        /// <summary>
        /// Centre at the moment of capture; null means no touch is held, and only a non-null value
        /// lets Drag events update Direction.
        /// </summary>
        private Vector? _handledPosition;
        /// <summary>
        /// Copied into e.Handled on each Motion call; once a capture sets it, it stays true until
        /// MultiMove or disabling clears it.
        /// </summary>
        private bool _handled;

        public override void Load(LoadArgs e)
        {
            base.Load(e);

            _background = this.Options.InternalOptions.Background;
            _stick = this.Options.InternalOptions.Stick;

            this.SceneGraphBehavior.Gamepad = this;

            _initPosX = this.Sender.AbsolutePosition.x;
            _initPosY = this.Sender.AbsolutePosition.y;
            _initPosZ = this.Sender.AbsolutePosition.z;

            // Starts hidden and disabled, so a later Enabled = true shows the pad.
            this.Sender.Visible = false;
            _enabled = false;
        }

        public void MoveToBackground()
        {
        }

        public void MoveToForeground()
        {
        }

        public void Display()
        {
            this.Sender.Visible = true;
        }

        public void Hide()
        {
            this.Sender.Visible = false;
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Only a real change has any effect, so setting the same value again does not
                // reset the direction or the stick.
                if (_enabled != value)
                {
                    _enabled = value;
                    if (_enabled)
                    {
                        // Enabling recentres the stick and clears any old capture, so the pad
                        // starts at rest.
                        if (_stick != null)
                        {
                            _stick.PositionX = 0;
                            _stick.PositionY = 0;
                            _stick.ImmediateRiseTransformChanged();
                        }

                        this.Direction = Vector.Empty;
                        _handledPosition = null;

                        this.Display();
                    }
                    else
                    {
                        this.Direction = Vector.Empty;
                        _handledPosition = null;
                        _handled = false;
                        // Motion may have switched camera touch input off while holding a touch,
                        // so disabling switches it back on.
                        this.SceneGraphBehavior.CameraController.TouchController.InputEnabled = true;

                        this.Hide();
                    }
                }
            }
        }

        public Vector Direction { get; set; }

        public void Motion(MotionArgs e)
        {
            if (!this.Enabled)
            {
                return;
            }

            if (!this.SceneGraphBehavior.SharedData.PlayerControl)
            {
                return;
            }

            // Reading the centre again each time lets capture follow the pad if it has moved.
            _initPosX = this.Sender.AbsolutePosition.x;
            _initPosY = this.Sender.AbsolutePosition.y;
            _initPosZ = this.Sender.AbsolutePosition.z;

            if (e.MotionInfo.Type == MotionType.Move)
            {
                // Planar distance from the touch to the centre; for example, centre (100,100) and
                // touch (130,140) give 50, which is captured when Radius is 60.
                var distance =
                    (e.MotionInfo.PositionGuiScene - new Vector(_initPosX, _initPosY)).GetLengthXY();
                if (distance < this.Options.InternalOptions.Radius)
                {
                    _handled = true;
                    this.SceneGraphBehavior.CameraController.TouchController.InputEnabled = false;
                    _handledPosition = new Vector(_initPosX, _initPosY);

                    if (_stick != null)
                    {
                        _stick.PositionX = 0;
                        _stick.PositionY = 0;
                        _stick.ImmediateRiseTransformChanged();
                    }

                    this.Sender.ImmediateRiseTransformChanged();
                }
                else
                {
                    // A move outside the radius keeps the camera in control but leaves any earlier
                    // _handledPosition set.
                    this.SceneGraphBehavior.CameraController.TouchController.InputEnabled = true;
                }
            }

            if (_handledPosition.HasValue)
            {
                if (e.MotionInfo.Type == MotionType.Drag)
                {
                    var touchPosition = e.MotionInfo.PositionGuiScene;

                    // Offset times Sensivity; for example, offset (20,-10) with Sensivity 0.02
                    // gives (0.4,-0.2), while offset (100,0) gives (2,0), which is normalized to
                    // (1,0).
                    this.Direction = (touchPosition - _handledPosition.Value) *
                                                           this.Options.InternalOptions.Sensivity;

                    if (this.Direction.GetLength() > 1)
                    {
                        this.Direction = this.Direction.Normalize();
                    }

                    if (_stick != null)
                    {
                        // Full deflection moves the stick 50 units from the centre, so (1,0) puts
                        // it at (50,0).
                        _stick.PositionX = this.Direction.x * (50.0f);
                        _stick.PositionY = this.Direction.y * (50.0f);
                        _stick.ImmediateRiseTransformChanged();
                    }
                }


                _handled = true;
            }
            else
            {
                this.SceneGraphBehavior.CameraController.TouchController.InputEnabled = true;
            }

            // Set before the MultiMove check, so the event that releases the touch is still
            // reported as handled.
            e.Handled = _handled;

            // A multi-touch event releases the held touch, centres the stick and gives input back
            // to the camera.
            if (e.MotionInfo.Type == MotionType.MultiMove)
            {
                _handledPosition = null;
                this.Direction = Vector.Empty;

                if (_stick != null)
                {
                    _stick.PositionX = 0;
                    _stick.PositionY = 0;
                    _stick.ImmediateRiseTransformChanged();
                }

                this.Sender.ImmediateRiseTransformChanged();

                this.SceneGraphBehavior.CameraController.TouchController.InputEnabled = true;

                _handled = false;
            }
        }
    }
}
