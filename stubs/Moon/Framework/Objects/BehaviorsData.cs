// Stand-in for the Moon engine's behaviour registry: key -> behaviour type and options type, and
// the registered script executors.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Objects
{
	public static class BehaviorsData
	{
		private static readonly Dictionary<string, Tuple<Type, Type>> _behaviors = new Dictionary<string, Tuple<Type, Type>>();
		private static readonly List<object> _scriptExecutors = new List<object>();

		/// <summary>
		/// Key -> (behaviour type, options type or null).
		/// </summary>
		public static IReadOnlyDictionary<string, Tuple<Type, Type>> Behaviors => _behaviors;

		public static IReadOnlyList<object> ScriptExecutors => _scriptExecutors;

		public static void RegisterBehavior<TBehavior, TOptions>(string key)
		{
			_behaviors[key] = Tuple.Create(typeof(TBehavior), typeof(TOptions));
		}

		public static void RegisterBehavior<TBehavior>(string key)
		{
			_behaviors[key] = Tuple.Create(typeof(TBehavior), (Type)null);
		}

		public static void RegisterScriptExecutor(object executor)
		{
			if (!_scriptExecutors.Contains(executor))
				_scriptExecutors.Add(executor);
		}
	}
}
