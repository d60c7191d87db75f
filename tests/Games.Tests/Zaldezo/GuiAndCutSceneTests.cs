/*
 * Checks the gamepad, the GUI tutorial pointer and two cut-scene cases in Level scenes. GUI
 * objects go into the Gui layer, which Level.Touch feeds before the scene. Script functions are
 * called by name through ScriptFacade on the level's package, and the command state they return
 * shows whether they are still running.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Entities;
using Xunit;
using Zaldezo.Controls;
using Zaldezo.Gui;

namespace Games.Tests.Zaldezo
{
	[Collection("Zaldezo")]
	public class GuiAndCutSceneTests
	{
		[Fact]
		public void GamepadGivesTheDirectionOfTheDragWithinItsRadius()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			level.Add("ZaldezoBehavior", new Vector(20, 0));
			var pad = level.Add("GamepadBehavior", new Vector(100, 100), layer: level.Gui);
			var options = level.Options<GamepadBehaviorSharedOptions>(pad).InternalOptions;
			options.Radius = 80;
			options.Sensivity = 0.02f;
			level.Frames(2);
			var gamepad = (GamepadBehavior)pad.BehaviorInstance;
			Assert.Same(gamepad, level.Graph.Gamepad);
			gamepad.Enabled = true;

			level.Touch(MotionType.Move, new Vector(110, 100));
			// The pad stands at (100, 100), so the drag to (130, 100) is 30 off. With Sensivity
			// 0.02 that gives 30 × 0.02 = 0.6 along x, and the stick sits 30 out, inside Radius
			// 80.
			level.Touch(MotionType.Drag, new Vector(130, 100));
			Assert.True(Vector.EqualXY(new Vector(0.6f, 0), gamepad.Direction));
			Assert.Equal(30, options.Stick.PositionX, 3);
			// While the pad is dragged, the camera's touch input is off.
			Assert.False(level.Graph.CameraController.TouchController.InputEnabled);

			// Far beyond the stick's reach the direction stays one long.
			level.Touch(MotionType.Drag, new Vector(100, 300));
			// A drag 200 down gives 200 × 0.02 = 4 by the same rule, and the direction is expected
			// to be cut to length 1.
			Assert.True(Vector.EqualXY(new Vector(0, 1), gamepad.Direction));

			// A multi-touch move clears the direction and gives touches back to the camera.
			level.Touch(MotionType.MultiMove, new Vector(100, 300));
			Assert.Equal(Vector.Empty, gamepad.Direction);
			Assert.True(level.Graph.CameraController.TouchController.InputEnabled);
		}

		[Fact]
		public void GuiTutorialPointsAtTheGuiButtonUntilATap()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			level.Add("ZaldezoBehavior", new Vector(20, 0));
			var pointer = level.Add("TutorialBehavior", new Vector(0, 0), layer: level.Gui);
			var button = new Dummy { Name = "exit" };
			level.Gui.AddObject(button);
			// The button is placed after it joins the Gui layer. "exit" is the name the script
			// call below passes.
			button.AbsolutePosition = new Vector(1100, 600);
			level.Frames(2);
			// The tutorial behaviour is expected to register as the graph's GUI tutorial, not as
			// its level tutorial.
			Assert.Same(pointer.BehaviorInstance, level.Graph.GuiTutorial);
			Assert.Null(level.Graph.Tutorial);

			var state = (Moon.Framework.Script.ScriptCommandState)new Moon.Framework.Objects.Models.ScriptFunctions.ScriptFacade(level.Package)
				.Call("Zaldezo.StartGuiTutorial", new object[] { "exit" }, out _);
			// One frame after the call, the pointer is expected to be shown on the button.
			level.Frames(1);
			Assert.True(pointer.Visible);
			Assert.True(Vector.EqualXY(button.AbsolutePosition, pointer.AbsolutePosition));

			// A tap on the button ends the script command and hides the pointer.
			level.Tap(new Vector(1100, 600));
			Assert.False(state.IsExecuting);
			Assert.False(pointer.Visible);
		}

		[Fact]
		public void CutSceneScriptsMoveTheAntagonistAndVasilisa()
		{
			var scene = new Level(cutScene: true);
			var antagonist = scene.Add("AntagonistBehavior", new Vector(0, 0));
			var vasilisa = scene.Add("VasilisaBehavior", new Vector(100, 0));
			// The door serves only as a spot at x 300 for the teleport.
			var spot = scene.Add("DoorBehavior", new Vector(300, 0));
			scene.Frames(2);

			var facade = new Moon.Framework.Objects.Models.ScriptFunctions.ScriptFacade(scene.Package);
			facade.Call("Zaldezo.VasilisaDisappear", new object[0], out _);
			facade.Call("Zaldezo.AnatagonistTeleportTo", new object[] { spot, false }, out _);
			// 60 frames, 1 s, run after both calls before the checks.
			scene.Frames(60);
			Assert.False(vasilisa.Visible);
			Assert.Equal(300, antagonist.AbsolutePosition.x, 1);
		}

		[Fact]
		public void CutSceneLoadsLiftsBeforeTheValvesThatDriveThem()
		{
			var scene = new Level(cutScene: true);
			// The valve is added to the layer before the lift, yet it is expected to find the lift
			// and take it over.
			var valve = scene.Add("VentilBehavior", new Vector(0, 0));
			scene.Options<VentilSharedOptions>(valve).ObjectToActivate = "lift";
			var shaft = new Spline { Name = "shaft" };
			shaft.Points.AddRange(new[] { new Vector(100, 0), new Vector(100, 200), new Vector(100, 400) });
			scene.Objects.AddObject(shaft);
			var lift = scene.Add("SmartLiftBehavior", new Vector(100, 0), "lift");
			scene.Options<LiftSharedOptions>(lift).Path = "shaft";
			// Index 1 is the shaft's middle point, at y 200, where the lift is expected to stand.
			scene.Options<LiftSharedOptions>(lift).Index = 1;

			scene.Frames(3);

			// The valve found the lift loaded (its path made) and took it over.
			Assert.True(((SmartLiftBehavior)lift.BehaviorInstance).IsManual);
			// VentilMax is expected to be 2 for a shaft of three points.
			Assert.Equal(2, ((SmartLiftBehavior)lift.BehaviorInstance).VentilMax);
			Assert.Equal(200, lift.AbsolutePosition.y, 1);
			Assert.NotNull(scene.Graph.SharedData);
		}
	}
}
