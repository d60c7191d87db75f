/*
 * Drives two claws from hand tracking, a gamepad or a mouse, and counts killed fish. Load finds
 * the named splines, the "blood" emitter and the "score" text among the prefab items, builds both
 * claws and registers the object for EventDataKillFish. Each Update turns input into claw
 * positions and rotations, then updates both claws. Every kill event raises the score and plays
 * the blood emitter where the fish broke.
 */
using System;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Resources;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Physics.Portable;
using Moon.Framework.Platform.Input;

namespace StandartBehaviors.Realsense
{
    public class PlayerBehavior : PrefabBehavior<PlayerBehaviorSharedOptions>, ILoadBehavior, IUpdateBehavior, IBehaviorEventListener<EventDataKillFish>
    {
        private Claw _left;

        private Claw _right;

        private ParticlesEmitter _emmiterBlood;

        /// <summary>
        /// Gamepad-driven claw positions, moved by offsets each frame; Load starts them at each
        /// claw's joint position.
        /// </summary>
        private Vector _positionLeft = Vector.Empty;

        private Vector _positionRight = Vector.Empty;

        /// <summary>
        /// Right mouse button state from the previous frame, used to catch the moment it goes down.
        /// </summary>
        private bool _rightTapState = false;

        private float _velocity = 500;

        private float _velocityMul = 5;

        /// <summary>
        /// Which claw the mouse moves; false at start, so the right claw follows the mouse first.
        /// </summary>
        private bool useLeft = false;

        public void Load(LoadArgs e)
        {
            var splines = PrefabContext.PrefabItems.OfType<Spline>();
            _emmiterBlood = PrefabContext.PrefabItems.OfType<ParticlesEmitter>().FirstOrDefault(em => em.Name == "blood");
            var toCentralSpline = splines.FirstOrDefault(s => s.Name == "left");
            var fromCentralSpline = splines.FirstOrDefault(s => s.Name == "right");
            var left0 = splines.FirstOrDefault(s => s.Name == "leftFinger0");
            var left1 = splines.FirstOrDefault(s => s.Name == "leftFinger1");
            var right0 = splines.FirstOrDefault(s => s.Name == "rightFinger0");
            var right1 = splines.FirstOrDefault(s => s.Name == "rightFinger1");

            _left = new Claw(toCentralSpline, left0, left1, Options.InternalOptions.SegmentImage, true);
            _right = new Claw(fromCentralSpline, right0, right1, Options.InternalOptions.SegmentImage, false);
            _positionLeft = _left.Joint.GetPosition();
            _positionRight = _right.Joint.GetPosition();

            _scoreText = PrefabContext.PrefabItems.OfType<TextItem>().FirstOrDefault(t => t.Name == "score");

            // Registered after the score text and emitter are found, since EventRised uses both.
            Scene.BehaviorEventsManager.AddEventListener(this);
        }

        public void Update(UpdateArgs e)
        {
            ProcessInput(e.Time);
            UpdateView();
        }

        /// <summary>
        /// Converts a viewport point to scene coordinates at the depth the scene origin projects
        /// to; without a camera the value comes back unchanged.
        /// </summary>
        public Vector TransformToSceneCoords(Vector value)
        {
            var camera = Scene.ApplyedCamera;
            if (camera == null)
            {
                return value;
            }

            value.z = camera.SceneToViewPort(Vector.Empty).z;
            return camera.ViewPortToScene(value);
        }

