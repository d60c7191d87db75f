// Stand-in for the Moon engine's game: its context, and the plug-in parts it finds and registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Moon.Framework.Objects.Models;
using Moon.Framework.Platform;

namespace Moon.Framework.Objects
{
	public class Game : IGame
	{
		public Game()
		{
			MoonContext = new MoonContext();
			Services.Register(MoonContext);
			var package = new DataPackage();
			foreach (var registrator in FindRegistrators())
			{
				registrator.Register();
				registrator.LoadPackage(package);
				Registrators.Add(registrator);
			}
		}

		public MoonContext MoonContext { get; }

		public List<IBeahviorsRegistrator> Registrators { get; } = new List<IBeahviorsRegistrator>();

		public void Update(float elapsed)
		{
			MoonContext.SceneManager.Update(elapsed);
		}

		/// <summary>
		/// Every registrator with a parameterless constructor in the assemblies beside the engine that
		/// reference it.
		/// </summary>
		private static IEnumerable<IBeahviorsRegistrator> FindRegistrators()
		{
			var engine = typeof(Game).Assembly.GetName().Name;
			foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				Assembly assembly;
				try
				{
					assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
				}
				catch (BadImageFormatException)
				{
					continue;
				}
				if (assembly.GetReferencedAssemblies().All(a => a.Name != engine))
				{
					continue;
				}
				foreach (var type in assembly.GetTypes().Where(t => typeof(IBeahviorsRegistrator).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
				{
					yield return (IBeahviorsRegistrator)Activator.CreateInstance(type);
				}
			}
		}
	}
}
