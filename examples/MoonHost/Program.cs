// Example host: does the Moon engine's part for the plug-in parts. It loads every registrator,
// then runs the commands given, separated by ';', keeping state from one to the next:
//   script <Function> [args...]   calls one script function and prints its results.
//   behaviour <key> [--frames N] [--touch x,y@frame ...] [--drag x,y>x,y@frame ...]
//             [--event EventDataX[:Field=value,...]@frame ...] [--script Function[:arg,...]@frame ...]
//             [--gesture [LEFT|RIGHT|UP,...]@frame ...]
//             [--object [gui:]Layer\...\name=Type|key[@x,y[,w,h]][+animation|+snd:sound|+transform:animation
//                       |+pt:x,y|+sensor:name@x,y,w,h|+fixture:name@x,y,w,h ...] ...]
//             [--set [[gui:]Layer\...\name:]option.path=value ...]
//                                 creates the behaviour by its key on an object in a scene (or on
//                                 the scene itself), with the objects and option values given, runs
//                                 N frames with the touches (window pixels), events, gestures and
//                                 script calls, prints what changed, and unloads the scene.
//   An argument @file stands for the commands in the file (lines starting with '#' left out).
//   002's behaviours get a level around them (ZaldezoLevel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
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
using Moon.Framework.Platform.Input;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Models.Components.Animations;

