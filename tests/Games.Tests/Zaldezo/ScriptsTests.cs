/*
 * These tests drive the game's script functions through a ScriptFacade against a test Level with a
 * 600-wide walk and the hero at x 20. Each test adds the objects it needs and runs two frames so
 * their behaviors start. It then calls a function by name, steps frames and checks the objects.
 * Depending on the function, a call returns a ScriptCommandState, a Task, a bool or nothing.
 * FramesUntilDone steps a command to its end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Script;
using Xunit;
using Zaldezo;
using Zaldezo.Controls;
using Zaldezo.Gui;
using Zaldezo.Misc;
using Zaldezo.Npc;
using Zaldezo.Players;

namespace Games.Tests.Zaldezo
{
	/// <summary>
	/// xUnit runs tests that share a collection one at a time, not in parallel.
	/// </summary>
	[Collection("Zaldezo")]
	public class ScriptsTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets a fresh level and hero.
		/// </summary>
		private readonly Level _level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
		private readonly VisualObject _hero;
		private readonly ScriptFacade _facade;

		public ScriptsTests()
		{
			_hero = _level.Add("ZaldezoBehavior", new Vector(20, 0));
			_facade = new ScriptFacade(_level.Package);
		}

		private object Call(string name, params object[] args)
		{
			// Names are registered under the "Zaldezo." prefix, and the out value is dropped.
			return _facade.Call("Zaldezo." + name, args, out _);
		}

		private void FramesUntilDone(ScriptCommandState state)
		{
			// The 600-frame cap makes a command that never ends fail the assertion instead of
			// hanging the test.
			for (var i = 0; i < 600 && state.IsExecuting; i++)
				_level.Frames(1);
			Assert.False(state.IsExecuting);
		}

		[Fact]
		public void MapShowsAndHidesOnTheScripts()
		{
			var map = _level.Add("MapBehavior", new Vector(0, 0));
			var sprite = _level.Options<MapSharedOptions>(map).InternalOptions.Zaldezo;
			// The map's hero sprite gets an image so the hero can be drawn on the map.
			sprite.Components.Add(new Moon.Framework.Objects.Models.Components.SpriteImage { Name = "zaldezo.png" });
			_level.Frames(2);

			var show = (ScriptCommandState)Call("ShowMap");
			_level.Frames(5);
			Assert.True(show.IsExecuting);
			// Five frames into the show, the map is visible but still fading in, with alpha
			// strictly between 0 and 1.
			Assert.True(map.Visible && map.ColorA > 0 && map.ColorA < 1);
			FramesUntilDone(show);
			Assert.Equal(1, map.ColorA);
			// The hero is drawn on it, with his sprite.
			Assert.Contains(sprite.Parent.Childs, c => c is SpriteItem && c != sprite && c.Visible);

			FramesUntilDone((ScriptCommandState)Call("HideMap"));
			Assert.False(map.Visible);
		}

		[Fact]
		public void CatShowsTheScriptsTextAndHides()
		{
			var cat = _level.Add("CatBehavior", new Vector(0, 100));
			var options = _level.Options<CatSharedOptions>(cat).InternalOptions;
			var text = options.Text;
			// The text is cleared so the check sees only the script's output, and the short
			// durations let the command finish inside the frame cap.
			text.Text = string.Empty;
			options.DisappearDistance = 300;
			options.AppearDuration = 0.2f;
			options.DisappearDuration = 0.2f;
			options.WriteVelocity = 50;
			_level.Frames(2);

			var display = (ScriptCommandState)Call("DisplayEruditeCatText", "Hello", false);
			FramesUntilDone(display);
			Assert.Equal("<p align='center'>Hello</p>", text.Text);
			// The cat stays at the height it was placed at, y 100.
			Assert.Equal(100, cat.PositionY, 1);

			FramesUntilDone((ScriptCommandState)Call("HideEruditeCat"));
			_level.Frames(30);
			// The cat moves down by DisappearDistance: 100 - 300 = -200.
			Assert.Equal(-200, cat.PositionY, 1);
		}

		[Fact]
		public void GrabbedPlayersIgnoreTapsUntilReleased()
		{
			_level.Frames(2);
			var zaldezo = (ZaldezoBehavior)_hero.BehaviorInstance;
			var x = _hero.AbsolutePosition.x;
			FramesUntilDone((ScriptCommandState)Call("GrabPlayerControl"));
			Assert.False(_level.Graph.SharedData.PlayerControl);
			// With control grabbed, a tap at x 500 is ignored, and the hero's x stays the same
			// after 30 frames.
			_level.Tap(new Vector(500, 0));
			_level.Frames(30);
			Assert.Equal(x, _hero.AbsolutePosition.x);

			FramesUntilDone((ScriptCommandState)Call("ReleasePlayerControl"));
			Assert.True(_level.Graph.SharedData.PlayerControl);
			// The same tap after release sets the hero moving.
			_level.Tap(new Vector(500, 0));
			_level.Frames(30);
			Assert.True(zaldezo.IsMoving);
		}

		[Fact]
		public void CameraGoesToTheScriptsTargetAndBackToTheHeroOnRelease()
		{
			var target = _level.Add("DoorBehavior", new Vector(500, 100), "target");
			_level.Frames(2);

			FramesUntilDone((ScriptCommandState)Call("SetCameraTarget", target));
			// The camera ends within 1 unit of the target.
			Assert.True(Vector.EqualXY(target.AbsolutePosition, _level.Scene.Camera.AbsolutePosition, 1));

			FramesUntilDone((ScriptCommandState)Call("GrabPlayerControl"));
			FramesUntilDone((ScriptCommandState)Call("ReleasePlayerControl"));
			_level.Frames(60);
			// After a grab and release, the camera goes back to the hero within 60 frames.
			Assert.True(Vector.EqualXY(_hero.AbsolutePosition, _level.Scene.Camera.AbsolutePosition, 1));
		}

		[Fact]
		public void ScriptsSwitchObjectsAndReadTriggers()
		{
			var door = _level.Add("DoorBehavior", new Vector(500, 0), "door");
			var lever = _level.Add("TriggerBehavior", new Vector(300, 0), "lever");
			// The lever is linked to the door by the door's name.
			_level.Options<TriggerSharedOptions>(lever).ObjectToActivate = "door";
			_level.Frames(2);

			Assert.False((bool)Call("IsObjectActivated", door));
			Call("SetObjectActivatedValue", door, true);
			Assert.True((bool)Call("IsObjectActivated", door));
			Assert.False((bool)Call("IsTriggerActivated", lever));
			// A door is not a trigger, yet IsTriggerActivated returns false for it instead of
			// throwing.
			Assert.False((bool)Call("IsTriggerActivated", door));
		}

		[Fact]
		public void AntagonistTeleportsTogglesAndDisappears()
		{
			var antagonist = _level.Add("AntagonistBehavior", new Vector(100, 0));
			var spot = _level.Add("DoorBehavior", new Vector(400, 50), "spot");
			_level.Frames(2);

			var teleport = (Task)Call("AnatagonistTeleportTo", spot, true);
			_level.Frames(10);
			// The teleport Task is still running after 10 frames and has finished by 40; the
			// antagonist ends on the spot, mirrored with a negative ScaleX.
			Assert.False(teleport.IsCompleted);
			_level.Frames(30);
			Assert.True(teleport.IsCompleted);
			Assert.True(Vector.EqualXY(new Vector(400, 50), antagonist.AbsolutePosition));
			Assert.True(antagonist.ScaleX < 0);

			var toggle = (Task)Call("AnatagonistToggleObjectState", spot);
			_level.Frames(40);
			Assert.True(toggle.IsCompleted);
			// The spot door starts off, as doors do in the test above, so the toggle turns it on.
			Assert.True(((DoorBehavior)spot.BehaviorInstance).Enabled);

			// The call's result is not used; the defeat takes up to 80 frames to hide the
			// antagonist.
			Call("AnatagonistDefeat");
			_level.Frames(80);
			Assert.False(antagonist.Visible);
			Assert.True(((AntagonistBehavior)antagonist.BehaviorInstance).Defeated);
		}

		[Fact]
		public void LeverOffWhileItsDoorIsOpenWorksInversed()
		{
			_level.Add("AntagonistBehavior", new Vector(100, 0));
			var door = _level.Add("DoorBehavior", new Vector(500, 0), "door");
			// The door starts open, and the lever starts in its disabled idle state.
			_level.Options<DoorSharedOptions>(door).Enabled = true;
			var lever = _level.Add("TriggerBehavior", new Vector(300, 0), "lever");
			_level.Options<TriggerSharedOptions>(lever).ObjectToActivate = "door";
			_level.Frames(2);
			var controller = ((TriggerBehavior)lever.BehaviorInstance).GetController();
			Assert.IsType<TriggerStateDisabledIdle>(controller.CurrentState);

			// Pulled on, the lever shuts its door; pulled off again, the door opens.
			var pull = (Task)Call("AnatagonistToggleTriggerState", lever);
			_level.Frames(60);
			Assert.True(pull.IsCompleted);
			Assert.True((bool)Call("IsTriggerActivated", lever));
			Assert.IsType<TriggerStateEnabledIdle>(controller.CurrentState);
			Assert.False(((DoorBehavior)door.BehaviorInstance).Enabled);

			Call("AnatagonistToggleTriggerState", lever);
			_level.Frames(60);
			Assert.False(controller.Enabled);
			Assert.True(((DoorBehavior)door.BehaviorInstance).Enabled);
		}

		[Fact]
		public void OneOffButtonIsForcedOnByTheScriptsAndReset()
		{
			var button = _level.Add("TriggerButtonBehavior", new Vector(400, 0), "button");
			var options = _level.Options<TriggerSharedOptions>(button);
			// The one-off flag is set before the two start frames.
			options.InternalOptions.ОneOff = true;
			_level.Frames(2);
			var controller = ((TriggerButtonBehavior)button.BehaviorInstance).GetController();
			Assert.False(controller.Enabled);

			// Forced once, a one-off button stays on with nothing on it.
			Call("EnableOneOffButton", button);
			// After 30 frames with nothing pressing it, the forced button is still on.
			_level.Frames(30);
			Assert.True(controller.Enabled);

			Call("ResetOneOffButton", button);
			_level.Frames(2);
			Assert.False(controller.Enabled);
			// The hero has no button behavior, and the facade's failure comes out as a
			// TargetInvocationException, which reflection raises when the invoked method throws.
			Assert.Throws<System.Reflection.TargetInvocationException>(() => Call("ResetOneOffButton", _hero));
		}

		[Fact]
		public void VasilisaDisappearsAndIsRescued()
		{
			var vasilisa = _level.Add("VasilisaBehavior", new Vector(300, 0));
			_level.Frames(2);

			Call("VasilisaRescue");
			// Both calls are made in the same frame; 60 frames later, Vasilisa is rescued and
			// hidden.
			Call("VasilisaDisappear");
			_level.Frames(60);
			Assert.True(((VasilisaBehavior)vasilisa.BehaviorInstance).Rescued);
			Assert.False(vasilisa.Visible);
		}

		[Fact]
		public void TutorialPointsAtTheScriptsTargetUntilATap()
		{
			var pointer = _level.Add("TutorialBehavior", new Vector(0, 0));
			var target = _level.Add("DoorBehavior", new Vector(250, 40), "target");
			_level.Frames(2);
			Assert.False(pointer.Visible);

			var state = (ScriptCommandState)Call("StartTutorial", target);
			_level.Frames(2);
			Assert.True(state.IsExecuting);
			Assert.True(pointer.Visible);
			// The pointer is placed on the target's position.
			Assert.True(Vector.EqualXY(target.AbsolutePosition, pointer.AbsolutePosition));

			// A tap at the target ends the command within one frame and hides the pointer.
			_level.Tap(new Vector(250, 40));
			_level.Frames(1);
			Assert.False(state.IsExecuting);
			Assert.False(pointer.Visible);
		}

		[Fact]
		public void SkinPrefixesTheHerosClips()
		{
			var animator = _level.Options<ZaldezoSharedOptions>(_hero).InternalOptions.Animator;
			// The hero's animator gets a clip named with the "beret_" prefix, and the clip does
			// not play until the skin is set.
			var beret = new Moon.Framework.Objects.Models.Components.Animations.SkeletonAnimation { Name = "beret_AnimationIdle" };
			animator.Components.Add(beret);
			_level.Frames(2);
			Assert.False(beret.Executing);

			// With the skin set, the hero's idle clip is looked up with the prefix, so the beret
			// clip starts within one frame.
			Call("ZaldezoSetSkin", "beret_");
			_level.Frames(1);
			Assert.True(beret.Executing);
		}
	}
}
