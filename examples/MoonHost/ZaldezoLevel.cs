// MoonHost's part for 002's behaviours: a level scene around the behaviour created by its key.
using System;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo;
using Zaldezo.Scenes;

namespace MoonHost
{
	internal static class ZaldezoLevel
	{
		private const string HeroKey = "Zaldezo.ZaldezoBehavior";

		/// <summary>
		/// For a behaviour that a 002 level loads and updates, or for one of 002's scene
		/// behaviours: a level (its scene behaviour, a floor from -800 to 800 on a pipes layer, the
		/// hero at -200) with the behaviour's object at the origin, and that object, or for a
		/// scene key the hero. Null for any other key.
		/// </summary>
		public static VisualObject Create(string key, DataPackage package, out GameScene scene)
		{
			scene = null;
			if (!BehaviorsData.Behaviors.TryGetValue(key, out var entry))
				return null;
			var isScene = typeof(ISceneGraphBehavior).IsAssignableFrom(entry.Item1);
			if (!isScene && !typeof(IOrderedUpdate).IsAssignableFrom(entry.Item1))
				return null;

			scene = new GameScene { Name = "level", Package = package, Camera = new Camera() };
			var pipes = new Layer { Name = "pipes", LayerType = LayerType.Pipes };
			var floor = new Spline { Name = "floor" };
			floor.Points.AddRange(new[] { new Vector(-800, 0), new Vector(800, 0) });
			pipes.AddObject(floor);
			var objects = new Layer { Name = "objects" };
			scene.Layers.Add(pipes);
			scene.Layers.Add(objects);
			scene.BehaviorOptions = Activator.CreateInstance(isScene ? entry.Item2 : typeof(SceneSharedOptions));
			scene.BehaviorInstance = Activator.CreateInstance(isScene ? entry.Item1 : typeof(SceneBehavior));

			var hero = key == HeroKey ? null : BehaviorsData.CreateBehavior(HeroKey);
			if (hero != null)
			{
				hero.AbsolutePosition = new Vector(-200, 0);
				objects.AddObject(hero);
			}
			if (isScene)
				return hero;
			var sender = BehaviorsData.CreateBehavior(key);
			objects.AddObject(sender);
			return sender;
		}

		/// <summary>
		/// Each object of the level's objects layer, the behaviour's and those placed with --object,
		/// takes taps.
		/// </summary>
		public static void TakeTaps(GameScene scene)
		{
			foreach (var item in scene.FindByPath("objects").Childs.ToArray())
				Tappable(item);
		}

		/// <summary>
		/// The behaviour's own box (its options' Box, as the owl gun's), or else its drawing (its
		/// options' Animator), takes taps, 100 by 100 about the object, as a level's drawings do;
		/// the blank one keeps its data and placeholder animations.
		/// </summary>
		private static void Tappable(VisualObject sender)
		{
			var options = sender.BehaviorOptions?.GetType().GetProperty("InternalOptions")?.GetValue(sender.BehaviorOptions);
			var property = new[] { "Box", "Animator" }.Select(n => options?.GetType().GetProperty(n))
				.FirstOrDefault(p => p != null && p.PropertyType == typeof(VisualObject));
			if (!(property?.GetValue(options) is VisualObject blank) || blank is VisualControl)
				return;
			var control = new VisualControl { Name = blank.Name, Width = 100, Height = 100, NativeDataModel = blank.NativeDataModel };
			foreach (var component in blank.Components.ToArray())
				control.Components.Add(component);
			sender.Childs.Remove(blank);
			sender.Childs.Add(control);
			property.SetValue(options, control);
		}
	}
}
