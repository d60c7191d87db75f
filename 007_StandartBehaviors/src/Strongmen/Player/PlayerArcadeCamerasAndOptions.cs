using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Components.Transformations;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Engine.StaticSerialization;

namespace StandartBehaviors.Strongmen.Player
{
	public class CameraLerpController : ICameraLerpController
	{
		private Camera _camera;
		private Vector _target;

		public CameraLerpController(Camera camera)
		{
			_camera = camera;
		}

		public Vector GetWatchAfterPosition(Vector pos, bool reverse)
		{
			// In reverse the horizontal look-ahead offset is mirrored so the camera leads the
			// runner on the left. The vertical offset stays the same.
			return pos + (reverse ? new Vector(-_camera.WatchAfterOffsetX, _camera.WatchAfterOffsetY) : new Vector(_camera.WatchAfterOffsetX, _camera.WatchAfterOffsetY));
		}

		/// <summary>
		/// This controller ignores the top and bottom hints. Only the player position and direction
		/// are used.
		/// </summary>
		public void SetPlayerPosition(Vector playerPosition, float topHint, float bottomHint, bool reverse)
		{
			_target = GetWatchAfterPosition(playerPosition, reverse);
		}

		public void Update(float delta)
		{
			// The lerp factor is delta * 4 and is not clamped. At 60 frames per second it is about
			// 0.067, but with delta above 0.25 it goes past 1 and the camera overshoots the
			// target.
			_camera.PositionX = MathF.Lerp(_camera.PositionX, _target.x, delta * 4);
			_camera.PositionY = MathF.Lerp(_camera.PositionY, _target.y, delta * 4);

			// The bounds are applied after the lerp, so the camera never stays outside MinX..MaxX
			// or MinY..MaxY, even when the target lies outside them.
			if (_camera.PositionX < _camera.MinX)
			{
				_camera.PositionX = _camera.MinX;
			}

			if (_camera.PositionX > _camera.MaxX)
			{
				_camera.PositionX = _camera.MaxX;
			}

			if (_camera.PositionY < _camera.MinY)
			{
				_camera.PositionY = _camera.MinY;
			}

			if (_camera.PositionY > _camera.MaxY)
			{
				_camera.PositionY = _camera.MaxY;
			}
		}
	}

	public class CameraController : ICameraLerpController
	{
		#region Injected Services
		/// <summary>
		/// The visual object handled object
		/// </summary>
		private Camera _camera;

		private float _z;

		/// <summary>
		/// Player position received from the external update
		/// </summary>
		private Vector _playerPosition;

		/// <summary>
		/// Last smoothed camera position
		/// </summary>
		private Vector _actualPosition;

		/// <summary>
		/// Reverse direction value
		/// </summary>
		private bool _reverse;
		#endregion

		#region Top, Bottom Hints
		/// <summary>
		/// Top hint received from the number
		/// </summary>
		private float _top;

		/// <summary>
		/// Bottom hint received from the number
		/// </summary>
		private float _bottom;
		#endregion

		#region Constants
		/// <summary>
		/// Maximum velocity of the camera
		/// </summary>
		private const float VelocityX = 2000f;
		private const float VelocityY = 2000f;
		private const float VelocityZ = 400f;

		/// <summary>
		/// Hint verification limit
		/// </summary>
		private const float HintLimit = 2000f;

		/// <summary>
		/// Const values for speed/zoom
		/// </summary>
		private const float ZoomLimit = 400f;
		private const float ZoomScale = 0.4f;
		#endregion

		/// <summary>
		/// Gets the target camera position related to current player position
		/// </summary>
		public Vector GetWatchAfterPosition(Vector pos, bool reverse)
		{
			// Same offset rule as CameraLerpController: X is mirrored in reverse, Y is not.
			return pos + (reverse ? new Vector(-_camera.WatchAfterOffsetX, _camera.WatchAfterOffsetY) : new Vector(_camera.WatchAfterOffsetX, _camera.WatchAfterOffsetY));
		}

		public Vector GetWatchAfterPosition()
		{
			// Sorting the last positions by height and taking the middle one gives a median
			// height, so a single jump or dip in recent history does not pull the camera
			// vertically. With 10 entries the index is 5, the upper of the two middle values.
			var sortedHistory = _history.OrderBy(v => v.y).ToArray();
			if (sortedHistory.Length != 0)
			{
				var median = sortedHistory[sortedHistory.Length / 2];
				// Only the height comes from the median. X and Z always follow the current player
				// position, so horizontal tracking has no history lag.
				median = new Vector(_playerPosition.x, median.y, _playerPosition.z);
				return GetWatchAfterPosition(median, _reverse);
			}
			// The history is empty only before the first SetPlayerPosition call, and then the raw
			// player position is used.
			return GetWatchAfterPosition(_playerPosition, _reverse);
		}

