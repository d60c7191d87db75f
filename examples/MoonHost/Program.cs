// Example host: does the Moon engine's part for the plug-in parts. It loads every registrator,
// then runs the commands given, separated by ';', keeping state from one to the next:
//   script <Function> [args...]   calls one script function and prints its results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;

namespace MoonHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var package = new DataPackage();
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
				if (words[0] != "script" || words.Length < 2)
				{
					Console.Error.WriteLine("usage: MoonHost script <Function> [args...] [; script ...]");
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
