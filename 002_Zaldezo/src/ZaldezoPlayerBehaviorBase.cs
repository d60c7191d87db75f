/*
 * Moves a player character over a scene graph. Taps or scripted calls store target positions, and
 * AllowChangePath turns them into a path through a depth-limited search tree and hands that path
 * to a GraphMover. Update advances the mover each frame, pins the physics joint and the sender to
 * its position, and publishes that position to the shared scene-graph behavior. PositionChanged
 * callbacks from the mover update the current node, the arc type, and a short history of steps
 * that sets the facing direction. Players are switched by script messages that carry the player
 * index; the matching player enables itself, shows its indicator and takes the camera. Load must
 * run before Update, since it creates the mover, the joint and the voice sound registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Tween;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Physics.Portable;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Script;
using Moon.Framework.Platform.Spine;
using Zaldezo.Common;
using Geometry = Moon.Framework.Mathematics.Geometry;
using Zaldezo.Scripting;
using Zaldezo.PlayersIndicators;

namespace Zaldezo
{
	/// <summary>
	/// Generic base for player behaviors. TInternalOptions supplies the animator, velocity,
	/// fixture, indicator, path mesh, cancel displayer and voice options that Load and Update read.
	/// Subclasses supply the player index, the sound controller, camera focusing and the arc filter
	/// used by the path search.
	/// </summary>
	public abstract class ZaldezoPlayerBehaviorBase<TOptions, TInternalOptions, TAnimatorOptions> : ZaldezoAnimatorBehaviorBase<TOptions, TInternalOptions, TAnimatorOptions>,
	                                                                                              IAfterMotionBehavior,
	                                                                                              IZaldezoSoundPlayer,
	                                                                                              IBehaviorEventListener<EventDataScriptMessage>,
	                                                                                              IGraphPositionChangedNotifier,
	                                                                                              IZaldezoPlayerBehavior,
	                                                                                              ICameraTarget,
	                                                                                              IVoicePlayer,
	                                                                                              IBehaviorDebugRender
		where TOptions : PrefabBehaviorOptions<TInternalOptions>
		where TInternalOptions : PrefabInternalOptions, IAnimatorOptions, IVelocityOptions, IFixtureOptions, IActivePlayerIndicator, IPlayerTargetIndicator, IPathMesh, ICancelDisplayer, IPlayerVoiceOptions, new()
		where TAnimatorOptions : class, IPlayerTalkAimator
	{
		#region Mover

		/// <summary>
		/// Graph node the player last left. Load sets it to the node nearest the sender, and
		/// PositionChanged sets it to the previous node. It is the root of every path search.
		/// </summary>
		public SceneGraphNode ActualNode;
		protected GraphMover GraphMover;
		/// <summary>
		/// Pending tap or scripted targets, consumed and cleared by AllowChangePath. With several
		/// entries, FindNode picks the one whose nearest tree node is closest to the root.
		/// </summary>
		private Vector[] _motionPosition;
		private Action _finish;
		/// <summary>
		/// Scene position of the last touch-down, used on touch-up to tell a tap from a drag.
		/// </summary>
		private Vector? _downPos;
		/// <summary>
		/// Offsets handed to the target visualizer while moving by remote control. They are cleared
		/// when the chosen point does not lie on the target node.
		/// </summary>
		private float _remoteOffsetX;
		private float _remoteOffsetY;
		private bool _remoteControl;
		/// <summary>
		/// When set, GetPositions returns its result instead of the last position.
		/// </summary>
		public Func<Vector[]> OverrideGetPositions;

		/// <summary>
		/// Set by TerminatePath; the next AllowChangePath stops the mover at ActualNode and drops
		/// any pending target.
		/// </summary>
		private bool _terminate;

		public GraphMover Mover
		{
			get{ return GraphMover; }
		}
		/// <summary>
		/// Divides the velocity by the named animation's time scale, so an origin of 100 with a
		/// time scale of 2 gives 50. A null name or an unknown animation returns the origin
		/// unchanged.
		/// </summary>
		protected float CalcVelocity(float origin, string animationName)
		{
			if (animationName == null) return origin;
			var animation = FindAnimation(animationName);
			if (animation == null) return origin;
			return origin / animation.TimeScale;
		}

		public void SetSelectArrowVisibility(bool value)
		{
			_selectArrowVisibility = value;
		}

		private readonly List<ISoundSource> _sounds = new List<ISoundSource>();

		public bool AnimateTalk = true;

		private float _offsetVelocity = 20;

		protected float Width = 20;

		/// <summary>
		/// Turns a short tap into a move request. A Down records its scene position, and the
		/// following Up sets a single target only if the pointer moved 20 units or less in XY.
		/// Handled events, a disabled player, or missing shared player control cause the motion to
		/// be ignored.
		/// </summary>
		public void AfterMotion(MotionArgs e)
		{
			if (e == null) return;
			if (e.MotionInfo == null) return;
			if (e.Handled) return;
			if (!IsEnabled) return;
			if (SceneGraphBehavior == null) return;
			if (SceneGraphBehavior.SharedData == null) return;
			if (!SceneGraphBehavior.SharedData.PlayerControl) return;

			if (e.MotionInfo.Type == MotionType.Down)
			{
				_downPos = e.MotionInfo.PositionScene;
			}

			if (e.MotionInfo.Type != MotionType.Up)
			{
				return;
			}

			// An Up with no recorded Down is ignored, including one after a tap has already been
			// consumed.
			if (!_downPos.HasValue) return;

			if ((_downPos.Value - e.MotionInfo.PositionScene).GetLengthXY() > 20)
			{
				return;
			}

			// A tap is local control, so remote-control mode from an earlier MoveToPosition is
			// switched off.
			_motionPosition = new[] { e.MotionInfo.PositionScene };
			_remoteControl = false;
			_downPos = null;
		}

		/// <summary>
		/// A target counts as reachable only when its node lies less than 200 units in XY from the
		/// chosen point.
		/// </summary>
		public bool TestTapDistance(GraphTreeNode target, Vector motionPos)
		{
			return (target.Node.Position - motionPos).GetLengthXY() < 200;
		}

		/// <summary>
		/// Scripted move in remote-control mode. AllowChangePath keeps the offsets only if the
		/// point lands within 1 unit of the target node.
		/// </summary>
		public void MoveToPosition(Vector position, Vector remoteOffset)
		{
			_motionPosition = new[] { position };
			_remoteControl = true;
			_remoteOffsetX = remoteOffset.x;
			_remoteOffsetY = remoteOffset.y;
		}

		/// <summary>
		/// Leaves the remote-control flag and offsets as they were.
		/// </summary>
		public void MoveToPositions(Vector[] position)
		{
			_motionPosition = position;
		}

		public void SetFinishAction(Action finish)
		{
			_finish = finish;
			
		}

		#endregion

		/// <summary>
		/// Forces the player to face right by making both the step offset and the sender's X scale
		/// positive. The step history is reset to that single offset so PositionChanged does not
		/// flip it back from older steps.
		/// </summary>
		public void TurnRight()
		{
			_offsetX = MathF.Abs(_offsetX);
			Sender.ScaleX = MathF.Abs(Sender.ScaleX);
			_velocityHistory.Clear();
			_velocityHistory.Enqueue(new Vector(_offsetX, _offsetY));
		}

		/// <summary>
		/// Mirror of TurnRight, using negative signs.
		/// </summary>
		public void TurnLeft()
		{
			_offsetX = -MathF.Abs(_offsetX);
			Sender.ScaleX = -MathF.Abs(Sender.ScaleX);
			_velocityHistory.Clear();
			_velocityHistory.Enqueue(new Vector(_offsetX, _offsetY));
		}

		public SceneGraphNode PlayerNode
		{
			get { return ActualNode; }
		}

		public bool IsMoving
		{
			get { return GraphMover.IsMoving; }
		}

		public bool PlayerMovement { get; set; }

		public bool AllowMotion { get; set; }

		public void TerminatePath()
		{
			_terminate = true;
		}

		private Vector _lastPosition;

		public Vector GetPosition()
		{
			return _lastPosition;
		}

		public virtual Vector[] GetPositions()
		{
			if (OverrideGetPositions != null) return OverrideGetPositions();

			return new[]{_lastPosition};
		}

		public override UpdateOrder GetUpdateOrder()
		{
			return UpdateOrder.Player;
		}

		/// <summary>
		/// Projects the shadow position onto each enabled arc of the current node and keeps the
		/// nearest arc. The shadow is shown only when that arc's type is neither None nor Jump.
		/// With no enabled arc, the shadow is hidden and its rotation reset to 0.
		/// </summary>
		private void UpdateShadow(UpdateArgs e, VisualObject shadow)
		{
			var actualNode = PlayerNode;
			SceneGraphArc actualArc = null;
			var position = shadow.AbsolutePosition;

			// Start value far above any expected distance, so the first enabled arc is always
			// taken.
			float minDistance = 10000000000;

			foreach (var arc in actualNode.Arcs)
			{
				if (!arc.Enabled) continue;
				Vector projection;
				Geometry.Edge.GetProjection(arc.A.Position, arc.B.Position, position, out projection);
				float distance = (projection - position).GetLengthXY();
				if (distance < minDistance)
				{
					actualArc = arc;
					minDistance = distance;
				}
			}

			float rotation = 0;
			if (actualArc != null)
			{
				var vector = actualArc.A.Position - actualArc.B.Position;
				var angle = Moon.Framework.Mathematics.Vector.GetAngleXY(vector, Moon.Framework.Mathematics.Vector.AxisX);
				shadow.Visible = actualArc.Type != SceneGraphArcType.None && actualArc.Type != SceneGraphArcType.Jump;
			}
			else
			{
				shadow.Visible = false;
				shadow.Rotation = 0;
			}
	
			int directionX = DirectionX < 0 ? -1 : 1;
		}

		public void PlayVoiceEnabled()
		{
			PlayVoice(Options.InternalOptions.VoiceActivated);
		}
		public void PlayVoiceObjectActivated()
		{
			PlayVoice(Options.InternalOptions.VoiceObjectActivated);
		}
		public void PlayVoiceGrapLoot()
		{
			PlayVoice(Options.InternalOptions.VoiceGrabLoot);
		}

		/// <summary>
		/// Idle voice plays only for the enabled player while the player has control.
		/// </summary>
		public void PlayVoiceIdle()
		{
			if (IsEnabled && SceneGraphBehavior.SharedData.PlayerControl)
			{
				PlayVoice(Options.InternalOptions.VoiceIdle);
			}
		}

		public bool Screaming;

		/// <summary>
		/// Plays a sound component as a voice, first registering it with the controller under its
		/// name if needed. Unlike PlayVoice(INamed), it does not wait for a playing voice to
		/// finish. It sets Screaming, so Update drives the scream animation when one exists.
		/// </summary>
		public ScriptCommandState ForceVoice(Moon.Framework.Objects.Models.Components.SoundComponent component, bool scream)
		{
			Screaming = scream;
			if (!SoundController.ContainsKey(component.Name))
			{
				SoundController.AddSound(SoundSourceFactory.CreateSoundSource(component), SoundType.Voice);
			}
			if (SoundController != null) return SoundController.PlayVoice(component.Name);

			return ScriptCommandState.Empty;
		}
		/// <summary>
		/// Skips the request while another voice is still early in playback, so voices do not
		/// overlap. It also clears Screaming, so the talk animation is used for this voice.
		/// </summary>
		public void PlayVoice(INamed soundSource)
		{
            if (HasVoices()) return;
            Screaming = false;
			if (SoundController != null) SoundController.PlayVoice(soundSource);	
		}

		/// <summary>
		/// True when any active voice reports a Percent below 0.85. For example, a voice at 0.5
		/// blocks a new one, while one at 0.9 does not.
		/// </summary>
		public bool HasVoices()
		{
		    SoundController.FillActualVoices(_sounds);
            bool voice = false;
            foreach (var soundSource in _sounds)
            {
                if (soundSource != null && soundSource.Percent < 0.85)
                {
                    voice = true;
                }
                if (voice)
                {
                    break;
                }
            }
            return voice;
        }

		private float _indicatorScale;
		private float _indicatorY;

		private Skeleton _playerSkeleton;
		private ISpineAnimation _talkAnimation;
		private ISpineAnimationState _talkState;
		private ISpineAnimation _screamAnimation;
		private ISpineAnimationState _screamState;

		/// <summary>
		/// Time since the talk or scream animation was last started; compared with the animation's
		/// duration to decide when to restart it.
		/// </summary>
		private float _talkTime;
		public bool TalkStartupPose;
		private bool _prevTalkState;

		/// <summary>
		/// Restarts the given animation only when a voice is still playing (Percent below 1) and
		/// the previous run is longer than the animation's duration. It then advances the state by
		/// the frame time and applies it to the player skeleton. Without a skeleton or a state it
		/// does nothing.
		/// </summary>
		public void UpdateTalk(UpdateArgs e, ISpineAnimationState state, ISpineAnimation animation)
		{
			if (_playerSkeleton == null) return;
			if (state == null) return;

			SoundController.FillActualVoices(_sounds);

			bool voice = false;
			foreach (var soundSource in _sounds)
			{
				if (soundSource != null && soundSource.Percent < 1.0)
				{
					voice = true;
				}
				if (voice)
				{
					break;
				}
			}

			// With AnimateTalk off, the state still advances and applies but never restarts the
			// talk loop.
			if (!AnimateTalk)
			{
				voice = false;
			}

			if (voice && _talkTime > animation.Duration)
			{
				state.SetAnimation(animation, false, false);
				_talkTime = 0;
			}

			state.Update(e.Time);	
			_talkTime += e.Time;
			state.Apply(_playerSkeleton.GetSpineSkeleton());

			_prevTalkState = voice;
		}
		
		/// <summary>
		/// Only the enabled player reacts: its indicator is shown when control returns and hidden
		/// when control is lost.
		/// </summary>
		public void NotifyPlayerControlChanged()
		{
			if (_isEnabled)
			{
				if (SceneGraphBehavior.SharedData.PlayerControl)
				{
					ShowIndicator();
				}
				else
				{
					HideIndicator();
				}
			}
		}

		/// <summary>
		/// _offset is the horizontal shift wanted this frame to keep the character clear of
		/// disabled nodes or arcs. _actualOffset moves toward it at _offsetVelocity per second and
		/// is added to the animator position.
		/// </summary>
		private float _actualOffset;
		private float _offset;

		/// <summary>
		/// True while the applied offset still differs from the wanted one beyond the 0.1
		/// tolerance.
		/// </summary>
		public bool IsOffseting()
		{
			return !MathF.Equal(_offset, _actualOffset,0.1f);
		}

		public bool IsOffsetingReversed()
		{
			return _offset - _actualOffset < 0;
		}

		/// <summary>
		/// When the mover is within Width of the node in X, sets an offset that pushes away from
		/// the node. Without other, the push goes toward the side the mover stands on; with other,
		/// it goes away from that point's side. Example: Width 20, mover 5 to the right, no other,
		/// so offset = 20 - 5 = 15. The sign is negated while the sender's X scale is negative.
		/// </summary>
		public void ProcessNodeOffset(SceneGraphNode node, Vector? other = null)
		{
			var position = GraphMover.GetPosition();
			var deltaX = (position.x - node.Position.x);
			if (MathF.Abs(deltaX) < Width)
			{
				if (other == null)
				{
					if (position.x > node.Position.x)
					{
						_offset = Width - MathF.Abs(deltaX);
					}
					else
					{
						_offset = -Width + MathF.Abs(deltaX);
					}
				}
				else
				{
					if (other.Value.x > node.Position.x)
					{
						_offset = -Width + MathF.Abs(deltaX);
					}
					else
					{
						_offset = Width - MathF.Abs(deltaX);
					}
				}


				if (Sender.ScaleX < 0)
				{
					_offset = -_offset;
				}
			}
		}

		/// <summary>
		/// A disabled arc pushes away from each of its ends, using the opposite end as the
		/// reference. An enabled arc pushes only away from those end nodes that are disabled.
		/// </summary>
		public void ProcessArcOffset(SceneGraphArc arc)
		{
			if (!arc.Enabled)
			{
				ProcessNodeOffset(arc.A, arc.B.Position);
				ProcessNodeOffset(arc.B, arc.A.Position);
			}
			else
			{
				if (!arc.A.Enabled)
				{
					ProcessNodeOffset(arc.A);
				}
				if (!arc.B.Enabled)
				{
					ProcessNodeOffset(arc.B);
				}
			}
		}

		/// <summary>
		/// Rebuilds the wanted offset from the arcs of the current node and of each neighbour; each
		/// ProcessNodeOffset that applies overwrites the previous value. The applied offset then
		/// moves toward it by at most _offsetVelocity * time. With velocity 20 and a 0.1 frame, a
		/// gap of 15 shrinks by 2, and a gap under 2 snaps closed.
		/// </summary>
		public void UpdatePlayerOffset(float time)
		{
			_offset = 0;

			if (ActualNode != null)
			{
				foreach (var arc in ActualNode.Arcs)
				{
					ProcessArcOffset(arc);

					foreach (var arc1 in arc.GetConnection(ActualNode).Arcs)
					{
						ProcessArcOffset(arc1);
					}
			
				}
			}

			var vel = _offset - _actualOffset;
			if (MathF.Abs(vel)	< time * _offsetVelocity)
			{
				_actualOffset = _offset;
				return;
			}

			if (vel < 0)
			{
				_actualOffset -= _offsetVelocity * time;
			}
			else
			{
				_actualOffset += _offsetVelocity * time;
			}
		}

		public void SetJointPosition(Vector v)
		{
			_joint.SetPosition(v);
		}

		/// <summary>
		/// The mover advances first, so the offset, the joint, the sender and the animator all use
		/// this frame's position before base.Update runs. The sender's X scale is then set from
		/// DirectionX.
		/// </summary>
		public override void Update(UpdateArgs e)
		{
			GraphMover.Update(e.Time);
			UpdatePlayerOffset(e.Time);
			_joint.SetPosition(GraphMover.GetPosition());
			Sender.AbsolutePosition = new Vector(GraphMover.GetPosition(), _z);

			if (Options.InternalOptions.Animator != null)
			{
				Options.InternalOptions.Animator.Transform.Position = _originAnimatorPosition + new Vector(_actualOffset, 0, 0);
			}

			// A lone player is always enabled, whatever the selection messages said.
			if (TheOnlyPlayer())
			{
				_isEnabled = true;
			}

			// Losing player control cancels the current path on the next AllowChangePath.
			if (!SceneGraphBehavior.SharedData.PlayerControl)
			{
				TerminatePath();
			}

			if (IsEnabled && SceneGraphBehavior.SharedData.PlayerControl)
			{
				SceneGraphBehavior.ActualPlayer = this;
			}

			base.Update(e);

			Sender.ScaleX = MathF.Abs(Sender.ScaleX) * DirectionX;

			Sender.ImmediateRiseTransformChanged();

			// Zero-length frames do not publish positions to the scene-graph behavior.
			if (e.Time > 0.00000001)
			{

				if (IsEnabled)
				{
					SceneGraphBehavior.CurrentPlayerPosition = new Vector(Sender.PositionX, Sender.PositionY, Sender.PositionZ);
				}

				SceneGraphBehavior.PlayerPositions[PlayerIndex] = new Vector(Sender.PositionX, Sender.PositionY, Sender.PositionZ);
			}

			TargetVisualizer.Update(e.Time);
			// This is the value that GetPosition and GetPositions report.
			_lastPosition = new Vector(Sender.PositionX, Sender.PositionY);

			PathVisualizer.Update(e.Time);
			CancelVisualizer.Update(e.Time);

			// Scream uses its own state only if the skeleton has a scream animation; otherwise the
			// talk animation also covers screams.
			if (Screaming && _screamAnimation != null)
			{
				UpdateTalk(e, _screamState, _screamAnimation);
			}
			else
			{
				UpdateTalk(e, _talkState, _talkAnimation);
			}
		}

		/// <summary>
		/// Moves a child from the sender to the sender's layer, so it no longer follows the
		/// player's transform. Its scale is reset to 1 unless changeScale is false.
		/// </summary>
		public void ExtractChild(VisualObject child, bool changeScale = true)
		{
			Sender.RemoveObject(child);
			if (changeScale)
			{
				child.Transform.Scale = new Vector(1, 1, 1);
			}
			Sender.GetLayer().AddObject(child);
		}

		private Vector _originAnimatorPosition;

		public override void Load(LoadArgs e)
		{

			base.Load(e);

			SceneGraphBehavior.ActualPlayer = this;

			// Registers each configured voice once as a voice sound, keyed by name. Null options
			// and names already known are skipped.
			foreach (var dummy in new[] { Options.InternalOptions.VoiceActivateObject, Options.InternalOptions.VoiceActivated, Options.InternalOptions.VoiceGoToTarget, Options.InternalOptions.VoiceGrabLoot, Options.InternalOptions.VoiceObjectActivated, Options.InternalOptions.VoiceTargetUnavailable })
			{
				if (dummy != null 
					&& 
				!SoundController.ContainsKey(dummy.Name))
				{
					SoundController.AddSound(SoundSourceFactory.CreateSoundSource(dummy), SoundType.Voice);
				}
			}

			// Dummy children of the sender are registered the same way; ToArray takes a snapshot
			// of the child list before the loop.
			foreach (var dummy in Sender.Childs.OfType<Dummy>().ToArray())
			{
				if (dummy != null 
					&& 
				!SoundController.ContainsKey(dummy.Name))
				{
					SoundController.AddSound(SoundSourceFactory.CreateSoundSource(dummy), SoundType.Voice);
				}
			}

			if (Options.InternalOptions.Animator != null)
			{
				_originAnimatorPosition = Options.InternalOptions.Animator.Transform.Position;
			}
			// Talk and scream states exist only when the animator is a Skeleton and the animation
			// names resolve. Otherwise UpdateTalk returns early or the talk path is used.
			_playerSkeleton = Options.InternalOptions.Animator as Skeleton;
			if (_playerSkeleton != null)
			{
				_talkAnimation = _playerSkeleton.GetData().Find(AnimatorOptions.AnimationNameTalk);
				if (_talkAnimation != null)
				{
					_talkState = _playerSkeleton.GetData().StateData.CreateState();
				}

				var aimator = AnimatorOptions as IPlayerScreamAimator;
				if (aimator != null)
				{
					_screamAnimation = _playerSkeleton.GetData().Find(aimator.AnimationNameScream);
					if (_screamAnimation != null)
					{
						_screamState = _playerSkeleton.GetData().StateData.CreateState();
					}
				}
			}

			// Indicator, cancel marker and path mesh are detached before their visualizers load
			// them, so they are positioned in the layer independently of the moving player.
			if (Options.InternalOptions.PlayerTargetIndicator != null)
			{
				ExtractChild(Options.InternalOptions.PlayerTargetIndicator, false);
				TargetVisualizer.Load(Options.InternalOptions.PlayerTargetIndicator);
			}

			if (Options.InternalOptions.CancelDisplayer != null)
			{
				ExtractChild(Options.InternalOptions.CancelDisplayer, false);
				CancelVisualizer.Load(Options.InternalOptions.CancelDisplayer);
			}

			if (Options.InternalOptions.PathMesh != null)
			{
				ExtractChild(Options.InternalOptions.PathMesh, false);
				PathVisualizer.Load(Options.InternalOptions.PathMesh);
			}

			// Base scale and Y of the active indicator, which every ShowIndicator animation
			// returns to.
			if (Options.InternalOptions.ActivePlayerIndicator != null)
			{
				_indicatorScale = Options.InternalOptions.ActivePlayerIndicator.ScaleX;
				_indicatorY = Options.InternalOptions.ActivePlayerIndicator.PositionY;
			}
			// Snaps the sender onto the nearest graph node, and the mover starts from that node.
			ActualNode = SceneGraph.FindNearestNode(Sender.AbsolutePosition);
			Sender.PositionX = ActualNode.Position.x;
			Sender.PositionY = ActualNode.Position.y;

			Sender.RiseChanged();

			_lastPosition = new Vector(Sender.PositionX, Sender.PositionY);

			GraphMover = new GraphMover(SceneGraph, ActualNode, this);

			// Selection message for this player. EventRised enables whichever player's message
			// matches.
			_switchMessage = "ScriptMessageSelectPlayer" + PlayerIndex;
			_isEnabled = PlayerIndex == SceneGraphBehavior.DefaultPlayerIndex;

			// Registration in Players is what TheOnlyPlayer checks on every player.
			SceneGraphBehavior.Players[PlayerIndex] = this;

			HandleEnable();

			if (_isEnabled)
			{
				FocusCamera(null);
			}

			Scene.BehaviorEventsManager.AddEventListener(this);

			Sender.DynamicBody = true;
			Sender.FixedRotation = true;

			// The fixture category depends on the player index: 0 uses PlayerWithCollider, any
			// other index uses Monkey.
			var ownCollideCategory = PlayerIndex == 0 ? ObjectCategory.PlayerWithCollider : ObjectCategory.Monkey;

			Sender.AddCircleFixture("playerFixture", new Vector(Options.InternalOptions.FixtureOffsetX, Options.InternalOptions.FixtureOffsetY), Options.InternalOptions.FixtureRadius, ownCollideCategory, ObjectCategory.PlayerCollideBounds);
			Sender.CreateCollider();

			// Update moves this fixed joint to the mover position every frame, so the dynamic body
			// follows the graph path.
			_joint = Sender.PhisicalBody.AddFixedJoint(10000000000);
			_joint.SetPosition(Sender.AbsolutePosition);

			_z = Sender.AbsolutePosition.z;

			AllowMotion = true;
			PlayerMovement = true;

			// Touching the animator control calls DownHandler.
			var visualControl = Options.InternalOptions.Animator as VisualControl;
			if (visualControl != null)
			{
				visualControl.AllowUserInteractionsForParents();
				visualControl.DownHandler = DownHandler;
			}

		}
		private float _z;
		private MoonFixedJoint _joint;

		protected virtual void OnDown()
		{
		}

		/// <summary>
		/// Touching a disabled player broadcasts its selection message with a true parameter, which
		/// sets NeedPlayVoiceEnabled on every other player that receives it. Touching the enabled
		/// player runs OnDown and refocuses the camera.
		/// </summary>
		protected virtual void DownHandler(VisualControl visualControl, MotionData motionData)
		{
			if (!IsEnabled)
			{
				Scene.BehaviorEventsManager.RiseEvent(new EventDataScriptMessage {Message = _switchMessage, Parameters = new object[] {true}});
				return;
			}

			OnDown();
			FocusCamera(null);
		}

		private SceneGraphArcType _arcType;
		public SceneGraphArcType ArcType 
		{
			get { return _arcType; } 
		}

		protected bool _run;
		/// <summary>
		/// True when the mover's speed, in either direction, exceeds the configured walk velocity;
		/// the result is also cached in _run.
		/// </summary>
		public bool Run {
			get
			{
				_run = MathF.Abs(GraphMover.CurrentVelocity) > Options.InternalOptions.WalkVelocity;
				return _run;
			}
		}
		private float _offsetX;
		private float _offsetY;

		public float OffsetX
		{
			get { return _offsetX; }
		}

		public float OffsetY
		{
			get { return _offsetY; }
		}

		/// <summary>
		/// Facing comes from the last movement step. For a purely vertical step, where the X offset
		/// is zero, the current sign of the sender's X scale is kept.
		/// </summary>
		public float DirectionX
		{
			get
			{
				if (MathF.Equal(OffsetX, 0, 0.00000001f))
				{
					if (Sender.ScaleX > 0)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				if (OffsetX > 0)
				{
					return 1;
				}

				return -1;
			}
		}

		public bool IsEnabled
		{
			get { return _isEnabled; }
		}

		public bool NeedPlayVoiceEnabled;

		public virtual void OnEnable()
		{}
		public virtual void OnDisable()
		{}

		private string _switchMessage;

		private bool _isEnabled;

		/// <summary>
		/// True when no other player is registered in Players; null slots and this instance are
		/// skipped.
		/// </summary>
		private bool TheOnlyPlayer()
		{
			for (int i = 0; i < SceneGraphBehavior.Players.Length; i++)
			{
				IZaldezoPlayerBehavior player = SceneGraphBehavior.Players[i];
				if (player == null)
				{
					continue;
				}
				if (player == this)
				{
					continue;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Restarts the appear animation. Alpha fades from 0 to 1 over 0.5, while Y drops from the
		/// raised offset to 0.2 of it and then eases back to the base Y. Running chains are
		/// terminated first, so repeated calls do not stack. Visibility follows
		/// SetSelectArrowVisibility.
		/// </summary>
		private void ShowIndicator()
		{
			var obj = Options.InternalOptions.ActivePlayerIndicator;
			if (obj == null) return;

			obj.ScaleX = obj.ScaleY = _indicatorScale;
			obj.PositionY = _indicatorY + Constants.IndicatorAnimationOffset;
			obj.ColorA = 0;
			_showAlphaIndicator.Terminate(obj);
			_showIndicator.Terminate(obj);

			_showAlphaIndicator.Add<AlphaAnimation>(0.5f, new PowInNormalizedEase(1), 1).Start(obj);
			_showIndicator.Add<YAnimation>(0.25f, new PowInNormalizedEase(1), _indicatorY + Constants.IndicatorAnimationOffset * 0.2f)
							.Add<YAnimation>(1f, new PowInNormalizedEase(-2), _indicatorY).Start(obj);

			obj.Visible = _selectArrowVisibility;
		}

		private bool _selectArrowVisibility = true;

		private void HideIndicator()
		{
			var obj = Options.InternalOptions.ActivePlayerIndicator;
			if (obj == null) return;

			obj.Visible = false;
		}

		public SceneGraphNode GetActualNode()
		{
			return ActualNode;
		}

		/// <summary>
		/// Called at Load and on every selection change; it runs OnEnable or OnDisable together
		/// with the indicator.
		/// </summary>
		private void HandleEnable()
		{
			if (_isEnabled)
			{
				ShowIndicator();
				OnEnable();
			}
			else
			{
				HideIndicator();
				OnDisable();
			}
		}


		private AnimationChain _showAlphaIndicator = new AnimationChain();
		private AnimationChain _showIndicator = new AnimationChain();

		/// <summary>
		/// Every player receives each selection message, enables itself when the message matches
		/// its own, and disables itself otherwise. A lone player ignores these messages and stays
		/// enabled through Update.
		/// </summary>
		public void EventRised(BehaviorEventArgs<EventDataScriptMessage> data)
		{
			if (TheOnlyPlayer())
			{
				return;
			}

			if (!data.Data.Message.StartsWith("ScriptMessageSelectPlayer"))
			{
				return;
			}

			var previous = _isEnabled;

			string message = data.Data.Message;
			// OverrideZaldezoMessage redirects selection of player 0. When the monkey is currently
			// active, the original player 0 message is kept instead, and the game mode is exited.
			if (SceneGraphBehavior.OverrideZaldezoMessage != null && data.Data.Message == "ScriptMessageSelectPlayer0")
			{
				message = SceneGraphBehavior.OverrideZaldezoMessage;
				if (SceneGraphBehavior.ActualPlayer is Zaldezo.Players.MonkeyBehavior)
				{
					message = "ScriptMessageSelectPlayer0";
					SceneGraphBehavior.GameMode?.Exit();
				}
			}

			_isEnabled = message == _switchMessage;

			// A true first parameter, sent by DownHandler, marks that the enabled voice should be
			// played.
			if (data.Data.GetParameter(0) != null && (bool) data.Data.GetParameter(0))
			{
				NeedPlayVoiceEnabled = true;
			}

			// Indicator and OnEnable or OnDisable run only on a real change, but the camera
			// refocuses on every selection of this player.
			if (_isEnabled != previous)
			{
				HandleEnable();
			}

			if (_isEnabled)
			{
				FocusCamera(null);
			}
		}

		/// <summary>
		/// The node's arc type is the shared type of all its arcs. It is None when the types differ
		/// or the node has no arcs.
		/// </summary>
		public void DetectArcType()
		{
			_arcType = SceneGraphArcType.None;
			if (ActualNode?.Arcs.Count > 0)
			{
				bool success = true;
				var type = ActualNode.Arcs[0].Type;
				for (int i = 1; i < ActualNode.Arcs.Count; i++)
				{
					if (ActualNode.Arcs[i].Type != type)
					{
						success = false;
					}
				}

				if (success)
				{
					_arcType = type;
				}
			}
		}

		public abstract void FocusCamera(Action callback);

		/// <summary>
		/// Mover callback on each step. It records the node just left, the arc type and the step
		/// vector. The history keeps at most VelocityHistoryLimit steps, and facing uses the newest
		/// non-zero one. If every step is zero, the offsets become zero and DirectionX falls back
		/// to the X scale.
		/// </summary>
		public virtual void PositionChanged(GraphPositionChangedArgs e)
		{
			ActualNode = (SceneGraphNode) e.PrevNode;
			if (e.ActualArc == null)
			{
				DetectArcType();
			}
			else
			{
				_arcType = e.ActualArc.Type;
			}

			var distance = e.NextNode.Position - e.PrevNode.Position;

			_velocityHistory.Enqueue(distance);

			if (_velocityHistory.Count > Constants.VelocityHistoryLimit)
			{
				_velocityHistory.Dequeue();
			}

			var v = _velocityHistory.LastOrDefault(v1 => v1.GetLengthXY() > 0.00000001f);
			_offsetX = v.x;
			_offsetY = v.y;

			PathVisualizer.UpdatePlayerPosition(e.WayDistance);
		}


		private readonly Queue<Vector> _velocityHistory = new Queue<Vector>();

		private GraphTree _dfsTree;

		/// <summary>
		/// Runs once at the start of the next AllowChangePath and is then cleared.
		/// </summary>
		protected Action ChangePathAction;

		/// <summary>
		/// Runs the same search as AllowChangePath without moving. Returns false when the best node
		/// is the current one or lies 200 or more from the point.
		/// </summary>
		public bool CanGo(Vector motionPosition)
		{
			GraphTreeNode target;
			Vector motionPos;
			_dfsTree = FindNode(SceneGraph, ActualNode, new[] {motionPosition}, out target, out motionPos);
			if (target.Node == ActualNode)
			{
				return false;
			}

			return TestTapDistance(target, motionPos);
		}
		/// <summary>
		/// Processes the pending action, then termination, then permission checks, and only then
		/// searches a path for the stored target.
		/// </summary>
		public void AllowChangePath()
		{
			if (ChangePathAction != null)
			{
				ChangePathAction();
				ChangePathAction = null;
			}

			if (_terminate)
			{
				GraphMover.TerminatePath(ActualNode);
				_motionPosition = null;
				_terminate = false;
				return;
			}

			if (_motionPosition == null)
				return;

			// Requests made while movement is disallowed are dropped. A blocking state only defers
			// them, because _motionPosition stays set for a later call.
			if (!AllowMotion || !SceneGraphBehavior.PlayersMovement || !PlayerMovement)
			{
				_motionPosition = null;
				return;
			}

			if (!StateAllowMotion)
			{
				return;
			}

			GraphTreeNode target;
			Vector motionPos;
			_dfsTree = FindNode(SceneGraph, ActualNode, _motionPosition, out target, out motionPos);

			// If no reachable node is near enough, the cancel marker is shown at the point and the
			// unavailable voice plays.
			if (!TestTapDistance(target, motionPos))
			{
				TargetVisualizer.Hide();
				CancelVisualizer.Show(motionPos);
				PlayVoice((INamed) Options.InternalOptions.VoiceTargetUnavailable);
				_motionPosition = null;
				return;
			}
			CancelVisualizer.Hide();
			// A point more than 1 unit from the target node is an ordinary walk, so remote-control
			// mode ends.
			if (!Vector.EqualXY(motionPos, target.Node.Position, 1))
			{
				_remoteControl = false;
				_remoteOffsetX = 0;
				_remoteOffsetY = 0;
			}

			// No marker or voice when the target is the current node, but the path is still set.
			if (target.Node != ActualNode)
			{
				TargetVisualizer.Config.RemoteXOffset = _remoteOffsetX;
				TargetVisualizer.Config.RemoteYOffset = _remoteOffsetY;
				TargetVisualizer.Show(target.Node.Position, _remoteControl);
				PlayVoice((INamed) (_remoteControl ? Options.InternalOptions.VoiceActivateObject : Options.InternalOptions.VoiceGoToTarget));
			}
			GraphMover.SetPath(target);

			PathVisualizer.SetPath(GraphMover.WayPath);
			PathVisualizer.Show();

			SceneGraphBehavior.CameraController.SetTarget(new CameraTargetPosition(target.Node.Position));
			// The finish action belongs to this path only, so it is handed to the mover and
			// cleared.
			GraphMover.SetFinishAction(_finish);
			GraphMover.SetCompleateMove(() =>
				                            {
					                            TargetVisualizer.Hide(); 
					                            PathVisualizer.Hide();
				                            });
			_finish = null;
			_motionPosition = null;
		}

		protected bool StateAllowMotion = true;

		/// <summary>
		/// Arc filter for the search tree. Arcs without a SceneGraphArc in UserData are never
		/// followed.
		/// </summary>
		public bool IsArcEnabled(IArc arc)
		{
			var sceneGraphArc = arc.UserData as SceneGraphArc;
			if (sceneGraphArc == null) return false;

			return IsArcEnabled(sceneGraphArc);		
		}

		public abstract bool IsArcEnabled(SceneGraphArc arc);
		

		/// <summary>
		/// Accepts every node as a nearest-node candidate.
		/// </summary>
		public bool FiltNodes(GraphTreeNode node)
		{
			return true;
		}

		protected PathVisualizer PathVisualizer = new PathVisualizer();
		protected CancelVisualizer CancelVisualizer = new CancelVisualizer();
		protected TargetVisualizer TargetVisualizer = new TargetVisualizer();

		/// <summary>
		/// Static, so it holds the tree from the most recent search by any player, and DebugRender
		/// draws that tree.
		/// </summary>
		private static GraphTree _tree;
		/// <summary>
		/// Builds a depth-limited tree of nodes reachable from actualNode over enabled arcs, then
		/// picks the tree node nearest the motion point. With several points, the one whose node
		/// has the smallest root distance wins, and earlier points win ties. A child of the target
		/// joined by a Ladder or Bridge arc replaces the target when the point's projection onto
		/// that arc succeeds and is no farther away. The motion point then becomes that node's
		/// position.
		/// </summary>
		public GraphTree FindNode(SceneGraph sceneGraph, SceneGraphNode actualNode, Vector[] motionPosition, out GraphTreeNode target, out Vector motionPos)
		{
			
			_tree = AStar.GetDfsTree(actualNode, Constants.GraphDfsLimit, IsArcEnabled);

			var tree = _tree;



			target = null;
			motionPos = Vector.Empty;

			if (motionPosition.Length == 1)
			{
				motionPos = motionPosition[0];
				target = tree.FindNearestNode(motionPosition[0], FiltNodes);
			}
			else
			{
				foreach (var goToPoint in motionPosition)
				{
					var node = tree.FindNearestNode(goToPoint, FiltNodes);
					if (node != null)
					{
						if (target == null)
						{
							target = node;
							motionPos = goToPoint;
						}
						else
						{
							if (target.RootDistance > node.RootDistance)
							{
								target = node;
								motionPos = goToPoint;
							}
						}
					}
				}
			}

			if (target != null)
			{
				var distance = (target.Node.Position - motionPos).GetLengthXY();
				var targetNode = target.Node as SceneGraphNode;

				var children = target.Children;

				bool changed = false;

				foreach (var graphTreeNode in children)
				{
					Geometry.Edge e = new Geometry.Edge(graphTreeNode.Node.Position, target.Node.Position);

					var arc = sceneGraph.FindArc(graphTreeNode.Node as SceneGraphNode, targetNode);

					if (arc != null)
					{
						if (arc.Type == SceneGraphArcType.Ladder || arc.Type == SceneGraphArcType.Bridge)
						{
							Vector projection;
							if (Geometry.Edge.GetProjection(e.A, e.B, motionPos, out projection))
							{
								var newDistance = (projection - motionPos).GetLengthXY();
								if (newDistance <= distance)
								{
									distance = newDistance;
									target = graphTreeNode;
									changed = true;
								}
							}
						}
					}
				}

				if (changed)
				{
					motionPos = target.Node.Position;
				}
			}

			return tree;
		}

		/// <summary>
		/// Plays a voice by name without the overlap check of PlayVoice(INamed). A null name or a
		/// missing controller returns Empty.
		/// </summary>
		public Moon.Framework.Script.ScriptCommandState PlayVoice(string soundName)
		{
			if (soundName == null)
			{
				return Moon.Framework.Script.ScriptCommandState.Empty;
			}
			if (SoundController != null) return SoundController.PlayVoice(soundName);

			return Moon.Framework.Script.ScriptCommandState.Empty;
		}

		/// <summary>
		/// Draws the last search tree built by any player, if any search has run.
		/// </summary>
		public void DebugRender(EditorRenderArgs e)
		{
			if (_tree == null)
			{
				return;
			}


			_tree.Root.DebugRender(e);
		}

		protected abstract int PlayerIndex { get; }
		protected abstract SoundController SoundController { get; }
	}
}
