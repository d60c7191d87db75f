/*
 * Moves a lift along a named spline in the scene, either automatically toward and with the player
 * or manually through enabling or InitVentil. Load builds a LiftPath, snaps the lift to its
 * starting node, creates the sounds and picks a move controller with either the auto or the manual
 * state set. The LiftController made in the base hook plays the lift's animation states. Each
 * Update runs the move states first, then the animation controller, advances the path and copies
 * its position onto the object, then redraws the fading arrow mesh. The states call back into this
 * class for player checks, sounds and the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaldezo.Common;
using Zaldezo.Misc;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Rendering;
using Moon.Framework.Script.NativeExecutor;

namespace Zaldezo.Controls
{
    public class SmartLiftBehavior : LiftBehaviorBase, ITriggerCallback, IVentilDrivenObject, IFiguresTarget
    {
        /// <summary>
        /// Figure codes shown on the map. SetCodes replaces the whole array, and MapFigures returns
        /// it unchanged.
        /// </summary>
        private int[] _codes = Constants.EmptyMapFigures;
        /// <summary>
        /// Reused quad buffer, cleared and refilled on every arrow update before being copied into
        /// the arrow mesh.
        /// </summary>
        private List<RenderVertexModel> quads = new List<RenderVertexModel>();
        /// <summary>
        /// Animation time for the arrow quads; it grows by the frame time on every visible arrow
        /// update and is never reset.
        /// </summary>
        private float _arrowsTime;
        /// <summary>
        /// Arrow opacity, kept in 0..1 by Saturate. _arrowsV is its rate of +4 or -4 per second, so
        /// a full fade in or out takes a quarter second.
        /// </summary>
        private float _arrowsA;
        private float _arrowsV;
        /// <summary>
        /// Absolute position of each path node, filled in Load. It stays null when no spline was
        /// found.
        /// </summary>
        private Vector[] _positions;

        /// <summary>
        /// Move-state controller, built in Load from either the manual or the auto state set.
        /// </summary>
        private SmartLiftMoveController _moveController;

        /// <summary>
        /// Animation state controller, assigned when the base class calls
        /// InstanciateStateController.
        /// </summary>
        public LiftController LiftController;

        /// <summary>
        /// Null when Options.Path names no spline object; Update then returns at once.
        /// </summary>
        public LiftPath Path;

        public ISoundSource MoveSound;
        public ISoundSource StartSound;
        public ISoundSource FinishSound;

        public override string GetMapText()
        {
            return Options.GetIndexText();
        }

        /// <summary>
        /// Map text sits 15 units above the lift, the same height the figure offsets use.
        /// </summary>
        public override Vector GetMapTextOffset()
        {
            return new Vector(0f, 15f);
        }

        public void SetCodes(int[] codes)
        {
            _codes = codes;
        }

        public override int[] MapFigures()
        {
            return _codes;
        }

        public override Vector[] MapFiguresOffset()
        {
            // Centers up to three figures 15 units up, 20 apart. For example, two figures sit at x
            // -10 and 10. Any other count gets all-zero offsets.
            switch (_codes.Length)
            {
                default:
                    return new Vector[_codes.Length];
                case 1:
                    return new Vector[] { new Vector(0f, 15f) };
                case 2:
                    return new Vector[] { new Vector(-10f, 15f), new Vector(10f, 15f) };
                case 3:
                    return new Vector[] { new Vector(-20f, 15f), new Vector(0f, 15f), new Vector(20f, 15f) };
            }
        }

        public override int GetMapComponentIndex()
        {
            if (!Options.InternalOptions.Manual)
            {
                return 0;
            }
            return 1;
        }

        public override bool IsMoving
        {
            get
            {
                // True only while the animation controller is in LiftStateMove, which the move
                // states set on every update.
                return LiftController.CurrentState is LiftStateMove;
            }
        }

        public override UpdateOrder GetUpdateOrder()
        {
            return UpdateOrder.Lifts;
        }

        protected override StateController InstanciateStateController()
        {
            // The new controller is kept in LiftController as well as returned to the base.
            return (LiftController = new LiftController(this));
        }

        /// <summary>
        /// Reads the Manual flag at call time, which is when Load calls it.
        /// </summary>
        protected virtual SmartLiftMoveController InstanciateMoveController()
        {
            if (Options.InternalOptions.Manual)
            {
                return InstanciateManualMoveController();
            }
            return InstanciateAutoController();
        }

        /// <summary>
        /// The auto set also registers both manual states so that InitVentil can later switch an
        /// auto lift into ManualLiftIdle. The start state depends on Enabled at creation: an
        /// enabled lift heads toward the player, and a disabled one waits.
        /// </summary>
        protected SmartLiftMoveController InstanciateAutoController()
        {
            SmartLiftMoveController smartLiftMoveController = new SmartLiftMoveController(this);
            smartLiftMoveController.AddState<SmartLiftWaitIdle>();
            smartLiftMoveController.AddState<SmartLiftMoveToPlayer>();
            smartLiftMoveController.AddState<SmartLiftMoveNext>();
            smartLiftMoveController.AddState<SmartLiftWaitNextMove>();
            smartLiftMoveController.AddState<SmartLiftStartWait>();
            smartLiftMoveController.AddState<ManualLiftIdle>();
            smartLiftMoveController.AddState<ManualLiftMoveNext>();
            if (Enabled)
            {
                smartLiftMoveController.SetState<SmartLiftMoveToPlayer>(0f);
            }
            else
            {
                smartLiftMoveController.SetState<SmartLiftWaitIdle>(0f);
            }
            return smartLiftMoveController;
        }

        public override void HandleEnabledChanged(bool value)
        {
            // The base handler runs first, then the animation controller plays the transition that
            // matches the new value.
            base.HandleEnabledChanged(value);
            if (value)
            {
                LiftController.SetState<LiftStateDisabledToEnabled>(0f);
                return;
            }
            LiftController.SetState<LiftStateEnabledToDisabled>(0f);
        }

        /// <summary>
        /// Manual lifts know only the two manual states and start idle.
        /// </summary>
        protected SmartLiftMoveController InstanciateManualMoveController()
        {
            SmartLiftMoveController smartLiftMoveController = new SmartLiftMoveController(this);
            smartLiftMoveController.AddState<ManualLiftIdle>();
            smartLiftMoveController.AddState<ManualLiftMoveNext>();
            smartLiftMoveController.SetState<ManualLiftIdle>(0f);
            return smartLiftMoveController;
        }

        public override void Load(LoadArgs e)
        {
            base.Load(e);
            // The arrow child is extracted here; UpdateArrowsMesh later fills it with quads built
            // from the path.
            if (Options.InternalOptions.Arrow != null)
            {
                ExtractChild(Options.InternalOptions.Arrow);
            }
            Spline spline = null;
            Matrix treansform = Matrix.Identity;
            // The path is found by object name. An empty name, a missing object or an object that
            // is not a Spline leaves spline null and the lift without a path.
            if (!string.IsNullOrEmpty(Options.Path))
            {
                spline = (Scene.FindObjectByName(Options.Path) as Spline);
                if (spline != null)
                {
                    treansform = spline.GetFullTransform(true);
                }
            }
            if (spline != null)
            {
                // The path keeps the lift's current z. Actual, target and start distances all
                // begin at the node picked by Options.Index, which must index an existing node, so
                // the lift starts at rest there.
                Path = new LiftPath(spline, treansform, Sender.AbsolutePosition.z);
                Path.ActualDistance = (Path.TargetDistance = (Path.StartDistance = Path.Nodes[Options.Index].Distance));
                Sender.AbsolutePosition = Path.GetNodePosition(Path.Nodes[Options.Index]);
                if (Options.InternalOptions.Particles != null)
                {
                    // Every particle emitter directly under the particles object follows the same
                    // spline.
                    foreach (ParticlesEmitter emitter in Options.InternalOptions.Particles.Childs.OfType<ParticlesEmitter>())
                    {
                        emitter.Path = spline;
                    }
                }
                _positions = new Vector[Path.Nodes.Count];
                for (int i = 0; i < Path.Nodes.Count; i++)
                {
                    _positions[i] = Path.GetNodePosition(Path.Nodes[i]);
                }
            }
            // Sounds are created even when there is no path.
            StartSound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundStart);
            FinishSound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundFinish);
            MoveSound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundMove);
            // Manual lifts are forced disabled before their move controller is built.
            if (Options.InternalOptions.Manual)
            {
                Options.Enabled = false;
            }
            _moveController = InstanciateMoveController();
            // When the animator is a visual control, taps on it, with interaction allowed up its
            // parents, go to DownHandler.
            VisualControl visualControl = Options.InternalOptions.Animator as VisualControl;
            if (visualControl != null)
            {
                visualControl.AllowUserInteractionsForParents();
                visualControl.DownHandler = new Action<VisualControl, MotionData>(DownHandler);
            }
        }

        private void DownHandler(VisualControl visualControl, MotionData motionData)
        {
            // With no player aboard, a tap leaves game mode if needed and walks the player to the
            // lift. With a player aboard, the player walks to the tapped scene point instead.
            if (!PlayerOnLift())
            {
                ExitGameModeIfNeeded();
                SceneGraphBehavior.ActualPlayer.MoveToPosition(Sender.AbsolutePosition, Vector.Empty);
            }
            else
            {
                SceneGraphBehavior.ActualPlayer.MoveToPosition(motionData.PositionScene, Vector.Empty);
            }
        }

        public override void Update(UpdateArgs e)
        {
            if (Path == null)
            {
                return;
            }
            // The tap tutorial stays up while the lift is enabled and is submitted once a player
            // is on the lift.
            if(Options.Enabled)
                UpdateTutorial(null, Vector.Empty, TutorialType.Tap, false);
            if (PlayerOnLift())
            {
                SubmitTutorial(TutorialType.Tap);
            }
            // The move controller gets this frame's time before its states read it through
            // Controller.Time. The order that follows matters: states choose the animation state
            // and path target, the animation controller runs, the path advances, and only then is
            // the object placed at the path position.
            _moveController.Time = e.Time;
            _moveController.Update();
            LiftController.Update();
            Path.Update(e.Time);
            base.Update(e);
            Sender.AbsolutePosition = Path.GetActualPosition();
            Sender.ImmediateRiseTransformChanged();
            Options.HandleNodesConnection(SceneGraph);
            UpdateArrowsMesh(e.Time);
        }

        public void UpdateArrowsMesh(float time)
        {
            Mesh2D arrow = Options.InternalOptions.Arrow;
            if (arrow == null)
            {
                return;
            }
            // Manual lifts hide the arrows entirely.
            if (Options.InternalOptions.Manual)
            {
                arrow.Visible = false;
                return;
            }
            arrow.Visible = true;
            // Arrows fade out while someone is aboard or the lift is disabled, and fade in
            // otherwise. At 60 frames per second each frame moves alpha by about 0.067.
            if (PlayerOnLift() || !Options.Enabled)
            {
                _arrowsV = -4f;
            }
            else
            {
                _arrowsV = 4f;
            }
            _arrowsA += _arrowsV * time;
            _arrowsA = MathF.Saturate(_arrowsA);
            arrow.Transform.PositionX = 0f;
            arrow.Transform.PositionY = 0f;
            arrow.ColorA = _arrowsA;
            quads.Clear();
            // Quads are built 35 units above the floor from the running arrow time. The manual
            // flag passed is always false here, because manual lifts returned above. Indices are
            // generated to match the quad count.
            int distFromFloor = 35;
            Path.AddArrowsMeshQuads(0f, distFromFloor, Options.InternalOptions.Manual, _arrowsTime, quads);
            arrow.SetMeshData(quads.ToArray(), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices(quads.Count));
            arrow.ImmediateRiseTransformChanged();
            _arrowsTime += time;
        }

        /// <summary>
        /// True if any player's node is among the lift's nodes, whether the player is moving or
        /// not.
        /// </summary>
        public bool PlayerOnLift()
        {
            foreach (IZaldezoPlayerBehavior player in SceneGraphBehavior.Players)
            {
                if (player != null)
                {
                    SceneGraphNode playerNode = player.PlayerNode;
                    if (Options.Nodes.Contains(playerNode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like PlayerOnLift, but the player must also be standing still and enabled;
        /// SmartLiftMoveNext uses it to decide whether the camera follows.
        /// </summary>
        public bool ActivePlayerStayOnLift()
        {
            foreach (IZaldezoPlayerBehavior player in SceneGraphBehavior.Players)
            {
                if (player != null && !player.IsMoving)
                {
                    SceneGraphNode playerNode = player.PlayerNode;
                    if (Options.Nodes.Contains(playerNode) && player.IsEnabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like PlayerOnLift, but only a player who is not moving counts.
        /// </summary>
        public bool PlayerStayOnLift()
        {
            foreach (IZaldezoPlayerBehavior player in SceneGraphBehavior.Players)
            {
                if (player != null && !player.IsMoving)
                {
                    SceneGraphNode playerNode = player.PlayerNode;
                    if (Options.Nodes.Contains(playerNode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void PlayMoveSound()
        {
            MoveSound.Play(true);
        }

        public void StopMoveSound()
        {
            MoveSound.Stop();
        }

        public void PlayStartSound()
        {
            StartSound.Play(false);
        }

        public void PlayFinishSound()
        {
            FinishSound.Play(false);
        }

        /// <summary>
        /// T should be one of the states registered by the controller built in Load.
        /// </summary>
        public void SetMoveState<T>()
        {
            _moveController.SetState<T>(0f);
        }

        public bool ResetTrigger
        {
            get
            {
                return Options.InternalOptions.Manual;
            }
        }

        /// <summary>
        /// Turns the lift into a disabled manual lift and puts the move controller in
        /// ManualLiftIdle. An auto controller accepts this because it also registers the manual
        /// states.
        /// </summary>
        public void InitVentil()
        {
            Options.InternalOptions.Manual = true;
            Options.Enabled = false;
            _moveController.SetState<ManualLiftIdle>(0f);
        }

        public Vector[] GetFocusPositions()
        {
            return _positions;
        }

        public float VentilValue
        {
            get
            {
                // Position along the path in normalized form, read and written through LiftPath;
                // this needs a loaded path.
                return Path.GetNormalizedPosition();
            }
            set
            {
                Path.SetNormalizedPosition(value);
            }
        }

        public bool Circled
        {
            get
            {
                // Guards against a missing path, unlike the other ventil members.
                return Path != null && Path.Closed;
            }
        }

        public float VentilMax
        {
            get
            {
                // Node count minus one, for example 4 for five nodes; this needs a loaded path.
                return (float)_positions.Length - 1f;
            }
        }
    }
}
