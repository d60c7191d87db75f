using System.Collections.Generic;
using System.Threading.Tasks;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Controls;

namespace Zaldezo.Npc
{
	[GenerateBooster]
	public class AntagonistInternalOptions : PrefabInternalOptions
	{
		/// <summary>
		/// Seconds each of the antagonist's acts (a teleport, a toggle, a dare) lasts.
		/// </summary>
		public float ActDuration { get; set; } = 0.5f;
	}

	[GenerateBooster]
	public class AntagonistSharedOptions : BasicPrefabBehaviorOptions<AntagonistInternalOptions>
	{
	}

	/// <summary>
	/// The scripts' villain: he teleports (fades out, moves, fades in), flips objects and levers
	/// against the heroes, dares them, and disappears or is defeated. Each act takes ActDuration
	/// seconds of frames and its task ends with it.
	/// </summary>
	public class AntagonistBehavior : ZaldezoPrefabBehaviorBase<AntagonistSharedOptions>
	{
		private readonly Queue<KeyValuePair<System.Action<float>, TaskCompletionSource<bool>>> _acts = new Queue<KeyValuePair<System.Action<float>, TaskCompletionSource<bool>>>();
		private float _actTime;

		public bool Defeated { get; private set; }

		public override void Load(LoadArgs e)
		{
			SceneGraphBehavior.Antagonist = this;
		}

		public Task TeleportTo(VisualObject target, bool fade, bool inverse, float delay)
		{
			var from = Sender.AbsolutePosition;
			return Act(t =>
			{
				if (fade)
					Sender.ColorA = MathF.Abs(1 - 2 * t);
				if (t >= 0.5f && target != null)
				{
					Sender.AbsolutePosition = new Vector(target.AbsolutePosition.x, target.AbsolutePosition.y, from.z);
					Sender.ScaleX = MathF.Abs(Sender.ScaleX) * (inverse ? -1 : 1);
				}
			});
		}

		/// <summary>
		/// Switches the object's behaviour (a door, a lift) at the end of the act.
		/// </summary>
		public Task ToggleObjectState(Prefab target)
		{
			return Act(t =>
			{
				if (t >= 1 && target?.BehaviorInstance is ITriggerBehavior trigger)
					trigger.Enabled = !trigger.Enabled;
			});
		}

		/// <summary>
		/// Pulls the lever at the end of the act, as a script would.
		/// </summary>
		public Task ToggleTriggerState(Prefab target)
		{
			return Act(t =>
			{
				if (t >= 1 && target?.BehaviorInstance is TriggerBehavior trigger)
					trigger.RemoteChangeTrigger();
			});
		}

		public Task Dare()
		{
			return Act(t => { });
		}

		public void Disappear()
		{
			Act(t => Sender.ColorA = 1 - t);
			Act(t => Sender.Visible = t < 1);
		}

		public void Defeat()
		{
			Defeated = true;
			Disappear();
		}

		private Task Act(System.Action<float> act)
		{
			var source = new TaskCompletionSource<bool>();
			_acts.Enqueue(new KeyValuePair<System.Action<float>, TaskCompletionSource<bool>>(act, source));
			return source.Task;
		}

		public override void Update(UpdateArgs e)
		{
			if (_acts.Count == 0)
				return;

			var act = _acts.Peek();
			var duration = Options.InternalOptions.ActDuration;
			_actTime += e.Time;
			var t = duration > 0 ? MathF.Saturate(_actTime / duration) : 1;
			act.Key(t);
			if (t < 1)
				return;

			_acts.Dequeue();
			_actTime = 0;
			act.Value.SetResult(true);
		}
	}
}
