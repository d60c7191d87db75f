// Example host: does the Moon engine's part for the plug-in parts. It loads every registrator,
// then runs the commands given, separated by ';', keeping state from one to the next:
//   script <Function> [args...]   calls one script function and prints its results.
//   behaviour <key> [--frames N] [--touch x,y@frame ...] [--event EventDataX[:Field=value,...]@frame ...]
//             [--size w,h] [--object Type|key:path[@x,y[,w,h]] ...] [--set Option.Path=value ...]
//             [--drag x0,y0:x1,y1@frame ...] [--script Function[:arg,...]@frame ...] [--watch path ...]
//                                 creates the behaviour by its key on a scene (or on the scene
//                                 itself), with the objects and options given, runs N frames with
//                                 the touches (window pixels), drags, events and script calls, and
//                                 prints what changed.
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
using Moon.Framework.Objects.Models.Components;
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
			PlatformFacade.TouchScreen = new Moon.Framework.Platform.Input.TouchScreen();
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
					if (!RunBehaviour(package, facade, words))
						return 1;
					continue;
				}
				if (words[0] != "script" || words.Length < 2)
				{
					Console.Error.WriteLine("usage: MoonHost script <Function> [args...] | behaviour <key> [--frames N] [--touch x,y@frame ...] [--event EventDataX[:Field=value,...]@frame ...] [--size w,h] [--object Type|key:path[@x,y[,w,h]] ...] [--set Option.Path=value ...] [--drag x0,y0:x1,y1@frame ...] [--script Function[:arg,...]@frame ...] [--watch path ...] [; ...]");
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
		/// next; a drag goes down before frame f, moves before each of the next 10 frames and is
		/// lifted before the 11th; an event is raised, and a script function called, before its frame.
		/// </summary>
		private static int frameNumber;

		private static bool RunBehaviour(DataPackage package, ScriptFacade facade, string[] words)
		{
			var frames = 60;
			var inputs = new List<Tuple<int, Action<BasicScene>>>();
			var objects = new List<string>();
			var settings = new List<string>();
			var watched = new List<string>();
			float[] size = null;
			for (var i = 2; i + 1 < words.Length; i += 2)
			{
				var at = new[] { "--object", "--set", "--watch", "--size" }.Contains(words[i]) ? -1 : words[i + 1].LastIndexOf('@');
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
				else if (words[i] == "--drag")
				{
					var ends = what.Split(':').Select(p => p.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
					for (var step = 0; step <= 11; step++)
					{
						var t = Math.Min(step, 10) / 10f;
						var position = new Vector(ends[0][0] + (ends[1][0] - ends[0][0]) * t, ends[0][1] + (ends[1][1] - ends[0][1]) * t);
						var type = step == 0 ? MotionType.Down : step == 11 ? MotionType.Up : MotionType.Move;
						inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame + step, scene => scene.Motion(type, position)));
					}
				}
				else if (words[i] == "--script")
				{
					var call = what.Split(':', 2);
					var arguments = call.Length > 1 ? call[1].Split(',') : new string[0];
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene =>
					{
						var result = facade.Call(call[0], arguments, out var outs);
						Console.WriteLine($"  frame {frameNumber}: script {call[0]}" + (result != null ? $" = {result}" : ""));
					}));
				}
				else if (words[i] == "--object")
				{
					objects.Add(words[i + 1]);
				}
				else if (words[i] == "--set")
				{
					settings.Add(words[i + 1]);
				}
				else if (words[i] == "--size")
				{
					size = what.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				}
				else if (words[i] == "--watch")
				{
					watched.Add(words[i + 1]);
				}
				else if (words[i] == "--event")
				{
					var data = CreateEvent(what);
					var rise = typeof(BehaviorEventsManager).GetMethod("RiseEvent").MakeGenericMethod(data.GetType());
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => rise.Invoke(scene.BehaviorEventsManager, new[] { data })));
				}
			}

			var sender = BehaviorsData.CreateBehavior(words[1]);
			var gameScene = new GameScene { Name = "scene", Package = package, Camera = sender as Camera ?? new Camera() };
			package.CurrentScene = gameScene;
			var layer = new Layer { Name = "layer" };
			gameScene.Layers.Add(layer);
			if (sender != null)
			{
				layer.AddObject(sender);
				sender.Width = size?[0] ?? sender.Width;
				sender.Height = size?[1] ?? sender.Height;
			}
			else if (!BehaviorsData.CreateBehavior(words[1], gameScene))
			{
				Console.Error.WriteLine("no behaviour registered as " + words[1]);
				return false;
			}
			foreach (var text in objects)
				AddObject(gameScene, text);
			foreach (var text in settings)
			{
				var pair = text.Split('=', 2);
				BehaviorsData.SetOption(sender?.BehaviorOptions ?? gameScene.BehaviorOptions, pair[0], pair[1]);
			}
			var behavior = (BasicBehavior)(sender?.BehaviorInstance ?? gameScene.BehaviorInstance);
			var lastEvents = new Dictionary<Type, int>();
			gameScene.BehaviorEventsManager.EventRaised += data =>
			{
				// An event raised on every frame is printed when it starts.
				if (!lastEvents.TryGetValue(data.GetType(), out var previous) || previous < frameNumber - 1)
					Console.WriteLine($"  frame {frameNumber}: event {Describe(data)}");
				lastEvents[data.GetType()] = frameNumber;
			};
			// A script event raised again on the next frame with the same parameters is not printed again.
			var lastScriptEvents = new Dictionary<string, Tuple<int, string>>();
			Action<Event> risen = e =>
			{
				var text = $"script event {e.Name} " + string.Join(" ", (e.LastParameters ?? new Dictionary<string, object>()).Select(p => FormattableString.Invariant($"{p.Key}={(p.Value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : p.Value)}")));
				if (!lastScriptEvents.TryGetValue(e.Name ?? "", out var previous) || previous.Item2 != text || previous.Item1 < frameNumber - 1)
					Console.WriteLine($"  frame {frameNumber}: {text}");
				lastScriptEvents[e.Name ?? ""] = Tuple.Create(frameNumber, text);
			};
			Event.Risen += risen;
			EventHandler<Moon.Framework.Utilities.MessageEventArgs> logged = (s, e) => Console.WriteLine($"  frame {frameNumber}: log {e.Value}");
			Moon.Framework.Utilities.Log.Instance.MessageHandler += logged;
			Console.WriteLine($"> behaviour {words[1]}: {behavior.GetType().FullName} on a {(sender?.GetType() ?? gameScene.GetType()).Name}");
			var last = new Dictionary<string, string>();
			try
			{
				for (frameNumber = 1; frameNumber <= frames; frameNumber++)
				{
					foreach (var input in inputs.Where(t => t.Item1 == frameNumber))
						input.Item2(gameScene);
					gameScene.Update(1 / 60f);
					var state = behavior.StateController?.CurrentState?.GetType().Name ?? "-";
					var shown = watched.Select(path => Tuple.Create(path, gameScene.FindObjectByPath(path)));
					if (sender != null)
						shown = new[] { Tuple.Create("", sender) }.Concat(shown);
					foreach (var item in shown.Where(t => t.Item2 != null))
					{
						var texts = new[] { item.Item2 }.Concat(item.Item2.Childs).OfType<TextItem>().Select(t => $" text {t.Name}=\"{t.Text}\"");
						var now = (item.Item1 == "" ? "" : item.Item1 + ": ") + FormattableString.Invariant($"position ({item.Item2.AbsolutePosition.x:0.#}, {item.Item2.AbsolutePosition.y:0.#}) visible {item.Item2.Visible} alpha {item.Item2.ColorA:0.##}")
							+ (item.Item1 == "" ? $" state {state}" : "") + string.Concat(texts);
						if (!last.TryGetValue(item.Item1, out var before) || now != before)
							Console.WriteLine($"  frame {frameNumber}: {now}");
						last[item.Item1] = now;
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine($"  frame {frameNumber}: {e.GetType().Name}: {e.Message}");
				Console.WriteLine(e.StackTrace);
				return false;
			}
			finally
			{
				Event.Risen -= risen;
				Moon.Framework.Utilities.Log.Instance.MessageHandler -= logged;
			}
			return true;
		}

		/// <summary>
		/// Adds an object, Type:path[@x,y[,w,h]]: the type is an engine object type, or the key of
		/// a registered behaviour (its sender is added); it goes under the object its path names
		/// (in the layer for a bare name), at x, y from its parent, w by h in size. A component type
		/// (a sound, an animation) is added to that object, named after the path's last name.
		/// </summary>
		private static void AddObject(GameScene scene, string text)
		{
			var at = text.Split('@');
			var kind = at[0].Split(':', 2);
			var numbers = at.Length > 1 ? at[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : new float[0];
			var slash = kind[1].LastIndexOf('/');
			var parent = slash < 0 ? scene.Layers[0] : scene.FindObjectByPath(kind[1].Substring(0, slash));
			var type = typeof(VisualObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == kind[0] && !t.IsAbstract);
			if (type != null && typeof(BasicComponent).IsAssignableFrom(type))
			{
				var component = (BasicComponent)Activator.CreateInstance(type);
				component.Name = kind[1].Substring(slash + 1);
				parent.Components.Add(component);
				return;
			}
			var item = BehaviorsData.CreateBehavior(kind[0]) ?? (VisualObject)Activator.CreateInstance(type);
			item.Name = kind[1].Substring(slash + 1);
			parent.Childs.Add(item);
			if (numbers.Length >= 2)
				item.Transform.Position = new Vector(numbers[0], numbers[1]);
			if (numbers.Length >= 4)
			{
				item.Width = numbers[2];
				item.Height = numbers[3];
			}
		}

		/// <summary>
		/// A new event data object named by its type, with the fields given as Field=value.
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
				var value = memberType.IsEnum ? Enum.Parse(memberType, pair[1]) : Convert.ChangeType(pair[1], memberType, CultureInfo.InvariantCulture);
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
