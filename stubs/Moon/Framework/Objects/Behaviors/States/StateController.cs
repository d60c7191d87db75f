// Stand-in for the Moon engine's state controller: states by type, the current one updated each
// call.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Objects.Behaviors.States
{
	public abstract class StateController : IStateController
	{
		private readonly Dictionary<Type, AnimationStateBase> _states = new Dictionary<Type, AnimationStateBase>();

		public AnimationStateBase CurrentState { get; private set; }

		/// <summary>
		/// A disabled controller keeps its state but does not update it.
		/// </summary>
		public bool Enabled { get; set; } = true;

		public void AddState(AnimationStateBase state)
		{
			_states[state.GetType()] = state;
			state.BindController(this);
		}

		public void AddState<T>(T state) where T : AnimationStateBase
		{
			AddState((AnimationStateBase)state);
		}

		public void AddState<T>(string animationName) where T : AnimationStateBase, new()
		{
			AddState(new T { AnimationName = animationName });
		}

		public void AddState<T>() where T : AnimationStateBase, new()
		{
			AddState(new T());
		}

		public bool HasState<T>()
		{
			return _states.ContainsKey(typeof(T));
		}

		public void SetState<T>()
		{
			SetState<T>(0);
		}

		/// <summary>
		/// Makes the state of type T current, its animation started at <paramref name="time"/>.
		/// </summary>
		public void SetState<T>(float time)
		{
			if (!_states.TryGetValue(typeof(T), out var state))
				throw new InvalidOperationException("No state " + typeof(T).Name);
			CurrentState?.StateDeactivated();
			CurrentState = state;
			state.Animation = FindAnimation(state.AnimationName);
			state.StateActivated();
			if (time > 0)
				state.Animation?.Advance(time);
		}

		/// <summary>
		/// The animation a state plays; a controller without animations finds none.
		/// </summary>
		protected virtual Models.Components.Animations.BasicAnimation FindAnimation(string name)
		{
			return null;
		}

		public virtual void Update()
		{
			var state = CurrentState;
			if (state == null || !Enabled)
				return;
			state.BeforeUpdate();
			state.Update();
			if (state == CurrentState)
				state.AfterUpdate();
		}
	}
}
