using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Common;
using Zaldezo.Controls;

namespace Zaldezo.Players
{
	/// <summary>
	/// The hero: walks the scene graph where he is tapped (ladders, bridges and doors too, but no
	/// jumps or creeps, which are the wolf's), carries one box, pulls levers and turns valves in his
	/// own states.
	/// </summary>
	public class ZaldezoBehavior : ZaldezoPlayerBehaviorBase<ZaldezoSharedOptions, ZaldezoInternalOptions, ZaldezoAnimatorOptions>, IInputEnabler
	{
		private ZaldezoController _controller;
		private BoxBehavior _box;

		/// <summary>
		/// The hero carries no box.
		/// </summary>
		public bool FreeHands
		{
			get { return _box == null; }
		}

		public float CurrentVelocity
		{
			get { return GraphMover.CurrentVelocity; }
		}

		/// <summary>
		/// The angle of the valve wheel the hero turns, as the valve hands it over.
		/// </summary>
		public float VentilAngle { get; private set; }

		protected override int PlayerIndex
		{
			get { return Constants.DefaultPlayerIndex; }
		}

		protected override SoundController SoundController
		{
			get { return _controller.SoundController; }
		}

		protected override StateController InstanciateStateController()
		{
			return _controller = new ZaldezoController(this);
		}

		public override void Preload()
		{
			base.Preload();
			SceneGraphBehavior.Zaldezo = this;
		}

		public void SetState<T>()
		{
			_controller.SetState<T>();
		}

		public void SetSkin(string skin)
		{
			_controller.SetSkin(skin);
		}

		public void SetVentilAngle(float angle)
		{
			VentilAngle = angle;
		}

		/// <summary>
		/// Takes the box up; one box at a time.
		/// </summary>
		public bool TakeBox(BoxBehavior box)
		{
			if (_box != null)
				return false;
			_box = box;
			return true;
		}

		/// <summary>
		/// Puts the carried box down where the hero stands.
		/// </summary>
		public void PutBox()
		{
			if (_box == null)
				return;
			var box = _box;
			_box = null;
			box.Put(GetPosition());
		}

		public override void FocusCamera(Action callback)
		{
			SceneGraphBehavior.CameraController.TouchController.AddInputEnabler(this);
			SceneGraphBehavior.CameraController.SetTarget(this, () =>
			{
				PlayersMovement = true;
				SceneGraphBehavior.CameraController.TouchController.RemoveInputEnabler(this);
				SceneGraphBehavior.CameraController.SetTarget(null);

				if (NeedPlayVoiceEnabled)
				{
					NeedPlayVoiceEnabled = false;
					PlayVoiceEnabled();
				}

				callback?.Invoke();
			});
		}

		public override bool IsArcEnabled(SceneGraphArc arc)
		{
			if (arc.Type == SceneGraphArcType.Door && arc.UserData is IArcExternalEnabler enabler)
				return enabler.IsEnabled(this);

			if (arc.Type == SceneGraphArcType.Jump || arc.Type == SceneGraphArcType.Creep)
				return false;

			return !arc.BlockedByEnemy;
		}

		public override void Update(UpdateArgs e)
		{
			// The state of the last frame decides whether a tap may start a move now.
			StateAllowMotion = !_controller.LockMotions;

			base.Update(e);

			if (_box != null)
				_box.Carry(Options.InternalOptions.BoxHolder?.AbsolutePosition ?? GetPosition());
		}

		public bool IsInputEnabled
		{
			get { return !IsEnabled; }
		}
	}
}