        /// <summary>
        /// Only one input source is used per frame, in order hands, gamepad, mouse, and nothing
        /// happens without a camera.
        /// </summary>
        public void ProcessInput(float time)
        {
            var camera = Scene.ApplyedCamera;
            if (camera == null)
            {
                return;
            }

            if (PlatformFacade.Hands != null)
            {
                var left0 = PlatformFacade.Hands.GetLeft().GetMarker(HandMarkers.Markpoint0);
                var left1 = PlatformFacade.Hands.GetLeft().GetMarker(HandMarkers.Markpoint1);
                var left2 = PlatformFacade.Hands.GetLeft().GetMarker(HandMarkers.Markpoint2);

                var right0 = PlatformFacade.Hands.GetRight().GetMarker(HandMarkers.Markpoint0);
                var right1 = PlatformFacade.Hands.GetRight().GetMarker(HandMarkers.Markpoint1);
                var right2 = PlatformFacade.Hands.GetRight().GetMarker(HandMarkers.Markpoint2);

                // A hand counts as pinched when markers 1 and 2 are under 0.1 apart in XY; pinched
                // gives rotation -PI/8 and open PI/2, the same values as the gamepad's closed and
                // open.
                var leftPinch = (left1 - left2).GetLengthXY() < 0.1f;
                var rightPinch = (right1 - right2).GetLengthXY() < 0.1f;

                var leftRot = leftPinch ? -(float)(Math.PI / 8) : (float)(Math.PI / 2);
                var rightRot = rightPinch ? -(float)(Math.PI / 8) : (float)(Math.PI / 2);

                // Marker 0 is scaled by the viewport width and height, then converted to scene
                // coordinates.
                _left.SetPosition(TransformToSceneCoords(left0 * new Vector(camera.ViewPortWidth, camera.ViewPortHeight, 1)), Vector.Empty, Vector.Empty, leftRot);
                _right.SetPosition(TransformToSceneCoords(right0 * new Vector(camera.ViewPortWidth, camera.ViewPortHeight, 1)), Vector.Empty, Vector.Empty, rightRot);
                return;
            }

            if (PlatformFacade.Gamepad != null)
            {
                // Holding L or R multiplies that claw's speed by 5; with axis 1, time 0.02 and
                // velocity 500 a claw moves 10 units per frame, or 50 with the button held.
                var leftMul = PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.L) ? _velocityMul : 1;
                var rightMul = PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.R) ? _velocityMul : 1;
                var leftClosed = PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.F);
                var rightClosed = PlatformFacade.Gamepad.IsKeyPressed(GamepadKeys.G);
                var leftRot = leftClosed ? -(float)(Math.PI / 8) : (float)(Math.PI / 2);
                var rightRot = rightClosed ? -(float)(Math.PI / 8) : (float)(Math.PI / 2);
                var leftX = PlatformFacade.Gamepad.GetAxis(GamepadAxis.LeftX);
                var leftY = PlatformFacade.Gamepad.GetAxis(GamepadAxis.LeftY);
                var rightX = PlatformFacade.Gamepad.GetAxis(GamepadAxis.RightX);
                var righttY = PlatformFacade.Gamepad.GetAxis(GamepadAxis.RightY);
                _positionLeft.x += leftX * _velocity * time * leftMul;
                _positionLeft.y += leftY * _velocity * time * leftMul;
                _positionRight.x += rightX * _velocity * time * rightMul;
                _positionRight.y += righttY * _velocity * time * rightMul;

                _left.SetPosition(_positionLeft, Vector.Empty, Vector.Empty, leftRot);
                _right.SetPosition(_positionRight, Vector.Empty, Vector.Empty, rightRot);
                return;
            }

            if (PlatformFacade.Mouse != null)
            {
                var leftPresed = PlatformFacade.Mouse.IsKeyPressed(MouseButton.Left);
                var rightPresed = PlatformFacade.Mouse.IsKeyPressed(MouseButton.Right);
                var rot = leftPresed ? 0f : (float)(Math.PI / 2);
                var pos = PlatformFacade.Mouse.GetPosition();
                // Only the change from released to pressed flips useLeft, so holding the right
                // button toggles once.
                if (_rightTapState != rightPresed)
                {
                    if (rightPresed)
                    {
                        useLeft = !useLeft;
                    }
                }

                if (useLeft)
                {
                    _left.SetPosition(TransformToSceneCoords(pos), Vector.Empty, Vector.Empty, rot);
                }
                else
                {
                    _right.SetPosition(TransformToSceneCoords(pos), Vector.Empty, Vector.Empty, rot);
                }

                _rightTapState = rightPresed;
            }
        }

        public void UpdateView()
        {
            _left.NullSafe().Update();
            _right.NullSafe().Update();
        }

        private int _score;

        private TextItem _scoreText;

        /// <summary>
        /// Runs once per fish kill event, updating the score text and restarting the blood emitter
        /// at the event's break position.
        /// </summary>
        public void EventRised(BehaviorEventArgs<EventDataKillFish> data)
        {
            _score++;
            _scoreText.Text = _score.ToString();
            _scoreText.RiseChanged();

            _emmiterBlood.AbsolutePosition = data.Data.Position;
            _emmiterBlood.Restart();
        }
    }
}
