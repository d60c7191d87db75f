// Stand-in for the Moon engine's behaviour registry: key -> behaviour type and options type, the
// registered script executors, and a behaviour created by its key with a new sender and default options.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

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
	
		/// <summary>
		/// A new sender of the behaviour's sender type (a prefab for a prefab behaviour), named after
		/// the key, with the behaviour registered under <paramref name="key"/> and default options;
		/// null for an unknown key.
		/// </summary>
		public static VisualObject CreateBehavior(string key)
		{
			if (!_behaviors.TryGetValue(key, out var entry))
				return null;
			var sender = (VisualObject)Activator.CreateInstance(SenderType(entry.Item1));
			sender.Name = key.Substring(key.LastIndexOf('.') + 1);
			if (entry.Item2 != null)
			{
				var options = Activator.CreateInstance(entry.Item2);
				FillDefaults(options, sender);
				sender.BehaviorOptions = options;
			}
			sender.BehaviorInstance = Activator.CreateInstance(entry.Item1);
			return sender;
		}

		private static Type SenderType(Type behavior)
		{
			for (var type = behavior; type != null; type = type.BaseType)
			{
				if (!type.IsGenericType)
					continue;
				if (type.GetGenericTypeDefinition() == typeof(PrefabBehavior<>))
					return typeof(Prefab);
				if (type.GetGenericTypeDefinition() == typeof(Behavior<>))
					return type.GetGenericArguments()[0];
			}
			return typeof(VisualObject);
		}

		/// <summary>
		/// Options as the editor leaves them: [MoonDefaultValue] where the property holds its type's
		/// default; a blank object, a child of the sender, for each scene object the options name
		/// (by its converter, editor or native data); internal and nested ("ClassCreater") options
		/// created and filled the same way.
		/// </summary>
		private static void FillDefaults(object options, VisualObject sender)
		{
			foreach (var property in options.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length > 0 || property.GetSetMethod(true) == null)
					continue;
				var type = property.PropertyType;
				var value = property.GetValue(options);
				var converters = property.GetCustomAttributes<MoonTypeConverterAttribute>().Select(c => c.Converter)
					.Concat(property.GetCustomAttributes<MoonTypeEditorAttribute>().Select(e => e.Editor)).ToArray();
				var nativeData = property.GetCustomAttribute<MoonNativeDataAttribute>();
				var defaultValue = property.GetCustomAttribute<MoonDefaultValueAttribute>();
				var nested = property.Name == "InternalOptions" || converters.Contains("ClassCreater");
				if (defaultValue != null && Equals(value, type.IsValueType ? Activator.CreateInstance(type) : null))
				{
					property.SetValue(options, Parse(defaultValue.Value, type));
				}
				else if (value == null && typeof(VisualObject).IsAssignableFrom(type) && !type.IsAbstract
					&& (nativeData != null || converters.Intersect(new[] { "CustomObject", "VisualObject", "CustomVisualObject" }).Any()))
				{
					var blank = (VisualObject)Activator.CreateInstance(type);
					blank.Name = property.Name;
					if (nativeData != null)
						blank.NativeDataModel = BlankNativeData(nativeData.Type, blank);
					sender.Childs.Add(blank);
					property.SetValue(options, blank);
				}
				else if (nested && value == null && type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
				{
					property.SetValue(options, value = Activator.CreateInstance(type));
				}
				if (nested && value != null)
					FillDefaults(value, sender);
			}
		}

		/// <summary>
		/// The object's data model, each animation it names a blank placeholder animation on the
		/// object, named after the property.
		/// </summary>
		private static object BlankNativeData(Type type, VisualObject owner)
		{
			var data = Activator.CreateInstance(type);
			foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.PropertyType != typeof(string) || property.GetSetMethod() == null || property.GetValue(data) != null
					|| !property.GetCustomAttributes<MoonTypeConverterAttribute>().Any(c => c.Converter == "AnimationName"))
					continue;
				owner.Components.Add(new SkeletonAnimation { Name = property.Name });
				property.SetValue(data, property.Name);
			}
			return data;
		}

		private static object Parse(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type == typeof(float) || type == typeof(double))
				text = text.TrimEnd('f', 'F', 'd', 'D');
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