		/// <summary>
		///  Updates the player positions camera is pointing to
		/// </summary>
		public void SetPlayerPosition(Vector playerPosition, float topHint, float bottomHint, bool reverse)
		{
			// Apply new values for the internal variables
			_playerPosition = playerPosition;
			_top = topHint;
			_bottom = bottomHint;

			//Protection from the random values.

			//If we have top hint too far from the player position value, then limit it
			if (MathF.Abs(_top - _playerPosition.y) > HintLimit)
			{
				_top = _playerPosition.y;
			}

			//If we have bottom hint too far from the player position value, then limit it
			if (MathF.Abs(_bottom - _playerPosition.y) > HintLimit)
			{
				_bottom = _playerPosition.y;
			}

			_reverse = reverse;

			// The history keeps at most the last 10 positions: once an 11th is added, the oldest
			// is dropped. Its length controls how long a height change takes to reach the median.
			_history.Enqueue(playerPosition);
			if (_history.Count > 10)
			{
				_history.Dequeue();
			}
		}

		// How much the camera should zoomout when the distance between take top hint and bottom hint will be maximum
		private float _maxZoom = 2f;
		// When the hints are close, the camera zoom is should be decreased maximum to this value
		private float _minZoom = 1f;

		private Queue<Vector> _history = new Queue<Vector>();

		public CameraController(Camera camera)
		{
			_camera = camera;
			// The start position is taken from the camera, so the first update moves from where
			// the camera already is instead of from the origin.
			_z = camera.PositionZ;
			_actualPosition = new Vector(camera.PositionX, camera.PositionY, camera.PositionZ);
		}

		/// <summary>
		/// Values update method
		/// </summary>
		public void Update(float delta)
		{
			var targetPosition = GetWatchAfterPosition();

			var deltaX = targetPosition.x - _actualPosition.x;
			var deltaY = targetPosition.y - _actualPosition.y;

			// The camera moves toward the target by at most VelocityX * delta per axis, at
			// constant speed. With delta 0.016 that step is 32 units, so a 100 unit gap closes
			// over several frames at the same speed.
			if (MathF.Abs(deltaX) > delta * VelocityX)
			{
				// Dividing by the absolute difference keeps only the sign, giving a fixed-size
				// step in the right direction. This branch runs only when the difference is larger
				// than the step, so it never divides by zero.
				_actualPosition.x += (deltaX * delta * VelocityX) / MathF.Abs(deltaX);
			}
			else
			{
				// When the remaining gap is no bigger than one step, the camera snaps to the
				// target so it does not overshoot and jitter around it.
				_actualPosition.x = targetPosition.x;
			}

			if (MathF.Abs(deltaY) > delta * VelocityY)
			{
				_actualPosition.y += (deltaY * delta * VelocityY) / MathF.Abs(deltaY);
			}
			else
			{
				_actualPosition.y = targetPosition.y;
			}
			_camera.PositionX = _actualPosition.x;
			// The height is eased a second time after the speed limit, while X is set directly. At
			// delta 0.016 the factor is 0.128, so about 13% of the remaining gap closes each
			// frame. Saturate keeps the factor within 0..1 so a long frame cannot overshoot.
			_camera.PositionY = MathF.Lerp(_camera.PositionY, _actualPosition.y, MathF.Saturate(delta * 8));

			// The level bounds are applied last, so they always win over both the speed limit and
			// the easing. If MinX is greater than MaxX, MaxX is applied second and wins.
			if (_camera.PositionX < _camera.MinX)
			{
				_camera.PositionX = _camera.MinX;
			}

			if (_camera.PositionX > _camera.MaxX)
			{
				_camera.PositionX = _camera.MaxX;
			}

			if (_camera.PositionY < _camera.MinY)
			{
				_camera.PositionY = _camera.MinY;
			}

			if (_camera.PositionY > _camera.MaxY)
			{
				_camera.PositionY = _camera.MaxY;
			}
		}
	}

	#region Options
    [GenerateBooster]
	public class PlayerArcadeBehaviorSharedOptions : BasicPrefabBehaviorOptions<PlayerArcadeBehaviorInternalOptions>
	{
		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Spline ProgressPath { get; set; }

