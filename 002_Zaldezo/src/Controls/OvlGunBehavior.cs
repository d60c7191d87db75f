/*
 * Drives a slingshot-style launcher that the player takes control of. A touch-down near the box
 * starts aiming, and each move turns the drag into a launch vector. That vector pulls and rotates
 * the box, bends the stick mesh, and redraws a dotted ballistic trajectory with an arrow.
 * Releasing after a real drag hands the stored velocity and start point to the owl pool, plays the
 * shot sound and shakes the launcher. Motion, UpdateDirection, Update and the owl-processing
 * methods share _downPos, _wasDefornation, _velocity, _start and _owlTime. Load must run first
 * because it creates the player handler and caches the box and stick positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Players;
using Zaldezo.Misc;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Gui;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Mathematics;
using Moon.Framework.Platform.Rendering;
using Moon.Framework.Objects.Behaviors;
using Zaldezo.Common;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Components.Animations;
using SceneGraph = Zaldezo.Common.SceneGraph;
using Moon.Framework.Objects.Behaviors.CameraController;

namespace Zaldezo.Controls
{
	public class OvlGunBehavior:
		ZaldezoAnimatorBehaviorBase<OvlGunSharedOptions, OvlGunInternalOptions, OvlGunAnimatorOptions>,
		IMotionBehavior, IAfterMotionBehavior, IPlayerHandlerBehavior, ICameraTarget, IGameMode, IBehaviorDebugRender
	{
			private OvlGunController _controller;
			private PlayerHandler _playerHandler;
			/// <summary>
			/// Box position cached once in Load. It is the rest point for hit-testing a touch-down
			/// and for measuring the drag, and it does not follow the box when UpdateDirection
			/// moves it.
			/// </summary>
			private Vector _boxPosition;
			/// <summary>
			/// Fixed anchor end of the bent stick curve, cached once in Load.
			/// </summary>
			private Vector _stickPosition;
			/// <summary>
			/// Box-to-stick distance from Load. UpdateDirection keeps the box on a circle of this
			/// radius around Sender. It stays 0 if no Box is set.
			/// </summary>
			private float _stickLen;
			private Mesh2D _mesh;
			private VisualObject _target;
			/// <summary>
			/// Becomes true once a drag exceeds 10 units. It gates the shot on release and stops
			/// AfterMotion from returning control on that same touch-up. A later touch-down away
			/// from the box resets it.
			/// </summary>
			private bool _wasDefornation = false;
			/// <summary>
			/// Scene position of the touch-down that started aiming near the box. While it is null,
			/// Move events are ignored and no shot fires.
			/// </summary>
			private Vector? _downPos = null;
			/// <summary>
			/// Launch velocity before the x100 scene scale, set by UpdateDirection while a
			/// trajectory is shown. Bounces in the owl-processing methods replace it, and a new
			/// touch-down near the box clears it.
			/// </summary>
			private Vector? _velocity = null;
			/// <summary>
			/// Launch point in scene units that pairs with _velocity. It is reset to the bounce
			/// point after a collision.
			/// </summary>
			private Vector? _start = null;
			/// <summary>
			/// Height acts as the time step between dots, since CreateTrajectory divides 0.75 by
			/// it: 0.75 / 0.05 = 15 dots.
			/// </summary>
			Zaldezo.Gui.MeshesCreateionParams TragectoryMesh = new Gui.MeshesCreateionParams
			{
				Width = 14f,
				Height = 0.05f,
				TextureTop = 0f,
				TextureBottom = 0f,
			};
			/// <summary>
			/// In the code shown, CreateStick reads only Width from this, halving it to a 6.5
			/// half-width. The texture coordinates come from the curve parameter instead.
			/// </summary>
			Zaldezo.Gui.MeshesCreateionParams StickMesh = new Gui.MeshesCreateionParams
			{
				Width = 13f,
				Height = 0.16f,
				TextureTop = 0.2f,
				TextureBottom = 0.8f,
			};


			/// <summary>
			/// Fraction of the clamped drag by which the box is pulled back; the maximum 300-unit
			/// drag moves it 15 units.
			/// </summary>
			const float offsetScale = 0.05f; 
			/// <summary>
			/// Used three ways: the vertical lift of the drag origin above the box, the distance at
			/// which the owl bounces off an edge, and the node search radius in the simple bounce.
			/// </summary>
			const float ovlOffset = 30; 
			Vector _direction = Vector.Empty;
			/// <summary>
			/// Time since launch or since the last bounce. Update advances it, and Animate and
			/// bounces reset it to 0.
			/// </summary>
			float _owlTime;
			/// <summary>
			/// Gravity in unscaled velocity units; GetTrajectoryPoint multiplies the result by 100.
			/// </summary>
			const float g = -20;
			List<Edge> _collisionEdges = new List<Edge>();
			/// <summary>
			/// Used as a set so that an arc reached both as a bridge and from a nearby node adds
			/// only one edge.
			/// </summary>
			Dictionary<SceneGraphArc, SceneGraphArc> _collisionArcs = new Dictionary<SceneGraphArc, SceneGraphArc>();

			OwlPool _owlPool = new OwlPool();

			protected override Moon.Framework.Objects.Behaviors.States.StateController InstanciateStateController()
			{
			// Registers the shot, collision and crash sounds as effects; the Play methods below
			// pass the same option values to the sound controller.
			_controller = new OvlGunController(this, false);

			_controller.SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundShot), SoundType.Effect);
			_controller.SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundCollision), SoundType.Effect);
				_controller.SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundCrashEgg), SoundType.Effect);


				return _controller; 
			}
			public void PlayShot()
			{
				_controller.SoundController.PlaySound(Options.InternalOptions.SoundShot, false);
			}
			public void PlayCollision()
			{
				_controller.SoundController.PlaySound(Options.InternalOptions.SoundCollision, false);
			}
			public void PlayCrashEgg()
			{
				_controller.SoundController.PlaySound(Options.InternalOptions.SoundCrashEgg, false);
			}

			public override UpdateOrder GetUpdateOrder()
			{
				return UpdateOrder.OvlGuns;
				
			}
		public void OverrideFocusCamera(Action callback)
		{
		}

			public override void Load(LoadArgs e)
			{
				base.Load(e);
				// A null target name is looked up as an empty string. _target may stay null, and
				// GetPositions handles that.
				_target = Scene.FindObjectByName(Options.Target ?? string.Empty);

			if(Options.InternalOptions.CrashEgg != null)
			{
				ExtractChild(Options.InternalOptions.CrashEgg);
			}
			if(Options.InternalOptions.Animator != null)
			{
				// The animator stays invisible until CrashEgg shows it.
				Options.InternalOptions.Animator.ColorA = 0;
				ExtractChild(Options.InternalOptions.Animator);
			}



				// The control-arc end is chosen by facing: ScaleX > 0 takes the left end,
				// otherwise the right end. It is null when no arc is set.
				_playerHandler =
					new PlayerHandler(this,
						Sender,
						
					   	Sender.ScaleX > 0 ? Options.ControlArc?.GetLeft() :  Options.ControlArc?.GetRight(), 
					GameModeButtons.ExitMode
						);
							_playerHandler.TurnLeft = Sender.ScaleX < 0; 


			if(Options.ControlArc?.GetLeft() != null)
			{
				if(Options.ControlArc?.GetRight() != null)
				{
				// Offset from the chosen arc end to the launcher; it is set only when the arc has
				// both ends.
				_playerHandler.ClickOffset =   Sender.ScaleX > 0
					? Sender.Transform.Position - Options.ControlArc.GetLeft().Position
					: Sender.Transform.Position - Options.ControlArc.GetRight().Position
				;
				}
			}
			// Applied in every case, on top of whatever offset the handler already holds.
			_playerHandler.ClickOffset+=new Vector(0, 200);

				if (Options.InternalOptions.Stick != null)
					{
						_stickPosition = Options.InternalOptions.Stick.AbsolutePosition; 
					}

				if (Options.InternalOptions.Box != null)
					{
					_boxPosition = Options.InternalOptions.Box.AbsolutePosition; 
						_stickLen = (_boxPosition - _stickPosition).GetLengthXY();
					}
			if(Options.InternalOptions.Trajectory != null)
			{
						// The trajectory starts hidden, and UpdateDirection shows it only while
						// aiming.
						Options.InternalOptions.Trajectory.ColorA = 0;
						Options.InternalOptions.Trajectory.ImmediateRiseTransformChanged();
			}

			if(Options.InternalOptions.Owl != null)
			{
				ExtractChild(Options.InternalOptions.Owl);
			}


			}															


			/// <summary>
			/// Returns the launcher, a handle point and, when present, the target. The handle sits
			/// LeftDistance behind the facing side: ScaleX &gt; 0, position (500,0) and
			/// LeftDistance 100 give (400,0). The result has two points without a target and three
			/// with one.
			/// </summary>
			public Vector[] GetPositions()
			{
				var handlPos = Sender.ScaleX > 0 
					? Sender.Transform.Position - new Vector(Options.InternalOptions.LeftDistance, 0)
					: Sender.Transform.Position + new Vector(Options.InternalOptions.LeftDistance, 0)
					;	
				if(_target == null)
				{
					return new[] {
					Sender.Transform.Position, 
					handlPos,
				};
				}

				return new[] {
					Sender.Transform.Position, 
					handlPos,
					_target.Transform.Position
				};
			}

			#region ICameraTarget

			public bool IsMoving
			{
				get{ return false; }
			}

		public IInputEnabler InputEnabler 
			{ 
				get{ return SceneGraphBehavior.Zaldezo; }
			}

		public void OnOverrideFocusCamera(Action callback)
			{
				// Runs the callback right away, on the calling thread, with no camera move of its
				// own.
				if(callback != null)
				{
					callback();
				}
			}
			#endregion
			#region IPlayerHandlerBehavior

			public void OnHandlePlayerState()
			{
				// Switches the player to the owl-gun idle state when the handler takes the player
				// over.
				SceneGraphBehavior.Zaldezo.SetState<ZaldezoOwlGunIdle>();
			}

			public void OnDown()
			{
			}

		public void EnterGameMode()
		{
		}

		public void ExitGameMode()
		{
		}

		BasicScene IPlayerHandlerBehavior.Scene
		{
			get{ return base.Scene; }
		}
			#endregion

		public void AfterMotion(MotionArgs e)
		{
			if (!_playerHandler.PlayerHandled)
			{
				return;
			}
			if (!SceneGraphBehavior.Zaldezo.IsEnabled)
			{
				return;
			}
			// A touch-up returns control only when no drag deformation happened and the player can
			// walk to that point. So a plain tap elsewhere leaves the launcher, and releasing a
			// shot does not.
			if (e.MotionInfo.Type == MotionType.Up && !_wasDefornation && SceneGraphBehavior.Zaldezo.CanGo(e.MotionInfo.PositionScene))
			{
				_playerHandler.ReturnPlayerControl(e.MotionInfo.PositionScene);
			}
		}

			#region IGameMode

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
			// Returns control with no destination point.
			_playerHandler.ReturnPlayerControl(null);
		}

		public int Action()
		{
			return 0;
		}

		public void Pause()
		{
			// Pause raises the game-mode event with no buttons, and Resume restores the exit
			// button that the handler was created with.
			Scene.BehaviorEventsManager.RiseEvent<EventDataEnterGameMode>(new EventDataEnterGameMode { Buttons = GameModeButtons.None });
		}

		public void Resume()
		{
			Scene.BehaviorEventsManager.RiseEvent<EventDataEnterGameMode>(new EventDataEnterGameMode { Buttons = GameModeButtons.ExitMode });
		}

		public bool AllowExitWithMove()
		{
			return true;
		}

		public bool AllowTapTutorial
		{
			get{ return false; }
		}
			#endregion

			/// <summary>
			/// Ballistic displacement after time t under constant gravity g, scaled by 100 into
			/// scene units. For example, v=(10,10) and t=0.5 give (5, 5-2.5) = (5, 2.5), returned
			/// as (500, 250).
			/// </summary>
			public static Moon.Framework.Mathematics.Vector GetTrajectoryPoint(Moon.Framework.Mathematics.Vector v, float t)
			{
				return Scale(new Moon.Framework.Mathematics.Vector(v.x * t , v.y* t +  g  * t*t*0.5f )); 
			}
			public static float GetTrajectoryAngle(float t)
			{
				return  t * 10;
			}  
			/// <summary>
			/// Unscaled velocity at time t; only the vertical part changes, by g*t.
			/// </summary>
			public static Moon.Framework.Mathematics.Vector GetTrajectoryVelocity(Moon.Framework.Mathematics.Vector v, float t)
			{
				return new Moon.Framework.Mathematics.Vector(v.x, v.y + g * t);
			}

			public static Moon.Framework.Mathematics.Vector ScaleVelocity(Moon.Framework.Mathematics.Vector v)
			{
				// Turns a drag into a launch velocity: the 300-unit maximum drag becomes 15.
				return  new  Moon.Framework.Mathematics.Vector(v.x / 20, v.y /20); 
			}

			public static Moon.Framework.Mathematics.Vector Scale(Moon.Framework.Mathematics.Vector v)
			{
				return  v * 100;
			}

		/// <summary>
		/// Samples 0.75 time units of flight as count dots at segment midpoints, with count =
		/// round(0.75 / Height). For TragectoryMesh that is 15 dots at t = 0.025 … 0.725. The arrow
		/// sits one step past the last dot, at 0.775, and points along the last segment with length
		/// Width.
		/// </summary>
		public static void CreateTrajectory(Moon.Framework.Mathematics.Vector v,
			MeshesCreateionParams parameters, List<RenderVertexModel> quads,  List<RenderVertexModel> arrowQuads)
		{
			const float TragectoryLength = 0.75f;
			var count = (int)MathF.Round(TragectoryLength/parameters.Height);
			if(count == 0)
			{
				// Clamped so a Height above 1.5 still yields one dot instead of dividing by zero
				// below.
				count=1;
			}
			var t = TragectoryLength/count;
			var offset = parameters.Offset;
			Vector prev = Vector.Empty;

			for (int i = 0; i < count; i++)
			{
				prev =offset +  GetTrajectoryPoint(v, (i+0.5f)*t);

				MapBehavior.CreateAngleMesh( prev, parameters.Width/2,  quads);
			}
			var end = offset +  GetTrajectoryPoint(v, (count+0.5f)*t); 
			var arrow = (end - prev).Normalize() * parameters.Width;
			MapBehavior.CreateArrowMesh(end, arrow, arrowQuads);
		}

		/// <summary>
		/// Splits the same 0.75 flight into a head piece, a run of textured tiles and a tail piece.
		/// Their lengths come from Height scaled by the texture bounds. With StickMesh values, head
		/// and tail are each 0.032, and round(0.686 / 0.096) = 7 tiles of about 0.098 fit between
		/// them.
		/// </summary>
		public static void CreateTrajectoryTiled(Vector v, MeshesCreateionParams parameters, List<RenderVertexModel> quads)
		{
			const float TragectoryLength = 0.75f;
			var top = parameters.Height* parameters.TextureTop; 
			var bottom = parameters.Height  * (1 - parameters.TextureBottom); 
			var tilingLength = TragectoryLength - top  - bottom;
			var count = (int)MathF.Round(tilingLength/ (parameters.Height* (parameters.TextureBottom - parameters.TextureTop)));
			if(count == 0)
			{
				count=1;
			}
			var t = tilingLength/count;
			var offset = parameters.Offset;

			for (int i = 0; i < count; i++)
			{
				MapBehavior.CreateEdgeMesh(
					offset + GetTrajectoryPoint(v, (top+i*t)),
					offset + GetTrajectoryPoint(v, (top+(i+1)*t)),
					parameters.TextureTop,
					parameters.TextureBottom,
					parameters.Width/2,  quads);
			}
			// The head piece maps texture 0 to TextureTop, and the tail piece below maps
			// TextureBottom to 1.
			MapBehavior.CreateEdgeMesh(
				offset + GetTrajectoryPoint(v, 0),
				offset + GetTrajectoryPoint(v, (top)),
					0,
					parameters.TextureTop,
					parameters.Width/2,  quads);
			MapBehavior.CreateEdgeMesh(
					offset + GetTrajectoryPoint(v, TragectoryLength - bottom),
					offset + GetTrajectoryPoint(v, TragectoryLength),
					parameters.TextureBottom,
					1f,
					parameters.Width/2,  quads);
		}


		/// <summary>
		/// Expanded cubic Bezier from a1 (u=0) to a2 (u=1), with c1 as the control near a1 and c2
		/// as the control near a2. The terms regroup to (1-u)³a1 + 3u(1-u)²c1 + 3u²(1-u)c2 + u³a2.
		/// </summary>
		public Vector GetCurvePos(Vector c1, Vector a1, Vector c2, Vector a2, float u)
		{
			double x = Math.Pow(u, 3) * (a2.x  + 3*(c1.x  - c2.x) - a1.x) + 3*Math.Pow(u, 2) * (a1.x - 2*c1.x +c2.x)  +3*u*(c1.x - a1.x) + a1.x;
			double y = Math.Pow(u, 3) * (a2.y  + 3*(c1.y  - c2.y) - a1.y) + 3*Math.Pow(u, 2) * (a1.y - 2*c1.y +c2.y)  +3*u*(c1.y - a1.y) + a1.y;
			double z = Math.Pow(u, 3) * (a2.z  + 3*(c1.z  - c2.z) - a1.z) + 3*Math.Pow(u, 2) * (a1.z - 2*c1.z +c2.z)  +3*u*(c1.z - a1.z) + a1.z;

			return new Vector((float)x, (float)y, (float) z);
		}

		public void CreateStick(Vector c1, Vector a1, Vector c2, Vector a2,
			MeshesCreateionParams parameters, List<RenderVertexModel> quads)
		{
			// Draws 16 straight segments along the curve. Each curve parameter doubles as the
			// texture coordinate, so the texture runs once from the box end to the anchor.
			var steps = 16; 
			for (int i = 0; i < steps; i++)
			{
				var u1 = ((float) i)/(float) steps;
				var u2 = ((float) (i+1))/(float) steps;
				var v1 = GetCurvePos(c1, a1, c2, a2, u1);
				var v2 = GetCurvePos(c1, a1, c2, a2, u2);
				// z is flattened so that depth comes only from the Stick object's transform.
				v1.z = 0; 
				v2.z = 0;
				MapBehavior.CreateEdgeMesh(
					 v1,
					 v2,
					 u1,
					 u2,
					parameters.Width/2,  quads);

			}

		}
		public Moon.Framework.Mathematics.Vector GetDirection()
		{
			// Returns the raw drag vector last passed to UpdateDirection, before clamping.
			return _direction;
		}


			/// <summary>
			/// Appends without clearing, so the caller must clear both collections first, as
			/// ProcessOwlCollisions does. It collects builder obstacles, disabled doors, enabled
			/// bridges and walk arcs of nodes within 150 units of pos.
			/// </summary>
			public void FillCollisionsEdges(Vector pos)
			{

				#region From Scene graph
				var nodes = new List<SceneGraphNode>();
				SceneGraph.AddNearNodes(pos, 150, nodes);

				foreach (var e in SceneGraphBehavior.Builder.Obstacles)
				{
					_collisionEdges.Add(e);	
				}
				foreach (var door in SceneGraphBehavior.Doors)
				{
					if(!door.Enabled)
					{
						// A disabled door blocks as a 300-unit vertical edge rising from the
						// midpoint of its two ends.
						var p = (door.A.Position + door.B.Position) * 0.5f; 
						_collisionEdges.Add(new Moon.Framework.Mathematics.Geometry.Edge(p, p+ new Vector(0, 300)));
					}
				}
				foreach (var bridge in SceneGraphBehavior.Bridges)
				{
					if(bridge.Enabled)
					{
						// Bridges are recorded before the node loop so the same arc found from a
						// node is skipped.
						_collisionArcs.Add(bridge, bridge);
						_collisionEdges.Add(new Moon.Framework.Mathematics.Geometry.Edge(bridge.A.Position, bridge.B.Position));
					}
				}
				foreach (var node in nodes)
				{
					foreach (var a in node.Arcs)
					{
						if(a.Type == SceneGraphArcType.Walk && !_collisionArcs.ContainsKey(a))
						{
							_collisionArcs.Add(a, a);
							_collisionEdges.Add(new Moon.Framework.Mathematics.Geometry.Edge(a.A.Position, a.B.Position));
						}
					}
				#endregion
				}
			}

		/// <summary>
		/// Uses the owl's start position and velocity to calculate its current velocity and position. Also uses collision detection.
		/// </summary>
		public void ProcessOwlCollisions()
		{
			if(_velocity == null || _start == null) { return; }
			_collisionEdges.Clear();
			_collisionArcs.Clear();

			Vector v = GetTrajectoryVelocity(_velocity.Value, _owlTime);	
			// With near-zero horizontal speed the owl is left where it is and no longer updated.
			if ( MathF.Abs(v.x) <= 0.01f)
			{
				return; 
			}

			Vector pos = _start.Value + GetTrajectoryPoint(_velocity.Value, _owlTime);	
			FillCollisionsEdges(pos);
			float minDist = 1e10f; 
			Vector proj = Vector.Empty; 
			foreach(var e in _collisionEdges)
			{
				// Among edges the owl is heading toward, where the vector from the edge to the owl
				// opposes its velocity, the nearest projection point is kept.
				var p = Edge.GetProjection(e.A, e.B, pos);
				var IP = pos - p;

				if(Vector.DotProduct(IP, v) >=0)
				{
					continue; 
				}
				var dist = IP.GetLengthXY(); 
				if(dist < minDist)
				{
					minDist = dist;
					proj = p; 
				}

			}
			// Within 30 units, the velocity is reflected about the edge-to-owl direction and
			// halved, and the parabola restarts from the current point.
			if(minDist < ovlOffset)
			{
				Vector edge = (pos - proj).Normalize(); 
					_velocity = Vector.Reflect(v, edge) * 0.5f;

				_start = pos;
				_owlTime = 0;
			}

			// A fixed depth of -2 for the owl sprite.
			pos.z = -2; 

			Options.InternalOptions.Owl.AbsolutePosition = pos;
			Options.InternalOptions.Owl.ColorA = 1f; 
		}
		/// <summary>
		/// Uses the owl's start position and velocity to calculate its current velocity and position. Bounces off nearby scene graph nodes.
		/// </summary>
		public void ProcessOwlCollisionsSimple()
		{
			if(_velocity == null || _start == null) { return; }

			// The halved velocity is used only to test direction and to seed a bounce; the
			// position below still uses the full stored velocity.
			Vector v = GetTrajectoryVelocity(_velocity.Value, _owlTime)*0.5f;	
			if ( MathF.Abs(v.x) <= 0.01f)
			{
				return; 
			}

			Vector pos = _start.Value + GetTrajectoryPoint(_velocity.Value, _owlTime);	
			// Only while falling, any scene-graph node within 30 units counts as ground. The owl
			// then restarts upward with the halved speed.
			if(v.Y < 0)
			{
				var  nodes = new List<SceneGraphNode>();
				SceneGraph.AddNearNodes(pos, ovlOffset, nodes);
				if(nodes.Count > 0)
				{
					_start = pos; 
					_velocity = new Vector(v.x, -v.y, 0);
					_owlTime = 0;
				}
			}

			pos.z = -2; 
			Options.InternalOptions.Owl.AbsolutePosition = pos;
			Options.InternalOptions.Owl.ColorA = 1f; 
		}


		public override void Update(UpdateArgs e)
		{
			base.Update(e);
			if(_playerHandler.PlayerHandled)
			{
				// While the player is handled, the tap tutorial is submitted and the owl-gun hint
				// is shown 120 units up, mirrored when the launcher faces left.
				SubmitTutorial(TutorialType.Tap);
				UpdateTutorial(SceneGraphBehavior.Zaldezo, new Vector(0,120), TutorialType.OwlGun, Sender.ScaleX < 0); 
			}
			else
			{
				UpdateTutorial(SceneGraphBehavior.Zaldezo, Vector.Empty, TutorialType.Tap, false); 
			}
			if(Options.InternalOptions.Owl != null)
			{
				_owlPool.Update(e);
			}
			// Advances even with no owl, so the owl-processing methods always see time since the
			// last reset.
			_owlTime += e.Time; 
		}
		public void DebugRender(EditorRenderArgs e)
		{
			_owlPool.DebugRender(e);
		}

		public void CrashEgg(Vector pos)
		{
			PlayCrashEgg();
			// The egg effect is either a single emitter or a dummy whose child emitters are
			// restarted.
			if(Options.InternalOptions.CrashEgg as ParticlesEmitter != null)
			{
				var emitter = (ParticlesEmitter)Options.InternalOptions.CrashEgg;	
				emitter.AbsolutePosition = pos; 
				emitter.Restart();
			}
			else if(Options.InternalOptions.CrashEgg as Dummy != null)
			{
				var dummy = (Dummy)Options.InternalOptions.CrashEgg;	
				dummy.AbsolutePosition = pos; 
				dummy.RestartChildsEmitters(); 
			}

			if(Options.InternalOptions.Animator != null)
			{
				Options.InternalOptions.Animator.ColorA = 1f;
				Options.InternalOptions.Animator.ImmediateRiseTransformChanged();
				// Stops any previous flight chain before repositioning, so repeated crashes
				// restart the bird from the new point.
				_birdAnim?.Terminate(Options.InternalOptions.Animator);
				Options.InternalOptions.Animator.AbsolutePosition = pos; 
				var flightOffsetX = Sender.ScaleX < 0 ? -500 : 500;
				// The bird flies 500 units toward the facing side and 1000 up over 5 seconds, then
				// fades out in 0.1 seconds.
				_birdAnim = new AnimationChain().AddPosition2DAnimation(5f, Ease.Linear, pos.x + flightOffsetX, pos.y + 1000).Add<AlphaAnimation>( 0.1f, Ease.Linear, 0);
				_birdAnim.Start(Options.InternalOptions.Animator);
				var animation = Options.InternalOptions.Animator.Components.OfType<BasicAnimation>().FirstOrDefault();
				if(animation != null)
				{
							// Loops the bird's own frame animation from its start for the flight.
							animation.Circled = true; 
							animation.Start(0f);
				}
			}
		}

		AnimationChain _birdAnim; 

		public void Animate()
		{
			var chain = new AnimationChain(); 


			// Recoil shake on Sender with values 200, -100, 100, -50 and 0, taking 0.025 s per
			// step and half that for the last, 0.1125 s in total.
			chain.Add<OvlGunAnimation>(0.025f,new SmoothEase(-0.1f), 200)
				.Add<OvlGunAnimation>(0.025f,new SmoothEase(-0.1f), -200/2)
				.Add<OvlGunAnimation>(0.025f,new SmoothEase(-0.1f), 200/2)
				.Add<OvlGunAnimation>(0.025f,new SmoothEase(-0.1f), -200/4)
				.Add<OvlGunAnimation>(0.025f * 0.5f,new SmoothEase(-0.1f), 0);

			chain.Start(Sender); 
			// Restarts the owl clock at the moment of release.
			_owlTime = 0;
		}

		public void Motion(MotionArgs e)
		{

			if (_playerHandler.PlayerHandled)
			{
				if (SceneGraphBehavior.Zaldezo.IsEnabled)
				{
					if (e.MotionInfo.Type == MotionType.Down)
					{
						
						// Only a touch-down within 100 units of the box's rest position starts
						// aiming, and it discards the previous launch values.
						if ((e.MotionInfo.PositionScene - _boxPosition).GetLengthXY() < 100)
						{
							_downPos = e.MotionInfo.PositionScene; 
							_start = null;
							_velocity = null;
						}
						else
						{
							_wasDefornation = false;
						}
					}
					else if (e.MotionInfo.Type == MotionType.Move)
					{
						if(_downPos != null)
						{
							// Drag vector from a point 30 units above the box to the finger, so
							// pulling back points the launch forward.
							var v = _boxPosition + new Vector(0, ovlOffset) - e.MotionInfo.PositionScene; 
							if(Sender.ScaleX > 0)
							{
								// Facing right, a forward drag (x < 0) cancels aiming, and the x
								// part is raised to at least a quarter of |y|. For example,
								// (5,-80) becomes (20,-80). The else branch mirrors this for left
								// facing.
								if(v.x < 0)
								{
										v = Vector.Empty; 
								}else if(v.x < Math.Abs(v.y)*0.25f)
								{
										v.x = Math.Abs(v.y)*0.25f; 
								}
							}
							else
							{
								if(v.x > 0)
								{
										v = Vector.Empty; 
								}else if(v.x > -(Math.Abs(v.y)*0.25f))
								{
										v.x = -Math.Abs(v.y)*0.25f; 
								}
							}

							// Under 10 units the sling is reset and the trajectory hidden, but the
							// last stored velocity and start are kept.
							if(v.GetLengthXY() > 10)
							{
								_wasDefornation = true; 
								UpdateDirection(v, true, true); 
							}
							else
							{
								UpdateDirection(Vector.Empty, false, true); 
								_wasDefornation = false; 
							}
						}
					}
					else if (e.MotionInfo.Type == MotionType.Up)
					{
						// Fires only if aiming began near the box, a trajectory was stored, and
						// the final move was a real drag.
						if(_velocity != null && _start != null && _downPos != null && _wasDefornation)
						{
							_owlPool.SpawnOwl(this, _velocity.Value, _start.Value); 
							PlayShot(); 
							SubmitTutorial(TutorialType.OwlGun);
							Animate(); 
						}
						_downPos = null; 
					}
				}
			}
		}
		public void UpdateDirection(Vector d, bool displayTrajectory, bool extraRotate = true)
		{
			// Does nothing unless the trajectory, arrow, box and stick are all set.
			if(Options.InternalOptions.Trajectory != null && Options.InternalOptions.TrajectoryArrow != null && Options.InternalOptions.Box != null && Options.InternalOptions.Stick != null)
			{
				_direction = d;  
				d.z = 0; 
				// Drag is capped at 300 units, and lengths under 0.1 are zeroed.
				if( d.GetLengthXY() > 300)
				{
					d = d.Normalize() * 300; 
				}
				if( d.GetLengthXY() < 0.1f)
				{
					d = Vector.Empty; 
				}
				// The box target is pulled opposite the drag by 5%.
				var target = 	_boxPosition - d*offsetScale	;
				var center = Sender.Transform.Position;  
				var newPos =  target - center; 
				newPos.z = 0; 
				newPos = newPos.Normalize(); 
				// The box is held on the circle of radius _stickLen around Sender in the target's
				// direction, then moved 10% of the way toward the target.
				var stickPos = center + newPos * _stickLen; 
				var stickOffset = (target - stickPos) * 0.1f; 
				stickOffset.z = 0; 
				var stickPos2 = stickPos + stickOffset; 
				// Tangent handle for the stick curve: 35% of _stickLen back along the radius plus
				// 5% of _stickLen along the drag. With extraRotate false, only the radial part
				// drives the box rotation.
				var up = newPos * -_stickLen * 0.35f   + d.Normalize() * _stickLen * offsetScale;
				var u = up; 
				if(!extraRotate)
				{

					u = newPos * -_stickLen * 0.35f   ; 
				}
				Options.InternalOptions.Box.AbsolutePosition = new Vector(stickPos2.x, stickPos2.y, stickPos2.z - 0.1f);


				// Box angle from the Y axis to the handle, mirrored for left facing and turned by
				// π.
				var b = Vector.GetAngleXY(Vector.AxisY,u) ;
				if(Sender.ScaleX < 0)
				{
					b= -b  ; 
				}
				Options.InternalOptions.Box.Rotation = - b + (float)Math.PI; 
				Options.InternalOptions.Box.ImmediateRiseTransformChanged(); 


				var v = ScaleVelocity(d); 

				if(displayTrajectory)
				{
				// Stores the launch values only when the trajectory is displayed, so a reset
				// leaves the previous shot's values intact.
				_velocity = v;
				}
				var meshes =new List<RenderVertexModel>();
				var meshesArrow =new List<RenderVertexModel>();

				// Launch point 30 units beyond the box along the radial direction. Vertices are
				// built in scene coordinates, so the object itself sits at the origin just behind
				// the box.
				TragectoryMesh.Offset = stickPos2 + newPos * 30;
				if(displayTrajectory)
				{
				_start =  stickPos2 + newPos * 30  ; 
				}
				CreateTrajectory(v,TragectoryMesh, meshes, meshesArrow);

				Options.InternalOptions.Trajectory.AbsolutePosition = new Vector (0, 0, stickPos2.z - 0.2f);



				Options.InternalOptions.Trajectory.SetMeshData(meshes.ToArray(), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices(meshes.Count));

				Options.InternalOptions.Trajectory.ScaleX = Sender.ScaleX > 0 ? 1 : -1; 
				// Visible only for a nonzero drag when display was requested.
				Options.InternalOptions.Trajectory.ColorA = ( d.GetLengthXY() > 0.01f & displayTrajectory ) ? 1f : 0f; 
				Options.InternalOptions.Trajectory.ImmediateRiseTransformChanged(); 




				Options.InternalOptions.TrajectoryArrow.AbsolutePosition = Vector.Empty; 
				Options.InternalOptions.TrajectoryArrow.Transform.PositionZ = stickPos2.z - 0.2f; 
				Options.InternalOptions.TrajectoryArrow.SetMeshData(meshesArrow.ToArray(), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices(meshesArrow.Count));
				Options.InternalOptions.TrajectoryArrow.ScaleX = Sender.ScaleX > 0 ? 1 : -1; 

				Options.InternalOptions.TrajectoryArrow.ColorA = ( d.GetLengthXY() > 0.01f & displayTrajectory ) ? 1f : 0f; 
				Options.InternalOptions.TrajectoryArrow.ImmediateRiseTransformChanged(); 




				meshes.Clear();

				// Curve from just past the box, bent by the up handle, to the stick anchor. Its
				// anchor-side control point lies 40% of _stickLen above the anchor.
				CreateStick(
					stickPos2  + newPos * 10 + up,
					stickPos2 + newPos *10,
					_stickPosition  + Vector.AxisY * _stickLen* 0.4f,
					_stickPosition,
					StickMesh,
					meshes );

				// Pivot and position are zeroed because the stick vertices are already in scene
				// coordinates; only z places it just behind the box.
				Options.InternalOptions.Stick.PivotX = 0; 
				Options.InternalOptions.Stick.PivotY = 0f; 
				Options.InternalOptions.Stick.PivotZ = 0f; 
				Options.InternalOptions.Stick.ScaleX = Sender.ScaleX > 0 ? 1 : -1; 
				Options.InternalOptions.Stick.ScaleY = 1; 
				Options.InternalOptions.Stick.AbsolutePosition = new Vector(0,0, stickPos2.z - 0.01f  ); 
				Options.InternalOptions.Stick.SetMeshData(meshes.ToArray(), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices(meshes.Count));
				Options.InternalOptions.Stick.ImmediateRiseTransformChanged();

			}
		}
	}
}
