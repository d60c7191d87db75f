/*
 * Plays whole levels built with Level: floors and a shaft are splines, behaviours are added by
 * key, and input comes as taps and touches between frames of 1/60 s. Each test runs a couple of
 * frames before reading the behaviours. It then checks how a device (a lift, a lever, a valve, a
 * pressure button or an owl gun) moves the hero or changes the object it names through
 * ObjectToActivate. The class belongs to the "Zaldezo" collection, whose tests do not run in
 * parallel.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Xunit;
using Zaldezo;
using Zaldezo.Controls;
using Zaldezo.Players;

namespace Games.Tests.Zaldezo
{
	[Collection("Zaldezo")]
	public class DevicesTests
	{
		/// <summary>
		/// Two floors and, right of them, a lift shaft between them.
		/// </summary>
		private static Level TwoFloorsWithALift(out VisualObject hero, out VisualObject lift)
		{
			// The floors run from x 0 to 300 at heights 0 and 300. The shaft at x 350 stands 50
			// beyond their right ends, and no floor reaches it.
			var level = new Level()
				.Walk(new Vector(0, 0), new Vector(300, 0))
				.Walk(new Vector(0, 300), new Vector(300, 300));
			var shaft = new Spline { Name = "shaft" };
			shaft.Points.AddRange(new[] { new Vector(350, 0), new Vector(350, 300) });
			level.Objects.AddObject(shaft);
			hero = level.Add("ZaldezoBehavior", new Vector(100, 0));
			lift = level.Add("SmartLiftBehavior", new Vector(350, 0), "lift");
			var options = level.Options<LiftSharedOptions>(lift);
			// Path names the shaft spline, so the lift runs along its two points, from y 0 to y
			// 300.
			options.Path = "shaft";
			options.Enabled = true;
			options.InternalOptions.WaitTime = 1000;
			return level;
		}

		private static void WalkUntilStopped(Level level, IZaldezoPlayerBehavior player)
		{
			// Two frames run first, so a walk started by the tap can set IsMoving before the loop
			// reads it. After that it runs at most 600 frames, 10 s, until the player stops.
			level.Frames(2);
			for (var i = 0; i < 600 && player.IsMoving; i++)
				level.Frames(1);
		}

		[Fact]
		public void LiftCarriesTheHeroToTheUpperFloor()
		{
			var level = TwoFloorsWithALift(out var hero, out var lift);
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;

			// Onto the car: the way to the upper floor is shut until the lift is there.
			level.Tap(new Vector(350, 0));
			WalkUntilStopped(level, zaldezo);
			Assert.True(Vector.EqualXY(new Vector(350, 0), hero.AbsolutePosition, 0.5f));

			// 240 frames are 4 s. The lift is expected to have climbed the 300 to the top with the
			// hero on it.
			level.Frames(240);
			Assert.Equal(300, lift.AbsolutePosition.y, 1);
			Assert.True(Vector.EqualXY(new Vector(350, 300), hero.AbsolutePosition, 0.5f));

			// The tap on the upper floor walks him left off the car, towards x 110.
			level.Tap(new Vector(110, 300));
			WalkUntilStopped(level, zaldezo);
			Assert.Equal(300, hero.AbsolutePosition.y, 1);
			Assert.True(hero.AbsolutePosition.x < 150);
		}

		[Fact]
		public void ManualLiftMovesOneStopEachTimeItsLeverIsPulled()
		{
			var level = TwoFloorsWithALift(out _, out var lift);
			// With Manual set, each pull plus 120 frames (2 s) is expected to take the lift one
			// stop: 0 to 300, then back to 0.
			level.Options<LiftSharedOptions>(lift).InternalOptions.Manual = true;
			// The lever finds the lift by the name "lift" given in TwoFloorsWithALift.
			var lever = level.Add("TriggerBehavior", new Vector(200, 0));
			level.Options<TriggerSharedOptions>(lever).ObjectToActivate = "lift";
			level.Frames(2);

			((TriggerBehavior)lever.BehaviorInstance).RemoteChangeTrigger();
			level.Frames(120);
			Assert.Equal(300, lift.AbsolutePosition.y, 1);
			((TriggerBehavior)lever.BehaviorInstance).RemoteChangeTrigger();
			level.Frames(120);
			Assert.Equal(0, lift.AbsolutePosition.y, 1);
		}

		[Fact]
		public void AScriptedPullOfALeverLinkedToNothingIsDoneAtOnce()
		{
			var level = TwoFloorsWithALift(out _, out _);
			var lever = level.Add("TriggerBehavior", new Vector(200, 0));
			level.Frames(2);

			// With no ObjectToActivate, the returned state is expected to be finished as soon as
			// the call returns, before any frame runs.
			Assert.False(((TriggerBehavior)lever.BehaviorInstance).RemoteChangeTrigger().IsExecuting);
		}

		[Fact]
		public void ValveTurnedByTheHeroDrivesTheLiftWithinItsRange()
		{
			var level = TwoFloorsWithALift(out var hero, out var lift);
			var valve = level.Add("VentilBehavior", new Vector(200, 0));
			var valveOptions = level.Options<VentilSharedOptions>(valve);
			valveOptions.ObjectToActivate = "lift";
			// The valve's animator is a 100 by 100 control added as the valve's child.
			valveOptions.InternalOptions.Animator = level.Control(valve, new VentilAnimatorOptions());
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;

			level.Tap(new Vector(200, 10));
			// The tap at (200, 10) lands on the valve's control. The hero walks there and takes
			// the valve over, and it becomes the graph's game mode.
			WalkUntilStopped(level, zaldezo);
			Assert.True(((VentilBehavior)valve.BehaviorInstance).IsPlayerHandled());
			Assert.Same(valve.BehaviorInstance, level.Graph.GameMode);

			// The wheel's centre is 125 above the valve; turning it back from its start is clamped.
			var center = new Vector(200, 125);
			// 60 frames at +0.08 turn the hand 4.8 rad one way. The lift is expected to stay at 0.
			Turn(level, center, 60, 0.08f);
			Assert.Equal(0, lift.AbsolutePosition.y, 1);

			// Two turns of the hand turn the wheel once: the lift's whole way, and no further.
			Turn(level, center, 240, -0.08f);
			// 240 frames at -0.08 turn the hand 19.2 rad the other way, about three circles. 30
			// more frames leave the lift between 299 and 300.
			level.Frames(30);
			Assert.InRange(lift.AbsolutePosition.y, 299, 300);
			// Another 4.8 rad the same way leaves it there: the top of the shaft bounds the lift.
			Turn(level, center, 60, -0.08f);
			Assert.InRange(lift.AbsolutePosition.y, 299, 300);
		}

		/// <summary>
		/// Moves a finger round center on a circle of radius 100. It touches down at the circle's
		/// right, then sends one move and one frame per step. Angle restarts from 0 at every call.
		/// </summary>
		private static void Turn(Level level, Vector center, int frames, float step)
		{
			var angle = 0f;
			level.Touch(MotionType.Down, center + new Vector(100, 0));
			for (var i = 0; i < frames; i++)
			{
				angle += step;
				level.Touch(MotionType.Move, center + new Vector(100 * MathF.Cos(angle), 100 * MathF.Sin(angle)));
				level.Frames(1);
			}
		}

		[Fact]
		public void PressureButtonHoldsWhileTheBoxIsOnItThenCountsDown()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			var hero = level.Add("ZaldezoBehavior", new Vector(20, 0));
			var box = level.Add("BoxBehavior", new Vector(150, 0));
			level.Options<BoxSharedOptions>(box).InternalOptions.PickupDistance = 50;
			level.Options<BoxSharedOptions>(box).InternalOptions.Animator = level.Control(box, new BoxAnimatorOptions());
			var door = level.Add("DoorBehavior", new Vector(550, 0), "door");
			var button = level.Add("TriggerButtonBehavior", new Vector(300, 0));
			var options = level.Options<TriggerSharedOptions>(button);
			options.ObjectToActivate = "door";
			options.Code = ButtonsSymbolCode.Figure1;
			options.Timer = 1;
			// The box is expected to press the button when it is set down at x 300, within 40 of
			// the button.
			options.InternalOptions.ActivationRadius = 40;
			options.InternalOptions.Animator = level.Control(button, new TriggerAnimatorOptions());
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;
			var controller = ((TriggerButtonBehavior)button.BehaviorInstance).GetController();

			// The hero takes the box, carries it onto the button and leaves it there.
			level.Tap(new Vector(150, 10));
			WalkUntilStopped(level, zaldezo);
			Assert.False(zaldezo.FreeHands);
			level.Tap(new Vector(300, 10));
			WalkUntilStopped(level, zaldezo);
			Assert.True(zaldezo.FreeHands);
			level.Tap(new Vector(100, 0));
			WalkUntilStopped(level, zaldezo);

			// With the box left on the button and the hero back at x 100, the button, the shared
			// code Figure1 and the door are all expected to be on.
			Assert.True(controller.Enabled);
			Assert.Equal(ButtonsSymbolCode.Figure1, level.Graph.SharedData.ActualCode);
			Assert.True(((DoorBehavior)door.BehaviorInstance).Enabled);

			// Taken away, the box no longer holds it: the button stays on for its timer, then the
			// door shuts.
			level.Tap(new Vector(300, 10));
			WalkUntilStopped(level, zaldezo);
			Assert.False(zaldezo.FreeHands);
			level.Tap(new Vector(100, 0));
			// The hero has taken the box away. 45 frames (0.75 s) later the button is in its timer
			// state, still on, and shows 1, its Timer value.
			level.Frames(45);
			Assert.IsType<TriggerStateTimerIdle>(controller.CurrentState);
			Assert.True(controller.Enabled);
			Assert.True(((DoorBehavior)door.BehaviorInstance).Enabled);
			Assert.True(options.InternalOptions.TimerText.Visible);
			Assert.Equal("<p align='center'>1</p>", options.InternalOptions.TimerText.Text);
			// After 90 frames more, 135 since the hero left, the button, the shared code and the
			// door are all expected to be off.
			level.Frames(90);
			Assert.False(controller.Enabled);
			Assert.Equal(ButtonsSymbolCode.None, level.Graph.SharedData.ActualCode);
			Assert.False(((DoorBehavior)door.BehaviorInstance).Enabled);
		}

		[Fact]
		public void OwlGunFiresAnOwlThatFliesAndCrashes()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(900, 0));
			var hero = level.Add("ZaldezoBehavior", new Vector(20, 0));
			var gun = level.Add("OvlGunBehavior", new Vector(300, 0));
			var options = level.Options<OvlGunSharedOptions>(gun);
			options.InternalOptions.LeftDistance = 60;
			// The gun's Box is a 100 by 100 control with no animator data.
			options.InternalOptions.Box = level.Control(gun, null);
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;

			// Tapped, the gun calls the hero behind it; there he takes its rubber.
			level.Tap(new Vector(300, 10));
			WalkUntilStopped(level, zaldezo);
			// The hero stands LeftDistance behind the gun: 300 - 60 = 240.
			Assert.Equal(240, hero.AbsolutePosition.x, 1);
			Assert.Same(gun.BehaviorInstance, level.Graph.GameMode);

			// Pulled back and down, let go: the owl flies off forward and up.
			level.Touch(MotionType.Down, new Vector(300, 0));
			// The drag from (300, 0) to (200, -60) pulls 100 back and 60 down. On release one owl
			// is expected, moving against the pull.
			level.Touch(MotionType.Move, new Vector(200, -60));
			level.Touch(MotionType.Up, new Vector(200, -60));
			var owl = Assert.Single(level.Graph.Owls);
			var start = owl.GetPosition();
			// Ten frames are enough for the test to see the owl move up and forward.
			level.Frames(10);
			Assert.True(owl.GetPosition().x > start.x && owl.GetPosition().y > start.y);

			// Down on the floor it crashes, and a bird flies up from there.
			level.Frames(600);
			// After 600 frames more, 10 s, no owl is left in the graph.
			Assert.Empty(level.Graph.Owls);
			Assert.True(options.InternalOptions.Animator.AbsolutePosition.y > 500);
		}
	}
}
