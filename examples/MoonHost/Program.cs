// Example host: does the Moon engine's part for the plug-in parts. It loads every registrator,
// then runs the commands given, separated by ';', keeping state from one to the next:
//   script <Function> [args...]   calls one script function and prints its results.
//   behaviour <key> [--frames N] [--touch x,y@frame ...] [--event EventDataX[:Field=value,...]@frame ...]
//                                 creates the behaviour by its key on a scene, runs N frames with
//                                 the touches (window pixels) and events, and prints what changed;
//                                 002's behaviours get a level around them (ZaldezoLevel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Analytics;

namespace MoonHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			MoonContext.Platform = new PlatformImplementation();
			PlatformFacade.Analytics = new PrintedAnalytics();
			var package = new DataPackage { PlayMode = true };
			foreach (var registrator in LoadRegistrators())
			{
				registrator.Register();
				registrator.LoadPackage(package);
				Console.WriteLine("registered " + registrator.GetType().FullName);
			}

			var facade = new ScriptFacade(package);
			var commands = string.Join(" ", args).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			foreach (var command in commands)
			{
				var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words[0] == "behaviour" && words.Length >= 2)
				{
					if (!RunBehaviour(package, words))
						return 1;
					continue;
				}
				if (words[0] != "script" || words.Length < 2)
				{
					Console.Error.WriteLine("usage: MoonHost script <Function> [args...] | behaviour <key> [--frames N] [--touch x,y@frame ...] [--event EventDataX[:Field=value,...]@frame ...] [; ...]");
					return 2;
				}

				var result = facade.Call(words[1], words.Skip(2).ToArray<object>(), out var outs);
				Console.WriteLine($"> {command}");
				if (result != null)
					Console.WriteLine($"  return = {result}");
				foreach (var pair in outs)
					Console.WriteLine($"  {pair.Key} = {pair.Value}");
			}
			return 0;
		}

		/// <summary>
		/// A touch at frame f goes down before that frame and is lifted (up, then a tap) before the
		/// next; an event is raised before its frame.
		/// </summary>
		private static bool RunBehaviour(DataPackage package, string[] words)
		{
			var frames = 60;
			var inputs = new List<Tuple<int, Action<BasicScene>>>();
			for (var i = 2; i + 1 < words.Length; i += 2)
			{
				var at = words[i + 1].LastIndexOf('@');
				var frame = at < 0 ? 1 : int.Parse(words[i + 1].Substring(at + 1));
				var what = at < 0 ? words[i + 1] : words[i + 1].Substring(0, at);
				if (words[i] == "--frames")
				{
					frames = int.Parse(words[i + 1]);
				}
				else if (words[i] == "--touch")
				{
					var xy = what.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
					var position = new Vector(xy[0], xy[1]);
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => scene.Motion(MotionType.Down, position)));
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame + 1, scene =>
					{
						scene.Motion(MotionType.Up, position);
						scene.Motion(MotionType.Touch, position);
					}));
				}
				else if (words[i] == "--event")
				{
					var data = CreateEvent(what);
					var rise = typeof(BehaviorEventsManager).GetMethod("RiseEvent").MakeGenericMethod(data.GetType());
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => rise.Invoke(scene.BehaviorEventsManager, new[] { data })));
				}
			}

			// 002's behaviours live in a level, which its scene behaviour loads and updates.
			var sender = ZaldezoLevel.Create(words[1], package, out var gameScene) ?? BehaviorsData.CreateBehavior(words[1]);
			if (sender == null)
			{
				Console.Error.WriteLine("no behaviour registered as " + words[1]);
				return false;
			}
			if (gameScene == null)
			{
				gameScene = new GameScene { Name = "scene", Package = package, Camera = sender as Camera ?? new Camera() };
				var layer = new Layer { Name = "layer" };
				gameScene.Layers.Add(layer);
				layer.AddObject(sender);
			}
			package.CurrentScene = gameScene;
			var frameNumber = 0;
			var lastEvents = new Dictionary<Type, int>();
			gameScene.BehaviorEventsManager.EventRaised += data =>
			{
				// An event raised on every frame is printed when it starts.
				if (!lastEvents.TryGetValue(data.GetType(), out var previous) || previous < frameNumber - 1)
					Console.WriteLine($"  frame {frameNumber}: event {Describe(data)}");
				lastEvents[data.GetType()] = frameNumber;
			};
			Action<Event> risen = e => Console.WriteLine($"  frame {frameNumber}: script event {e.Name} "
				+ string.Join(" ", (e.LastParameters ?? new Dictionary<string, object>()).Select(p => $"{p.Key}={p.Value}")));
			Event.Risen += risen;
			Console.WriteLine($"> behaviour {words[1]}: {sender.BehaviorInstance.GetType().FullName} on a {sender.GetType().Name}");
			string last = null;
			try
			{
				for (frameNumber = 1; frameNumber <= frames; frameNumber++)
				{
					foreach (var input in inputs.Where(t => t.Item1 == frameNumber))
						input.Item2(gameScene);
					gameScene.Update(1 / 60f);
					var state = ((BasicBehavior)sender.BehaviorInstance).StateController?.CurrentState?.GetType().Name ?? "-";
					var texts = new[] { sender }.Concat(sender.Childs).OfType<TextItem>().Select(t => $" text {t.Name}=\"{t.Text}\"");
					var now = FormattableString.Invariant($"position ({sender.AbsolutePosition.x:0.#}, {sender.AbsolutePosition.y:0.#}) visible {sender.Visible} alpha {sender.ColorA:0.##} state {state}") + string.Concat(texts);
					if (now != last)
						Console.WriteLine($"  frame {frameNumber}: {now}");
					last = now;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine($"  frame {frameNumber}: {e.GetType().Name}: {e.Message}");
				Console.WriteLine("    " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
				return false;
			}
			finally
			{
				Event.Risen -= risen;
			}
			return true;
		}

		/// <summary>
		/// A new event data object named by its type, with the fields given as Field=value
		/// (a list as value|value...).
		/// </summary>
		private static object CreateEvent(string text)
		{
			var parts = text.Split(':', 2);
			var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0]);
			var constructor = type.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
			var data = constructor.Invoke(new object[constructor.GetParameters().Length]);
			foreach (var assignment in parts.Length > 1 ? parts[1].Split(',') : new string[0])
			{
				var pair = assignment.Split('=', 2);
				var member = type.GetMember(pair[0]).First();
				var memberType = (member as FieldInfo)?.FieldType ?? ((PropertyInfo)member).PropertyType;
				// A list of parameters (object[]) is given as its texts separated by '|'.
				var value = memberType.IsEnum ? Enum.Parse(memberType, pair[1])
					: memberType == typeof(object[]) ? pair[1].Split('|')
					: Convert.ChangeType(pair[1], memberType, CultureInfo.InvariantCulture);
				if (member is FieldInfo field)
					field.SetValue(data, value);
				else
					((PropertyInfo)member).SetValue(data, value);
			}
			return data;
		}

		/// <summary>
		/// The event's type and its fields that hold more than their type's default.
		/// </summary>
		private static string Describe(object data)
		{
			var fields = data.GetType().GetFields().Where(f => !f.IsStatic)
				.Select(f => Tuple.Create(f.Name, f.GetValue(data)))
				.Where(f => f.Item2 != null && !f.Item2.Equals(f.Item2.GetType().IsValueType ? Activator.CreateInstance(f.Item2.GetType()) : null))
				.Select(f => f.Item1 + "=" + (f.Item2 is float x ? x.ToString("0.##", CultureInfo.InvariantCulture) : f.Item2 is object[] a ? string.Join(",", a) : f.Item2));
			return string.Join(" ", new[] { data.GetType().Name }.Concat(fields));
		}

		/// <summary>
		/// The platform's analytics service: prints each event.
		/// </summary>
		private class PrintedAnalytics : IAnalytics
		{
			public void Event(string name, Dictionary<string, string> attributes = null, Dictionary<string, float> metrics = null)
			{
				var values = (attributes ?? new Dictionary<string, string>()).Select(p => $"{p.Key}={p.Value}");
				Console.WriteLine($"  analytics {name} {string.Join(" ", values)}");
			}

			public void LoadScene(string name)
			{
			}

			public void Purchase(string currency, float price, string productId)
			{
			}
		}

		private static IEnumerable<IBeahviorsRegistrator> LoadRegistrators()
		{
			var folder = AppContext.BaseDirectory;
			foreach (var file in Directory.GetFiles(folder, "*.dll").OrderBy(f => f))
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (var type in types.Where(t => typeof(IBeahviorsRegistrator).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
					yield return (IBeahviorsRegistrator)Activator.CreateInstance(type);
			}
		}
	}
}
