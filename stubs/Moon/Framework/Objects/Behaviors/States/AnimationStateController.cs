// Stand-in for the Moon engine's state controller: states by type, the current one updated each
// call, its animation found through the behaviour; and the behaviour's sounds.
using System;
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Components.Animations;

namespace Moon.Framework.Objects.Behaviors.States
{
	public class AnimationStateController<TBehavior> where TBehavior : IBehaviorAnimationContainer
	{
		private readonly Dictionary<Type, AnimationStateBase> _states = new Dictionary<Type, AnimationStateBase>();

		public AnimationStateController(TBehavior behavior)
			: this(behavior, false)
		{
		}

		public AnimationStateController(TBehavior behavior, bool forceLazy)
		{
			Behavior = behavior;
			AnimationController = new AnimationController(behavior);
		}

		public TBehavior Behavior { get; }

		public AnimationStateBase CurrentState { get; private set; }

		public AnimationController AnimationController { get; }

		public SoundController SoundController { get; } = new SoundController();

		public void AddState(AnimationStateBase state)
		{
			_states[state.GetType()] = state;
			var controllerProperty = state.GetType().GetProperty("Controller");
			if (controllerProperty != null && controllerProperty.PropertyType.IsInstanceOfType(this))
				controllerProperty.SetValue(state, this);
		}

		public void AddState<T>(T state) where T : AnimationStateBase
		{
			AddState((AnimationStateBase)state);
		}

		public void AddState<T>(string animationName) where T : AnimationStateBase, new()
		{
			AddState(new T { AnimationName = animationName });
		}

		public T GetState<T>() where T : AnimationStateBase
		{
			return _states.TryGetValue(typeof(T), out var state) ? (T)state : null;
		}

		public void SetState<T>() where T : AnimationStateBase
		{
			SetState<T>(0);
		}

		/// <summary>
		/// Makes the state of type T current, its animation started at <paramref name="time"/>.
		/// </summary>
		public void SetState<T>(float time) where T : AnimationStateBase
		{
			if (!_states.TryGetValue(typeof(T), out var state))
				throw new InvalidOperationException("No state " + typeof(T).Name);
			CurrentState?.StateDeactivated();
			CurrentState = state;
			state.Animation = AnimationController.Find(state.AnimationName);
			state.StateActivated();
			if (time > 0 && state.Animation != null)
				state.Animation.Advance(time);
		}

		public virtual void Update()
		{
			var state = CurrentState;
			if (state == null)
				return;
			state.BeforeUpdate();
			state.Update();
			if (state == CurrentState)
				state.AfterUpdate();
		}
	}
}
