using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Xunit;
using Zaldezo;
using Zaldezo.Scenes;

namespace Games.Tests.Zaldezo
{
	/// <summary>
	/// A level as the engine loads one: walks on a pipes layer, the level's scene behaviour, and
	/// 002's behaviours created by their keys through the registrator.
	/// </summary>
	internal class Level
	{
		static Level()
		{
			new ZaldezoRegistrator().Register();
		}

		public readonly DataPackage Package = new DataPackage { PlayMode = true };
		public readonly GameScene Scene;
		public readonly Layer Objects = new Layer { Name = "objects" };
		public readonly Layer Gui = new Layer { Name = "gui" };
		private readonly Layer _pipes = new Layer { Name = "pipes", LayerType = LayerType.Pipes };

		/// <summary>
		/// A level, or with <paramref name="cutScene"/> a cut scene.
		/// </summary>
		public Level(bool cutScene = false)
		{
			Scene = new GameScene { Name = "level", Camera = new Camera(), Package = Package };
			Package.CurrentScene = Scene;
			Scene.Layers.Add(_pipes);
			Scene.Layers.Add(Objects);
			Scene.Gui.Package = Package;
			Scene.Gui.Layers.Add(Gui);
			Scene.BehaviorOptions = cutScene ? (object)new CutSceneSharedOptions() : new SceneSharedOptions();
			Scene.BehaviorInstance = cutScene ? (object)new CutSceneBehavior() : new SceneBehavior();
		}

		public ISceneGraphBehavior Graph
		{
			get { return (ISceneGraphBehavior)Scene.BehaviorInstance; }
		}

		public Level Walk(params Vector[] points)
		{
			var spline = new Spline();
			spline.Points.AddRange(points);
			_pipes.AddObject(spline);
			return this;
		}

		public VisualObject Add(string key, Vector position, string name = null, Layer layer = null)
		{
			var sender = BehaviorsData.CreateBehavior("Zaldezo." + key);
			sender.AbsolutePosition = position;
			if (name != null)
				sender.Name = name;
			(layer ?? Objects).AddObject(sender);
			return sender;
		}

		/// <summary>
		/// A tappable drawing (100 by 100) for the object, with the given animator data.
		/// </summary>
		public VisualControl Control(VisualObject sender, object animatorOptions)
		{
			var control = new VisualControl { Name = "Animator", Width = 100, Height = 100, NativeDataModel = animatorOptions };
			sender.Childs.Add(control);
			return control;
		}

		public T Options<T>(VisualObject sender)
		{
			return (T)sender.BehaviorOptions;
		}

		public void Frames(int count)
		{
			for (var i = 0; i < count; i++)
				Scene.Update(1 / 60f);
		}

		public void Touch(MotionType type, Vector position)
		{
			Scene.Gui.Motion(new MotionArgs { MotionInfo = new MotionInfo { Type = type, PositionScene = position, PositionGuiScene = position } });
			Scene.Motion(new MotionArgs { MotionInfo = new MotionInfo { Type = type, PositionScene = position, PositionGuiScene = position } });
		}

		/// <summary>
		/// A quick tap: down and up between two frames.
		/// </summary>
		public void Tap(Vector position)
		{
			Touch(MotionType.Down, position);
			Touch(MotionType.Up, position);
			Frames(1);
		}
	}

	/// <summary>
	/// The levels share the engine's registry and 002's constants: they run alone.
	/// </summary>
	[CollectionDefinition("Zaldezo", DisableParallelization = true)]
	public class ZaldezoCollection
	{
	}
}