		#region Default Run Settings
		/// <summary>
		/// If player will run to the left, not to the right
		/// </summary>
		public bool ReverseDirection { get; set; }
		#endregion

		#region Default Common System Settings
		/// <summary>
		/// Ignore HP count
		/// </summary>
		public bool Immortal { get; set; }

		/// <summary>
		/// should player run by the path? if not, anyway continue to run
		/// </summary>
		public bool PathThroughObstacles { get; set; }
		#endregion

		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}

    [GenerateBooster]
	public class PlayerArcadeBehaviorInternalOptions : PrefabInternalOptions, IPrefabOptionsEditorRender
	{
		#region Editor Render Option
		public string PlayerSkeletonVariableName { get; set; }
		#endregion

		#region Animations Settings
		public PlayerArcadeBehaviorInternalOptions()
		{
			ShadowOffset = 0f;
			LandingDistance = 30f;
			LandingDamageDistance = 60;
			OnGroundsSensor = 40f;
			GravityDown = -30f;
			GravityUp = 30f;
		}

		[MoonNativeData(typeof(PlayerArcadeBehaviorOptions))]
		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Skeleton AnimationsContatainerObject { get; set; }

		private string _defeatGuiScriptName = Constants.DefeatGuiScriptName;

		/// <summary>
		/// The GUI SCRIPT object name which should be spawn in the player position after the defeat
		/// </summary>
		public string DefeatGuiScriptName
		{
			get
			{
				return _defeatGuiScriptName;
			}

			set
			{
				_defeatGuiScriptName = value;
			}
		}

		private string _finishLevelGuiScript = Constants.DefeatGuiScriptEndLevel;

		/// <summary>
		/// The GUI SCRIPT object name which should be spawn in the player position after the level replay
		/// </summary>
		public string FinishLevelGuiScriptName
		{
			get
			{
				return _finishLevelGuiScript;
			}

			set
			{
				_finishLevelGuiScript = value;
			}
		}
		#endregion

