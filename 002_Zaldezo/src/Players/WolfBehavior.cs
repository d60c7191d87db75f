/*
 * Drives the wolf player's per-frame behaviour on the scene graph. Update passes the time and the
 * current arc and arc type to WolfController, places the animator, runs the base update, tilts the
 * sprite by half the slope of the current arc (or of the current node's arcs), and then rebuilds
 * the jump-target markers. Load copies option values into shared Constants, sound sources and
 * animation velocities, and detaches the two jump meshes so they can be filled with world-space
 * vertices. FocusCamera makes the wolf an input enabler while the camera travels to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Platform.Rendering;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	public class WolfBehavior : ZaldezoPlayerBehaviorBase<WolfSharedOptions, WolfInternalOptions, WolfAnimatorOptions>, IInputEnabler
	{
		#region attributes

		private WolfController _wolfController;

		public float YCorrectionOffset;
		public float Rotation;
		private float _originY;

		private ISoundSource _steps;
		private ISoundSource _jump;
		private ISoundSource _land;
		private ISoundSource _stepsRun;
		private ISoundSource _stepsCreep;

		private readonly List<SceneGraphNode> _nearNodes = new List<SceneGraphNode> ();
		private readonly List<SceneGraphArc> _jumpArcs = new List<SceneGraphArc> ();

		private readonly JumpTargetPool _targetsPool = new JumpTargetPool ();
		private SceneGraphArc _actualArc;

		public float WalkAnimationVelocity { get; set; }
		public float RunAnimationVelocity { get; set; }

		#endregion

		/// <summary>
		/// Negates the base X scale, which mirrors the wolf horizontally.
		/// </summary>
		public override float GetXMapScale ()
		{

			return -base.GetXMapScale ();

		}

		#region implementation

		/// <summary>
		/// The controller is kept in _wolfController because Update, SoundController and the
		/// jump-marker code all read it, so it must be created before any of them runs.
		/// </summary>
		protected override StateController InstanciateStateController ()
		{
			return _wolfController = new WolfController (this);
		}

		protected override int PlayerIndex {
			get {
				return Constants.WolfPlayerIndex;
			}
		}

		public float CurrentVelocity {
			get {
				return GraphMover.CurrentVelocity;
			}
		}

		/// <summary>
		/// While the camera travels, the wolf is registered as an input enabler, and IsInputEnabled
		/// reports !IsEnabled. On arrival the callback turns movement on, unregisters the wolf,
		/// clears the camera target, plays a pending voice once, and then runs the caller's
		/// callback.
		/// </summary>
		public override void FocusCamera (System.Action callback)
		{
			SceneGraphBehavior.CameraController.TouchController.AddInputEnabler (this);

			SceneGraphBehavior.CameraController.SetTarget (this, () => {
				PlayersMovement = true;

				SceneGraphBehavior.CameraController.TouchController.RemoveInputEnabler (this);
				SceneGraphBehavior.CameraController.SetTarget (null);


				if (NeedPlayVoiceEnabled) {
					NeedPlayVoiceEnabled = false;
					PlayVoiceEnabled ();
				}

				if (callback != null)
					callback ();
			});
		}

		public override void OnEnable ()
		{
			base.OnEnable ();

			// Enabling the wolf pauses the game mode, when one is present.
			if (SceneGraphBehavior.GameMode != null)
				SceneGraphBehavior.GameMode.Pause ();
		}

		public void SetAngle (float angle)
		{
			Sender.Rotation = angle;
		}

		/// <summary>
		/// Walk and Creep arcs are both counted, but the single-arc overload returns 0 for any arc
		/// where IsWalk() is false. For example, a walk arc at 20 and a creep arc that fails IsWalk
		/// average to (20+0)/2 = 10.
		/// </summary>
		public float GetArcAngle (IEnumerable<SceneGraphArc> arcs)
		{
			var angle = 0.0f;
			var count = 0;

			foreach (var arc in arcs) {
				if (arc.IsWalk () || arc.Type == SceneGraphArcType.Creep) {
					angle += GetArcAngle (arc);
					count += 1;
				}
			}

			if (count == 0)
				return 0;

			return angle / count;
		}

		public float GetArcAngle (SceneGraphArc arc)
		{
			if (!arc.IsWalk ())
				return 0;

			var from = arc.A.Position;
			var to = arc.B.Position;

			// The edge is ordered left to right, so an arc gives the same angle whichever of its
			// ends is A.
			var edge = to.X > from.X ? new Edge (from, to) : new Edge (to, from);

			return Vector.GetAngleXY (edge.B - edge.A, Vector.AxisX);
		}

		public override void Update (Moon.Framework.Objects.Models.Scenes.UpdateArgs e)
		{
			_wolfController.Time = e.Time;

			// On a walk arc, the node's arcs are scanned in order, and each non-walk arc met
			// before the first walk arc is handed to the controller, so the last one wins. With
			// [Jump, Ladder, Walk] the controller gets Ladder; with [Walk, Jump] it gets nothing
			// new and keeps its previous arc.
			if (ArcType == SceneGraphArcType.Walk) {
				if (ActualNode != null) {
					foreach (var arc in ActualNode.Arcs) {
						if (arc.Type != SceneGraphArcType.Walk) {	
							_wolfController.ActualArc = arc;
							_wolfController.ArcType = arc.Type;						
						}

						if (arc.Type == SceneGraphArcType.Walk)
							break;
					}
				}
			} else {
				_wolfController.ActualArc = _actualArc;
				_wolfController.ArcType = ArcType;
			}

			if (Options.InternalOptions.Animator != null) {
				// Set before base.Update, so this frame's update sees the load-time origin plus
				// the current correction.
				Options.InternalOptions.Animator.PositionY = _originY + YCorrectionOffset;
				Options.InternalOptions.Animator.Rotation = Rotation;
			}

			base.Update (e);

			if (_actualArc != null) {
				// Only half the slope angle is applied to the sprite's rotation.
				SetAngle (GetArcAngle (_actualArc) * 0.5f);
			} else if (ActualNode != null) {
				SetAngle (GetArcAngle (ActualNode.Arcs) * 0.5f);
			}

			UpdateJumpArcs (e.Time);
		}


		protected override SoundController SoundController {
			get {
				return _wolfController.SoundController;
			}
		}

		public override void PositionChanged (GraphPositionChangedArgs e)
		{
			base.PositionChanged (e);

			// Stores the arc reported by the mover, which Update uses both for the controller and
			// for tilting the sprite.
			_actualArc = e.ActualArc;
		}

		#region jump arcs

		public void UpdateJumpArcs (float time)
		{
			if (Options.InternalOptions.JumpTargetMesh == null)
				return;

			if (Options.InternalOptions.JumpPathMesh == null)
				return;

			// Every target is hidden first, so any marker not shown again below fades out.
			_targetsPool.HideAll ();

			if (ActualNode == null)
				return;

			// When the wolf is disabled the meshes are hidden and the pool is not updated, so the
			// targets' alpha stays where it was.
			if (!IsEnabled) {
				Options.InternalOptions.JumpTargetMesh.Visible = false;
				Options.InternalOptions.JumpPathMesh.Visible = false;
				return;
			}

			_nearNodes.Clear ();
			_jumpArcs.Clear ();

			// Collects the graph nodes within 200 units of the wolf.
			SceneGraph.AddNearNodes (Sender.Transform.Position, 200, _nearNodes);

			foreach (var node in _nearNodes) {

				// ok stays true only for nodes with no Jump arc, and those nodes are skipped.
				var ok = true;

				foreach (var arc in node.Arcs) {
					if (arc.Type == SceneGraphArcType.Jump)
						ok = false;
				}

				if (ok)
					continue;

				// A node counts only if A* returns a non-empty path to it from the current node.
				var path = AStar.FindPath (ActualNode, node) as List<SceneGraphNode>;

				if (path == null)
					continue;
				if (path.Count == 0)
					continue;

				foreach (var arc in node.Arcs) {
					if (arc.Type != SceneGraphArcType.Jump)
						continue;

					_jumpArcs.Add (arc);
				}
			}

			var quad = new List<RenderVertexModel> ();
			var pathQuads = new List<RenderVertexModel> ();

			// No markers are shown during WolfJump, so existing ones fade out through HideAll.
			if (!(_wolfController.CurrentState is WolfJump)) {
				foreach (var arc in _jumpArcs) {

					var path = AStar.FindPath (arc.A, arc.B) as List<SceneGraphNode>;

					// Keeps only arcs whose A* path is exactly [A, B], meaning the jump itself is
					// the route between its two ends.
					if (path == null || path.Count != 2 || path [0] != arc.A || path [1] != arc.B)
						continue;

					var distA = (arc.A.Position - Sender.Transform.Position).GetLengthXY ();
					var distB = (arc.B.Position - Sender.Transform.Position).GetLengthXY ();

					// The marker goes on the end farther from the wolf and the dotted arc starts
					// at the nearer one; with distA 40 and distB 150, 'to' is B.
					var to = distA > distB ? arc.A : arc.B;
					var from = distA > distB ? arc.B : arc.A;

					var t = _targetsPool.GetTarget (to, from);
					t.Show ();

				}
			}

			// Both lists are new each frame, and the vertices are in world space, which is why
			// each mesh is placed at Vector.Empty before its data is replaced.
			_targetsPool.Update (time, quad, pathQuads);

			Options.InternalOptions.JumpTargetMesh.Transform.Position = Vector.Empty;
			Options.InternalOptions.JumpTargetMesh.SetMeshData (quad.ToArray (), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices (quad.Count));
			Options.InternalOptions.JumpTargetMesh.Visible = true;
			Options.InternalOptions.JumpTargetMesh.ImmediateRiseTransformChanged ();

			Options.InternalOptions.JumpPathMesh.Transform.Position = Vector.Empty;
			Options.InternalOptions.JumpPathMesh.SetMeshData (pathQuads.ToArray (), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices (pathQuads.Count));
			Options.InternalOptions.JumpPathMesh.Visible = true;
			Options.InternalOptions.JumpPathMesh.ImmediateRiseTransformChanged ();
		}

		#endregion

		/// <summary>
		/// A Door arc whose UserData is an IArcExternalEnabler is decided by that enabler; a Door
		/// without one falls through to the later checks. Ladder arcs and arcs blocked by an enemy
		/// are always refused.
		/// </summary>
		public override bool IsArcEnabled (SceneGraphArc arc)
		{
			if (arc.Type == SceneGraphArcType.Door) {
				var enabler = arc.UserData as IArcExternalEnabler;

				if (enabler != null)
					return enabler.IsEnabled (this);
			}

			if (SceneGraphArcType.Ladder == arc.Type) {
				return false;
			}

			if (arc.BlockedByEnemy)
				return false;

			return true;
		}

		public override void Load (Moon.Framework.Objects.LoadArgs e)
		{
			base.Load (e);   

			Width = 1.0f;
			TalkStartupPose = true;

			// The jump distances are written into static Constants, so whatever reads those values
			// sees the wolf's option values after Load.
			Constants.JumpDistance = Options.InternalOptions.JumpDistance;
			Constants.UpJumpDistance = Options.InternalOptions.UpJumpDistance;

			PathVisualizer.Config.YOffset = Options.InternalOptions.PathHeight;

			GraphMover.MinVelocity = Options.InternalOptions.MinVelocity;

			_jump = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundJump);
			_land = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundLand);
			_steps = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundSteps);
			_stepsRun = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundStepsRun);
			_stepsCreep = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundStepsCreep);

			var skeleton = Options.InternalOptions.Animator as Skeleton;

			if (skeleton != null) {
				skeleton.AnimationEventFired = AnimationEventFired;
			}

			if (Options.InternalOptions.Animator != null) {
				_originY = Options.InternalOptions.Animator.PositionY;
			}

			// Animation velocities come from CalcVelocity when animator options exist; otherwise
			// the raw movement velocities are used.
			if (AnimatorOptions != null) {
				WalkAnimationVelocity = CalcVelocity (Options.InternalOptions.WalkVelocity, AnimatorOptions.AnimationWalk);
				RunAnimationVelocity = CalcVelocity (Options.InternalOptions.RunVelocity, AnimatorOptions.AnimationRun);
			} else {
				WalkAnimationVelocity = Options.InternalOptions.WalkVelocity;
				RunAnimationVelocity = Options.InternalOptions.RunVelocity;
			}

			// The jump meshes start hidden and are made visible by the first UpdateJumpArcs that
			// reaches the rebuild.
			if (Options.InternalOptions.JumpTargetMesh != null) {
				Options.InternalOptions.JumpTargetMesh.Visible = false;
				ExtractChild (Options.InternalOptions.JumpTargetMesh);
			}

			if (Options.InternalOptions.JumpPathMesh != null) {
				Options.InternalOptions.JumpPathMesh.Visible = false;
				ExtractChild (Options.InternalOptions.JumpPathMesh);
			}
		}

		/// <summary>
		/// Every event name is tested against all five name sets, so one event can play several
		/// sounds.
		/// </summary>
		void AnimationEventFired (object sender, AnimationEventArgs e)
		{
			if (Constants.AnimationEventJump.Contains (e.EventName)) {
				_jump.Play ();
			}

			if (Constants.AnimationEventLand.Contains (e.EventName)) {
				_land.Play ();
			}

			if (Constants.AnimationEventStep.Contains (e.EventName)) {
				_steps.Play ();
			}

			if (Constants.AnimationEventStepRun.Contains (e.EventName)) {
				_stepsRun.Play ();
			}

			if (Constants.AnimationEventStepCreep.Contains (e.EventName)) {
				_stepsCreep.Play ();
			}
		}

		public bool IsInputEnabled {
			get {
				return !IsEnabled;
			}
		}

		/// <summary>
		/// Plays the land sound through the controller's SoundController instead of the _land
		/// source that animation events use.
		/// </summary>
		public void PlayLanding ()
		{
			_wolfController.SoundController.PlaySound (Options.InternalOptions.SoundLand);
		}

		#endregion
	}
}
