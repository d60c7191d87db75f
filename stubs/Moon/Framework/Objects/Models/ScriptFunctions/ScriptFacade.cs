// Stand-in for the Moon engine's script facade: calls a script function by its display name on the
// registered script executors, with the return value and the out values; an object is named by its
// name in the current scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Moon.Framework.Core;

namespace Moon.Framework.Objects.Models.ScriptFunctions
{
	public class ScriptFacade
	{
		private bool _referencesSet;

		public ScriptFacade(DataPackage package)
		{
			Package = package;
		}

		public DataPackage Package { get; }

		public Scenes.BasicScene Scene => Package?.CurrentScene;

		/// <summary>
		/// Calls the function named <paramref name="name"/> ("Function" or "Executor.Function").
		/// <paramref name="args"/> fill the in parameters in order; text is converted to the
		/// parameter's type (for an object, text is its path in the current scene). The out values come back in <paramref name="outs"/>, by parameter name.
		/// </summary>
		public object Call(string name, object[] args, out Dictionary<string, object> outs)
		{
			HandReferences();
			var found = FindFunction(name);
			if (found == null)
				throw new MissingMethodException("No script function " + name);

			var parameters = found.Item2.GetParameters();
			var values = new object[parameters.Length];
			var next = 0;
			for (var i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].IsOut)
					continue;
				values[i] = next < args.Length ? Convert(args[next++], parameters[i].ParameterType) : parameters[i].DefaultValue;
			}

			var result = found.Item2.Invoke(found.Item1, values);
			outs = new Dictionary<string, object>();
			for (var i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].IsOut)
					outs[parameters[i].Name] = values[i];
			}
			return result;
		}

		private void HandReferences()
		{
			if (_referencesSet)
				return;
			_referencesSet = true;
			foreach (var executor in BehaviorsData.ScriptExecutors)
			{
				if (executor is IDataPackageReference packageReference)
					packageReference.DataPackage = Package;
				if (executor is IScriptFacadeReference facadeReference)
					facadeReference.ScriptFacade = this;
			}
		}

		private static Tuple<object, MethodInfo> FindFunction(string name)
		{
			var dot = name.LastIndexOf('.');
			var owner = dot < 0 ? null : name.Substring(0, dot);
			var function = name.Substring(dot + 1);
			foreach (var executor in BehaviorsData.ScriptExecutors)
			{
				var type = executor.GetType();
				if (owner != null && owner != type.Name && owner != DisplayName(type, type.Name))
					continue;
				var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
					.FirstOrDefault(m => DisplayName(m, m.Name) == function);
				if (method != null)
					return Tuple.Create(executor, method);
			}
			return null;
		}

		private static string DisplayName(MemberInfo member, string fallback)
		{
			return member.GetCustomAttribute<MoonDisplayNameAttribute>()?.Name ?? fallback;
		}

		private object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (typeof(Abstracts.VisualObject).IsAssignableFrom(type))
				return Package?.CurrentScene?.FindObjectByPath(value.ToString()) ?? Package?.CurrentScene?.FindObjectByName(value.ToString());
			if (type.IsEnum)
				return Enum.Parse(type, value.ToString(), true);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