		#region Optional Particle Object Names Settings
		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy ParticlesSytemSteps { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy ParticlesSytemJump { get; set; }
		#endregion

		#region Optional Sound Objects Settings

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceLanding { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceJump { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceLandingPlatform { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceStepPlatform { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceAttack { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceHit { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceDamage { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceDefeat { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceStep { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceThreat { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceAfterHit { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourcePickup { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceStartLevel { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public Dummy SoundSourceFinishLevel { get; set; }

		#endregion

		#region Common System Settings
		/// <summary>
		/// If we have an animation for attack
		/// </summary>
		private bool _allowAttack = true;

		/// <summary>
		/// Should player use attack or not
		/// </summary>
		public bool AllowAttack
		{
			get
			{
				return _allowAttack;
			}
			set
			{
				_allowAttack = value;
			}
		}
		#endregion

		#region Physical Implementation Settings
		/// <summary>
		/// Gets/Sets the shadow Y offset
		/// </summary>
		public float ShadowOffset { get; set; }

		private float _shadowSize = 300;
		/// <summary>
		/// Gets/Sets the shadow size
		/// </summary>
		public float ShadowSize { get { return _shadowSize; } set { _shadowSize = value; } }

		private Vector _fixtureOffset = new Vector(0f, 35, 0f);
		/// <summary>
		/// Rigid body fixture offet.
		/// </summary>
		[MoonTypeConverter("Vector")]
		public Vector FixtureOffset { get { return _fixtureOffset; } set { _fixtureOffset = value; } }

		/// <summary>
		/// Sensors offset.
		/// </summary>
		[MoonTypeConverter("Vector")]
		public Vector SensorsOffset { get; set; }

		private float _fixtureRadius = 40f;
		/// <summary>
		/// Rigid body fixture radius.
		/// </summary>
		public float FixtureRadius { get { return _fixtureRadius; } set { _fixtureRadius = value; } }

		public float SensorReceiveDamageRadius { get; set; }

		public float HarmRadius { get; set; }
		#endregion

		#region Events Settings
		/// <summary>
		/// The event callend when player is harked
		/// </summary>
		[MoonUrl]
		public Event ReceiveDamage { get; set; }

		/// <summary>
		/// The event called when player is defeated
		/// </summary>
		[MoonUrl]
		public Event Defeat { get; set; }
		#endregion

		#region Horizontal Movemet Settings
		private float _runVelocity = 3f;

		public float RunVelocity { get { return _runVelocity; } set { _runVelocity = value; } }

		public float RunMinVelocity { get; set; }

		public float RunAccelerationTime { get; set; }

		/// <summary>
		/// If RunAccelerationTime is zero, this float division gives infinity or NaN rather than
		/// throwing. Example: RunVelocity 3, RunMinVelocity 1 and time 0.5 give an acceleration of
		/// 4.
		/// </summary>
		public float RunAcceleration { get { return ((RunVelocity - RunMinVelocity) / RunAccelerationTime); } }
		#endregion

		#region Vertical Movemet Settings
		/// <summary>
		/// damaging y speed
		/// </summary>
		public float DamageVelocity { get; set; }

		public float JumpTimeout { get; set; }

		private float _jumpVelocityY = 7f;

		/// <summary>
		/// The Y-axis speed when the player makes a jump
		/// </summary>
		public float JumpVelocityY { get { return _jumpVelocityY; } set { _jumpVelocityY = value; } }
		#endregion
	
		#region Air Settings
		/// <summary>
		/// Gets/Sets a distance from the ground after which landing animation releases and player goes to run
		/// </summary>
		public float LandingDamageDistance { get; set; }

		/// <summary>
		/// Gets/Sets a distance from the ground after which the air damage begins
		/// </summary>
		public float LandingDistance { get; set; }

		/// <summary>
		/// Gets or sets the sensor on the lands area
		/// </summary>
		public float OnGroundsSensor { get; set; }
		#endregion

		#region Gravity
		/// <summary>
		/// Gets or sets the gravity distance modifier applied to the player body when player is falling
		/// </summary>
		public float GravityDown { get; set; }

		/// <summary>
		/// Gets or sets the gravity distance modifier applied to the player body when player is jumping
		/// </summary>
		public float GravityUp { get; set; }
		#endregion

		#region Motile

		public bool Motile { get; set; }

		#endregion
		public void EditorRender(PrefabOptionsEditorRenderArgs e)
		{
			var centerPosition = e.Context.AbsolutePosition;
			// The preview arrows are the velocities scaled by 20 so they are visible. The default
			// RunVelocity of 3 draws a 60 unit arrow, and JumpVelocityY of 7 draws a 140 unit
			// arrow.
			e.Canvas.FillArrow(Color.IndianRed, centerPosition, centerPosition + (Vector.AxisX * RunVelocity * 20), 8);
			e.Canvas.FillArrow(Color.Green, centerPosition, centerPosition + (Vector.AxisY * JumpVelocityY * 20), 8);
			e.Canvas.DrawCircle(Color.IndianRed, centerPosition + FixtureOffset, FixtureRadius);
			// The damage sensor and the harm radius share SensorsOffset, while the body circle
			// uses FixtureOffset.
			e.Canvas.DrawCircle(Color.Yellow, centerPosition + SensorsOffset, SensorReceiveDamageRadius);
			e.Canvas.DrawCircle(Color.Red, centerPosition + SensorsOffset, HarmRadius);
		}
	}

    [GenerateBooster]
	public class PlayerArcadeBehaviorOptions : BasicNativeDataModel
	{
		#region Animation Name Settings
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameRun { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameFlyLanding { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameFlyUp { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameFlyDown { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameAttack { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameAttackAlternative { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameAttackFly { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameDamage { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameFlyDamage { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameDefeat { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameFlyAttackAltarnative { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameWalk { get; set; }
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameTalk { get; set; }
		#endregion
	}
	#endregion

	#region States

	public class PlayerStateBasicFly : PlayerState
	{ }
	

	public class PlayerStateFlyAttackAltarnative : PlayerState
	{
		public override void CheckStateChange()
		{
			// Damage is checked first. When it takes over, harming and the state change are
			// skipped for this frame.
			if(HandleDamage(true))
				return;

			Harm();

			// Touching the ground hands over to the ground alternative attack and passes the
			// current animation time, so the attack continues from the same point rather than
			// restarting.
			if (Controller.Behavior.IsOnGround)
			{
				Controller.SetState<PlayerStateAttackAlternative>(AnimationTime());
				return;
			}

			// If the animation finishes while still in the air, the player returns to the upward
			// flight state.
			if (!IsAnimationExecuting())
			{
				Controller.SetState<PlayerStateFlyUp>();
				return;
			}
		}
	}
	#endregion
}