namespace MoonHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			SynchronizationContext.SetSynchronizationContext(Loop);
			MoonContext.Platform = new PlatformImplementation();
			Services.Register(new MoonContext());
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
			var text = string.Join(" ", args.Select(a => a.StartsWith("@") ? string.Join(" ", File.ReadAllLines(a.Substring(1)).Where(l => !l.TrimStart().StartsWith("#"))) : a));
			var commands = text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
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
					Console.Error.WriteLine("usage: MoonHost script <Function> [args...] | behaviour <key> [--frames N] [--touch x,y@frame ...] [--drag x,y>x,y@frame ...] [--event EventDataX[:Field=value,...]@frame ...] [--script Function[:arg,...]@frame ...] [--gesture [LEFT|RIGHT|UP,...]@frame ...] [--object [gui:]path=Type|key[@x,y[,w,h]][+animation|+snd:sound|+transform:animation|+pt:x,y|+sensor:name@x,y,w,h|+fixture:name@x,y,w,h ...] ...] [--set [[gui:]path:]option.path=value ...] [; ...]");
					return 2;
				}

				Console.WriteLine($"> {command}");
				object result;
				Dictionary<string, object> outs;
				try
				{
					result = facade.Call(words[1], words.Skip(2).ToArray<object>(), out outs);
					Loop.Failure?.Throw();
				}
				catch (Exception e)
				{
					PrintError("  ", e);
					return 1;
				}
				if (result != null)
					Console.WriteLine($"  return = {result}");
				foreach (var pair in outs)
					Console.WriteLine($"  {pair.Key} = {pair.Value}");
			}
			return 0;
		}

		/// <summary>
		/// A touch at frame f goes down before that frame and is lifted (up, then a tap) before the
		/// next; a drag goes down at frame f, moves over the next five frames and is lifted before
		/// the one after; touches reach the GUI scene, then the scene, and the platform's native
		/// touch handler. An event, a gesture or a script call is made before its frame.
		/// </summary>
		private static bool RunBehaviour(DataPackage package, ScriptFacade facade, string[] words)
		{
			// 002's behaviours live in a level, which its scene behaviour loads and updates.
			var sender = ZaldezoLevel.Create(words[1], package, out var gameScene);
			var level = gameScene != null;
			if (sender == null)
			{
				gameScene = BehaviorsData.CreateSceneBehavior(words[1]) as GameScene;
				sender = gameScene == null ? BehaviorsData.CreateBehavior(words[1]) : null;
			}
			if (gameScene == null && sender == null)
			{
				Console.Error.WriteLine("no behaviour registered as " + words[1]);
				return false;
			}
			if (gameScene == null)
			{
				gameScene = new GameScene { Camera = sender as Camera };
				var layer = new Layer { Name = "layer" };
				gameScene.Layers.Add(layer);
				layer.AddObject(sender);
			}
			gameScene.Name = "scene";
			gameScene.Package = package;
			gameScene.Gui.Package = package;
			gameScene.Camera = gameScene.Camera ?? new Camera();
			package.CurrentScene = gameScene;

			var frames = 60;
			var inputs = new List<Tuple<int, Action<BasicScene>>>();
			for (var i = 2; i + 1 < words.Length; i += 2)
			{
				if (words[i] == "--object")
				{
					AddObject(gameScene, words[i + 1]);
					continue;
				}
				if (words[i] == "--set")
				{
					// An object placed with --object is named before the option: [gui:]path:option=value.
					var pair = words[i + 1].Split('=', 2);
					var colon = pair[0].LastIndexOf(':');
					var owner = colon < 0 ? sender : pair[0].StartsWith("gui:") ? gameScene.Gui.FindByPath(pair[0].Substring(4, colon - 4)) : gameScene.FindByPath(pair[0].Substring(0, colon));
					var path = pair[0].Substring(colon + 1);
					var name = path.Split('.', '[')[0];
					var options = owner != null ? owner.BehaviorOptions : gameScene.BehaviorOptions;
					var target = (object)owner ?? gameScene;
					var property = target.GetType().GetProperty(name);
					if (options == null || (options.GetType().GetProperty(name) == null && property != null))
						property.SetValue(target, Convert.ChangeType(pair[1], property.PropertyType, CultureInfo.InvariantCulture));
					else
						BehaviorsData.SetOption(options, path, pair[1], owner ?? gameScene.Layers[0]);
					continue;
				}
				var at = words[i + 1].LastIndexOf('@');
				var frame = at < 0 ? 1 : int.Parse(words[i + 1].Substring(at + 1));
				var what = at < 0 ? words[i + 1] : words[i + 1].Substring(0, at);
				if (words[i] == "--frames")
				{
					frames = int.Parse(words[i + 1]);
				}
				else if (words[i] == "--touch")
				{
					var position = ParsePoint(what);
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => Touch(gameScene, MotionType.Down, position)));
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame + 1, scene =>
					{
						Touch(gameScene, MotionType.Up, position);
						Touch(gameScene, MotionType.Touch, position);
					}));
				}
				else if (words[i] == "--drag")
				{
					var ends = what.Split('>').Select(ParsePoint).ToArray();
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => Touch(gameScene, MotionType.Down, ends[0])));
					for (var step = 1; step <= 5; step++)
					{
						var position = Vector.Lerp(ends[0], ends[1], step / 5f);
						inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame + step, scene => Touch(gameScene, MotionType.Move, position)));
					}
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame + 6, scene => Touch(gameScene, MotionType.Up, ends[1])));
				}
				else if (words[i] == "--event")
				{
					var data = CreateEvent(what, ((object)sender?.BehaviorInstance ?? gameScene.BehaviorInstance).GetType().Assembly);
					var rise = typeof(BehaviorEventsManager).GetMethod("RiseEvent").MakeGenericMethod(data.GetType());
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => rise.Invoke(scene.BehaviorEventsManager, new[] { data })));
				}
				else if (words[i] == "--gesture")
				{
					var gesture = new GestureArgs();
					gesture.Gestures.AddRange(what.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<Gestures>));
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene => scene.Gesture(gesture)));
				}
				else if (words[i] == "--script")
				{
					var call = what.Split(':', 2);
					var arguments = call.Length > 1 ? call[1].Split(',') : new string[0];
					inputs.Add(Tuple.Create<int, Action<BasicScene>>(frame, scene =>
					{
						var result = facade.Call(call[0], arguments, out _);
						Console.WriteLine($"  frame {frame}: script {call[0]} {string.Join(" ", arguments)}" + (result == null ? "" : " = " + result));
					}));
				}
			}

			if (level)
				ZaldezoLevel.TakeTaps(gameScene);
			var frameNumber = 0;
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
			EventHandler<MessageEventArgs> logged = (o, e) => Console.WriteLine($"  frame {frameNumber}: log {e.Value}");
			Log.Instance.MessageHandler += logged;
			Log.Instance.ErrorHandler += logged;
			var instance = sender?.BehaviorInstance ?? gameScene.BehaviorInstance;
			Console.WriteLine($"> behaviour {words[1]}: {instance.GetType().FullName} on a {((object)sender ?? gameScene).GetType().Name}");
			string last = null;
			var seen = Snapshot(gameScene, sender);
			try
			{
				for (frameNumber = 1; frameNumber <= frames; frameNumber++)
				{
					foreach (var input in inputs.Where(t => t.Item1 == frameNumber))
						input.Item2(gameScene);
					gameScene.Update(1 / 60f);
					Loop.Failure?.Throw();
					var now = Snapshot(gameScene, sender);
					foreach (var item in now.Where(p => !seen.TryGetValue(p.Key, out var before) || before != p.Value))
						Console.WriteLine($"  frame {frameNumber}: {(seen.ContainsKey(item.Key) ? "" : "+ ")}{item.Value}");
					foreach (var item in seen.Where(p => !now.ContainsKey(p.Key)))
						Console.WriteLine($"  frame {frameNumber}: - {item.Value.Split(' ')[0]}");
					seen = now;
					if (sender == null)
						continue;
					var state = ((BasicBehavior)sender.BehaviorInstance).StateController?.CurrentState?.GetType().Name ?? "-";
					var texts = new[] { sender }.Concat(sender.Childs).OfType<TextItem>().Select(t => $" text {t.Name}=\"{t.Text}\"");
					var line = FormattableString.Invariant($"position ({sender.AbsolutePosition.x:0.#}, {sender.AbsolutePosition.y:0.#}) visible {sender.Visible} alpha {sender.ColorA:0.##} state {state}") + string.Concat(texts)
						+ string.Concat(sender.Components.OfType<BasicAnimation>().Where(a => a.Executing).Select(a => " playing " + a.Name));
					if (line != last)
						Console.WriteLine($"  frame {frameNumber}: {line}");
					last = line;
				}
			}
			catch (Exception e)
			{
				PrintError($"  frame {frameNumber}: ", e);
				return false;
			}
			finally
			{
				gameScene.Unload();
				Event.Risen -= risen;
				Log.Instance.MessageHandler -= logged;
				Log.Instance.ErrorHandler -= logged;
			}
			return true;
		}

		/// <summary>
		/// The error the code raised (not the reflection call's wrapper) and its first stack line.
		/// </summary>
		private static void PrintError(string prefix, Exception e)
		{
			e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			Console.WriteLine($"{prefix}{e.GetType().Name}: {e.Message}");
			Console.WriteLine("    " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		/// <summary>
		/// The engine's loop: what the behaviours await goes on where it completes, and an error that
		/// an async void method raises is kept for the loop to raise.
		/// </summary>
		private static readonly LoopContext Loop = new LoopContext();

		private class LoopContext : SynchronizationContext
		{
			public ExceptionDispatchInfo Failure { get; private set; }

			public override void Post(SendOrPostCallback d, object state)
			{
				try
				{
					d(state);
				}
				catch (Exception e)
				{
					Failure = Failure ?? ExceptionDispatchInfo.Capture(e);
				}
			}

			public override void Send(SendOrPostCallback d, object state) => Post(d, state);
		}

		private static Vector ParsePoint(string text)
		{
			var xy = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new Vector(xy[0], xy[1]);
		}

		private static void Touch(GameScene scene, MotionType type, Vector position)
		{
			scene.Gui.Motion(type, position);
			scene.Motion(type, position);
			if (type != MotionType.Touch)
				PlatformFacade.NativeTouchEvents.Touch(new TouchArgs { MotionType = type, Position = position });
		}

		/// <summary>
		/// Adds an object at its path (in the GUI scene after "gui:"): of an engine type, or the
		/// sender of a registered behaviour; at its position in its parent, of its size; with
		/// placeholder skeleton and transform animations and silent sounds of the names given, the
		/// points of a spline or polygon, and box sensors and fixtures (of every category) at their
		/// offsets, of their sizes. A missing top layer is made; an object that is there already (such
		/// as one the options name) takes the position, size and components given.
		/// </summary>
		private static void AddObject(GameScene scene, string spec)
		{
			var gui = spec.StartsWith("gui:");
			var target = gui ? scene.Gui : (BasicScene)scene;
			var pair = (gui ? spec.Substring(4) : spec).Split('=', 2);
			var parts = pair[1].Split('+');
			var head = parts[0].Split('@');
			var existing = target.FindByPath(pair[0]);
			var item = existing ?? BehaviorsData.CreateBehavior(head[0]) ?? (VisualObject)Activator.CreateInstance(typeof(VisualObject).Assembly.GetTypes()
				.First(t => t.Name == head[0] && typeof(VisualObject).IsAssignableFrom(t)));
			var slash = pair[0].LastIndexOf('\\');
			item.Name = pair[0].Substring(slash + 1);
			if (head.Length > 1)
			{
				var numbers = head[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				item.PositionX = numbers[0];
				item.PositionY = numbers[1];
				if (numbers.Length > 3)
				{
					item.Width = numbers[2];
					item.Height = numbers[3];
				}
			}
			if (existing == null && slash < 0)
				target.Layers.Add((Layer)item);
			else if (existing == null)
			{
				var parentPath = pair[0].Substring(0, slash);
				var parent = target.FindByPath(parentPath);
				if (parent == null && !parentPath.Contains('\\'))
					target.Layers.Add((Layer)(parent = new Layer { Name = parentPath }));
				parent.Childs.Add(item);
			}
			// Bodies join the scene's world, so the physics comes once the object is in the scene.
			foreach (var component in parts.Skip(1))
			{
				var box = component.Split('@').Skip(1).SelectMany(b => b.Split(',')).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				var name = component.Split('@')[0].Substring(component.IndexOf(':') + 1);
				if (component.StartsWith("snd:"))
					item.Components.Add(new SoundComponent { Name = name });
				else if (component.StartsWith("transform:"))
					item.Components.Add(new TransformAnimation { Name = name, Duration = 0.5f });
				else if (component.StartsWith("pt:"))
					((item as Spline)?.Points ?? ((Polygon)item).Points).Add(ParsePoint(name));
				else if (component.StartsWith("sensor:"))
					item.AddRectSensor(name, new Vector(box[0], box[1]), box[2], box[3], ObjectCategory.All);
				else if (component.StartsWith("fixture:"))
					item.AddPolygonFixture(name, new[] { new Vector(-1, -1), new Vector(1, -1), new Vector(1, 1), new Vector(-1, 1) }
						.Select(v => new Vector(box[0] + v.x * box[2] / 2, box[1] + v.y * box[3] / 2)), ObjectCategory.All, ObjectCategory.All, true);
				else
					item.Components.Add(new SkeletonAnimation { Name = component, Duration = 0.5f });
			}
		}

		/// <summary>
		/// Each object of the scene and its GUI but the sender: its path, absolute position, its
		/// visibility, scale and rotation where they are not the usual ones, a sprite's image, a mesh's
		/// extent (its vertices' corners), and the animations it plays.
		/// </summary>
		private static Dictionary<VisualObject, string> Snapshot(GameScene scene, VisualObject sender)
		{
			var result = new Dictionary<VisualObject, string>();
			void Walk(VisualObject item, string path)
			{
				path = path == null ? item.Name : path + "\\" + item.Name;
				if (item != sender && !(item is Layer))
				{
					var position = item.AbsolutePosition;
					result[item] = FormattableString.Invariant($"{path} ({position.x:0.#}, {position.y:0.#})")
						+ (item.Visible ? "" : " hidden")
						+ (item.ScaleX == 1 && item.ScaleY == 1 ? "" : FormattableString.Invariant($" scale {item.ScaleX:0.##}"))
						+ (item.Rotation == 0 ? "" : FormattableString.Invariant($" rotation {item.Rotation:0.##}"))
						+ (item is SpriteItem sprite && sprite.SpriteImage != null ? " image " + sprite.SpriteImage : "")
						+ (item is Mesh2D mesh && mesh.Vertices.Length > 0 ? FormattableString.Invariant($" mesh ({mesh.Vertices.Min(v => v.Position.x):0.#}, {mesh.Vertices.Min(v => v.Position.y):0.#})-({mesh.Vertices.Max(v => v.Position.x):0.#}, {mesh.Vertices.Max(v => v.Position.y):0.#})") : "")
						+ string.Concat(item.Components.OfType<BasicAnimation>().Where(a => a.Executing && !(a is TranslateAnimation || a is ScaleAnimation)).Select(a => " playing " + a.Name));
				}
				foreach (var child in item.Childs)
					Walk(child, path);
			}
			foreach (var layer in scene.Layers.Concat(scene.Gui.Layers))
				Walk(layer, null);
			return result;
		}

		/// <summary>
		/// A new event data object named by its type (the behaviour's own assembly's first), with the
		/// fields given as Field=value (a list as value|value...).
		/// </summary>
		private static object CreateEvent(string text, Assembly own)
		{
			var parts = text.Split(':', 2);
			var type = own.GetTypes().Concat(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())).First(t => t.Name == parts[0]);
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
