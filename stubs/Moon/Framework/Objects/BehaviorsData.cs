// Stand-in for the Moon engine's behaviour registry: key -> behaviour type and options type, the
// registered script executors, and a behaviour created by its key with a new sender (or on a scene)
// and default options; the loader that writes an option of the scene data into its field.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace Moon.Framework.Objects
{
	public static class BehaviorsData
	{
		// The parts may register from several threads while scenes already run (the tests do).
		private static readonly ConcurrentDictionary<string, Tuple<Type, Type>> _behaviors = new ConcurrentDictionary<string, Tuple<Type, Type>>();
		private static readonly List<object> _scriptExecutors = new List<object>();

		/// <summary>
		/// Key -> (behaviour type, options type or null).
		/// </summary>
		public static IReadOnlyDictionary<string, Tuple<Type, Type>> Behaviors => _behaviors;

		public static IReadOnlyList<object> ScriptExecutors
		{
			get
			{
				lock (_scriptExecutors)
					return _scriptExecutors.ToArray();
			}
		}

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
			lock (_scriptExecutors)
			{
				if (!_scriptExecutors.Contains(executor))
					_scriptExecutors.Add(executor);
			}
		}
	
		/// <summary>
		/// A new sender of the behaviour's sender type (a prefab for a prefab behaviour), named after
		/// the key, with the behaviour registered under <paramref name="key"/> and default options;
		/// null for an unknown key.
		/// </summary>
		public static VisualObject CreateBehavior(string key)
		{
			if (!_behaviors.TryGetValue(key, out var entry) || typeof(BasicScene).IsAssignableFrom(SenderType(entry.Item1)))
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

		/// <summary>
		/// A new scene of the sender type of the scene behaviour registered under
		/// <paramref name="key"/>, with the behaviour and default options, and a layer "DefaultLayer"
		/// that holds the blank objects the options name; null for an unknown key or an object's behaviour.
		/// </summary>
		public static BasicScene CreateSceneBehavior(string key)
		{
			if (!_behaviors.TryGetValue(key, out var entry) || !typeof(BasicScene).IsAssignableFrom(SenderType(entry.Item1)))
				return null;
			var scene = (BasicScene)Activator.CreateInstance(SenderType(entry.Item1));
			scene.Name = key.Substring(key.LastIndexOf('.') + 1);
			scene.Layers.Add(new Layer { Name = "DefaultLayer" });
			CreateSceneBehavior(key, scene);
			return scene;
		}

		/// <summary>
		/// Puts the scene behaviour registered under <paramref name="key"/> on
		/// <paramref name="scene"/> with default options (blank objects go in its first layer);
		/// false for an unknown key or an object's behaviour.
		/// </summary>
		public static bool CreateSceneBehavior(string key, BasicScene scene)
		{
			if (!_behaviors.TryGetValue(key, out var entry) || !typeof(BasicScene).IsAssignableFrom(SenderType(entry.Item1)))
				return false;
			if (entry.Item2 != null)
				scene.BehaviorOptions = NewOptions(entry.Item2, scene.Layers.First());
			scene.BehaviorInstance = Activator.CreateInstance(entry.Item1);
			return true;
		}

		/// <summary>
		/// New options of <paramref name="type"/> as the engine's loader leaves them (see FillDefaults);
		/// blank objects go under <paramref name="owner"/>.
		/// </summary>
		public static object NewOptions(Type type, VisualObject owner)
		{
			var options = Activator.CreateInstance(type);
			FillDefaults(options, owner);
			return options;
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
		/// Options as the editor leaves them: [MoonDefaultValue] where the property (or the field its
		/// getter reads, for a property with no setter) holds its type's default; empty options lists
		/// where their fields hold none; a blank object, a child of the sender, for each scene object the options name
		/// (by its converter, editor or native data); internal and nested ("ClassCreater") options
		/// created and filled the same way.
		/// </summary>
		private static void FillDefaults(object options, VisualObject sender)
		{
			foreach (var field in Fields(options.GetType()))
			{
				if (field.GetValue(options) == null && IsList(field.FieldType))
					field.SetValue(options, Activator.CreateInstance(field.FieldType));
			}
			foreach (var property in options.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				var backingField = property.GetSetMethod(true) == null ? BackingField(property) : null;
				if (property.GetIndexParameters().Length > 0 || (property.GetSetMethod(true) == null && backingField == null))
					continue;
				Action<object> set = v =>
				{
					if (backingField != null)
						backingField.SetValue(options, v);
					else
						property.SetValue(options, v);
				};
				var type = property.PropertyType;
				var value = property.GetValue(options);
				var converters = property.GetCustomAttributes<MoonTypeConverterAttribute>().Select(c => c.Converter)
					.Concat(property.GetCustomAttributes<MoonTypeEditorAttribute>().Select(e => e.Editor)).ToArray();
				var nativeData = property.GetCustomAttribute<MoonNativeDataAttribute>();
				var defaultValue = property.GetCustomAttribute<MoonDefaultValueAttribute>();
				var nested = property.Name == "InternalOptions" || converters.Contains("ClassCreater");
				if (defaultValue != null && Equals(value, type.IsValueType ? Activator.CreateInstance(type) : null))
				{
					set(Parse(defaultValue.Value, type));
				}
				else if (value == null && typeof(VisualObject).IsAssignableFrom(type) && !type.IsAbstract
					&& (nativeData != null || converters.Intersect(new[] { "CustomObject", "VisualObject", "CustomVisualObject" }).Any()))
				{
					var blank = (VisualObject)Activator.CreateInstance(type);
					blank.Name = property.Name;
					if (nativeData != null)
						blank.NativeDataModel = BlankNativeData(nativeData.Type, blank);
					sender.Childs.Add(blank);
					set(blank);
				}
				else if (value == null && type == typeof(Event))
				{
					set(new Event { Name = property.Name });
				}
				else if (nested && value == null && type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
				{
					set(value = Activator.CreateInstance(type));
				}
				if (nested && value != null)
					FillDefaults(value, sender);
			}
		}

		/// <summary>
		/// Puts a value of scene data into options, as the engine's loader does: <paramref name="path"/>
		/// names properties (or the fields they read) separated by '.', and an options list by its
		/// name or field with the item's index, e.g. "labirinthVersion[0].Graph.graph[1].EndPoint0";
		/// missing list items and nested options are made as FillDefaults leaves them. The text
		/// becomes the member's type; an event is a new event of that name.
		/// </summary>
		public static void SetOption(object options, string path, string text, VisualObject owner = null)
		{
			var target = options;
			var parts = path.Split('.');
			for (var i = 0; i < parts.Length; i++)
			{
				var bracket = parts[i].IndexOf('[');
				var name = bracket < 0 ? parts[i] : parts[i].Substring(0, bracket);
				var type = target.GetType();
				var field = Fields(type).FirstOrDefault(f => IsList(f.FieldType) && f.FieldType.GetProperty("Name").GetValue(f.GetValue(target)) as string == name)
					?? (type.GetProperty(name) is PropertyInfo property ? (ReadField(property) is FieldInfo read && IsList(read.FieldType) ? read : null) : null)
					?? Fields(type).FirstOrDefault(f => f.Name == name || f.Name == "_" + name);
				var member = (object)type.GetProperty(name) ?? field;
				if (bracket >= 0)
				{
					var list = field.GetValue(target);
					var index = int.Parse(parts[i].Substring(bracket + 1).TrimEnd(']'), CultureInfo.InvariantCulture);
					var itemType = list.GetType().GetProperty("ListItems").PropertyType.GetElementType();
					var add = list.GetType().GetMethod("Add");
					var items = (Array)list.GetType().GetProperty("ListItems").GetValue(list);
					for (var n = items.Length; n <= index; n++)
						add.Invoke(list, new[] { itemType == typeof(string) ? (i == parts.Length - 1 ? text : null) : NewOptions(itemType, owner) });
					target = ((Array)list.GetType().GetProperty("ListItems").GetValue(list)).GetValue(index);
					continue;
				}
				var valueType = (member as PropertyInfo)?.PropertyType ?? ((FieldInfo)member).FieldType;
				var backing = member is PropertyInfo p && p.GetSetMethod(true) == null ? BackingField(p) : null;
				Action<object> set = v =>
				{
					if (member is PropertyInfo settable && settable.GetSetMethod(true) != null)
						settable.SetValue(target, v);
					else
						(backing ?? (FieldInfo)member).SetValue(target, v);
				};
				if (i == parts.Length - 1)
				{
					set(valueType == typeof(Models.Events.Event) ? new Models.Events.Event { Name = text } : Parse(text, valueType));
					return;
				}
				var next = member is PropertyInfo getter ? getter.GetValue(target) : ((FieldInfo)member).GetValue(target);
				if (next == null)
					set(next = NewOptions(valueType, owner));
				target = next;
			}
		}

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					yield return field;
			}
		}

		private static bool IsList(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ListImplementation<>))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The field of this that <paramref name="property"/>'s getter loads first, or null.
		/// </summary>
		private static FieldInfo ReadField(PropertyInfo property)
		{
			var getter = property.GetGetMethod(true);
			var code = getter?.GetMethodBody()?.GetILAsByteArray();
			for (var i = 1; code != null && i + 4 < code.Length; i++)
			{
				// ldarg.0, then ldfld with its field token.
				if (code[i - 1] == 0x02 && code[i] == 0x7B)
					return getter.Module.ResolveField(BitConverter.ToInt32(code, i + 1), property.DeclaringType.GetGenericArguments(), null);
			}
			return null;
		}

		/// <summary>
		/// The field that a property with no setter returns, or null.
		/// </summary>
		private static FieldInfo BackingField(PropertyInfo property)
		{
			var field = ReadField(property);
			return field?.FieldType == property.PropertyType ? field : null;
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
			if (type == typeof(Mathematics.Color))
				return new Mathematics.Color(Convert.ToUInt32(text, 16));
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type == typeof(float) || type == typeof(double))
				text = text.TrimEnd('f', 'F', 'd', 'D');
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
