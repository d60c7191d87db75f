using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script;
using Zaldezo.Controls;

namespace Zaldezo.Misc
{
	[GenerateBooster]
	public class TutorialSharedOptions : BasicPrefabBehaviorOptions<PrefabInternalOptions>
	{
	}

	/// <summary>
	/// The tutorial pointer, of the level or (in the GUI scene) of the GUI. Each frame the level's
	/// objects may ask it to point at them (ZaldezoPrefabBehaviorBase.UpdateTutorial); a script may
	/// instead hold it on one object until the user taps (OverrideTutorialTarget), or close it with a
	/// null target.
	/// </summary>
	public class TutorialBehavior : ZaldezoPrefabBehaviorBase<TutorialSharedOptions>, IMotionBehavior
	{
		private VisualObject _target;
		private ScriptCommandState _state;
		private Vector? _request;
		private bool _requestInversed;
		private bool _targetInversed;

		public TutorialType Type { get; private set; }

		public override void Preload()
		{
			if (Scene is GuiScene gui)
			{
				SceneGraphBehavior.GuiTutorial = this;
				var swap = SceneGraphBehavior.SceneSwap;
				swap.WolfButton = gui.FindObjectByName("WolfButton");
				swap.ZaldezoButton = gui.FindObjectByName("ZaldezoButton");
				swap.ExitButton = gui.FindObjectByName("ExitButton");
				swap.ActionButton = gui.FindObjectByName("ActionButton");
			}
			else
				SceneGraphBehavior.Tutorial = this;
		}

		public override void Load(LoadArgs e)
		{
			Sender.Visible = false;
		}

		/// <summary>
		/// Points at <paramref name="target"/> (mirrored if <paramref name="inversed"/>) until the
		/// user taps; the state runs until then.
		/// </summary>
		public ScriptCommandState OverrideTutorialTarget(VisualObject target, bool inversed)
		{
			Finish();
			_target = target;
			_targetInversed = inversed;
			if (target == null)
				return ScriptCommandState.Empty;
			_state = new ScriptCommandState { IsExecuting = true };
			return _state;
		}

		/// <summary>
		/// Asks to point at <paramref name="position"/> this frame; the first ask wins.
		/// </summary>
		public void Show(Vector position, TutorialType type, bool inversed)
		{
			if (_request.HasValue)
				return;
			_request = position;
			Type = type;
			_requestInversed = inversed;
		}

		public override void Update(UpdateArgs e)
		{
			Vector? position = _target != null ? _target.AbsolutePosition : _request;
			Sender.Visible = position.HasValue;
			if (position.HasValue)
			{
				Sender.AbsolutePosition = new Vector(position.Value.x, position.Value.y, Sender.AbsolutePosition.z);
				Sender.ScaleX = MathF.Abs(Sender.ScaleX) * ((_target != null ? _targetInversed : _requestInversed) ? -1 : 1);
			}
			_request = null;
		}

		public void Motion(MotionArgs e)
		{
			if (_target != null && e.MotionInfo?.Type == MotionType.Down)
			{
				Finish();
				_target = null;
			}
		}

		private void Finish()
		{
			if (_state != null)
				_state.IsExecuting = false;
			_state = null;
		}
	}
}
