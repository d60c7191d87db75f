// Stand-in for the Moon engine's behaviour events: listeners get each raised event at once, and a
// behaviour can also poll the last event of a type that it has not seen yet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class BehaviorEventsManager
	{
		private readonly List<object> _listeners = new List<object>();
		private readonly Dictionary<Type, Tuple<long, object>> _last = new Dictionary<Type, Tuple<long, object>>();
		private readonly Dictionary<Tuple<object, Type>, long> _seen = new Dictionary<Tuple<object, Type>, long>();
		private long _sequence;

		public void AddEventListener(object listener)
		{
			if (!_listeners.Contains(listener))
				_listeners.Add(listener);
		}

		/// <summary>
		/// Told of each event raised.
		/// </summary>
		public event Action<object> EventRaised;

		public void RiseEvent<T>(T data)
		{
			EventRaised?.Invoke(data);
			_last[typeof(T)] = Tuple.Create(++_sequence, (object)data);
			foreach (var listener in _listeners.OfType<IBehaviorEventListener<T>>().ToArray())
				listener.EventRised(new BehaviorEventArgs<T> { Data = data });
		}

		/// <summary>
		/// The last event of type T raised since this listener last asked, or null.
		/// </summary>
		public T ListenEvent<T>(object listener) where T : class
		{
			if (!_last.TryGetValue(typeof(T), out var last))
				return null;
			var key = Tuple.Create(listener, typeof(T));
			if (_seen.TryGetValue(key, out var seen) && seen >= last.Item1)
				return null;
			_seen[key] = last.Item1;
			return (T)last.Item2;
		}
	}
}
