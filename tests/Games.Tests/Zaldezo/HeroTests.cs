/*
 * Walks the hero, and in one case the wolf, through Level scenes. Floors, a ladder layer or a gap
 * make up the graph, a tap picks a target, and the frames after it move the player along graph
 * arcs. Where the route matters, the tests record positions each frame. Otherwise they check only
 * after enough frames for the walk to end. Devices on the way either open an arc, as the lever
 * does with its door, or end the walk, as the raised bridge does.
 */
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Xunit;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Common;
using Zaldezo.Controls;
using Zaldezo.Players;

namespace Games.Tests.Zaldezo
{
	[Collection("Zaldezo")]
	public class HeroTests
	{
		[Fact]
		public void TapWalksTheHeroAlongTheGraphToTheTappedNode()
		{
			// A floor, a ladder up to a second floor: the tap is on the upper floor.
			var level = new Level()
				.Walk(new Vector(0, 0), new Vector(400, 0))
				.Walk(new Vector(0, 200), new Vector(400, 200));
			// The ladder is a separate Walk layer at x 300, from y 0 to y 200, and the hero is
			// expected to climb it.
			level.Scene.Layers.Add(LadderLayer(new Vector(300, 0), new Vector(300, 200)));
			var hero = level.Add("ZaldezoBehavior", new Vector(100, 0));
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;
			// After two frames the hero's behaviour is both the graph's Zaldezo and its actual
			// player.
			Assert.Same(zaldezo, level.Graph.Zaldezo);
			Assert.Same(zaldezo, level.Graph.ActualPlayer);

			var tap = new Vector(110, 203);
			// The target is the graph node nearest the tap, on the upper floor at y 200.
			var target = level.Graph.SceneGraph.FindNearestNode(tap).Position;
			level.Tap(tap);
			var positions = new List<Vector>();
			// The loop runs at most 300 frames, 5 s. The Count check keeps it running on the first
			// frame, before the walk has set IsMoving.
			for (var i = 0; i < 300 && (zaldezo.IsMoving || positions.Count == 0); i++)
			{
				level.Frames(1);
				positions.Add(hero.AbsolutePosition);
			}

			// Along the floor to the ladder, up it, and back along the upper floor to the node
			// nearest the tap.
			Assert.False(zaldezo.IsMoving);
			Assert.True(Vector.EqualXY(target, hero.AbsolutePosition, 0.01f));
			Assert.Equal(200, target.y);
			// Some frame is expected to find him halfway up the ladder, and no frame to find him
			// off x 300 between the floors.
			Assert.Contains(positions, p => MathF.Abs(p.x - 300) < 1 && p.y > 50 && p.y < 150);
			Assert.DoesNotContain(positions, p => p.y > 1 && MathF.Abs(p.x - 300) > 1 && p.y < 199);
		}

		private static Moon.Framework.Objects.Models.Scenes.Layer LadderLayer(Vector a, Vector b)
		{
			// This layer is of type Walk, unlike the Pipes layer that Level.Walk fills.
			var layer = new Moon.Framework.Objects.Models.Scenes.Layer { Name = "ladder", LayerType = Moon.Framework.Objects.Models.Scenes.LayerType.Walk };
			var spline = new Moon.Framework.Objects.Models.Entities.Spline();
			spline.Points.AddRange(new[] { a, b });
			layer.AddObject(spline);
			return layer;
		}

		[Fact]
		public void LeverPulledByTheHeroOpensTheDoorItDrives()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			var hero = level.Add("ZaldezoBehavior", new Vector(50, 0));
			var door = level.Add("DoorBehavior", new Vector(500, 0), "door");
			var lever = level.Add("TriggerBehavior", new Vector(300, 0));
			var leverOptions = level.Options<TriggerSharedOptions>(lever);
			leverOptions.InternalOptions.Animator = level.Control(lever, new TriggerAnimatorOptions());
			leverOptions.ObjectToActivate = "door";
			// The lever at x 300 can be used from within 100 of it.
			leverOptions.InternalOptions.ActivationRadius = 100;
			level.Frames(2);
			var zaldezo = (ZaldezoBehavior)hero.BehaviorInstance;
			var doorArc = Assert.Single(level.Graph.Doors);
			// The door at 500 gives one door arc in the graph. It is shut to the hero until the
			// lever opens the door.
			Assert.False(zaldezo.IsArcEnabled(doorArc));

			// A tap on the lever sends the hero to it; there he pulls it.
			level.Tap(new Vector(300, 10));
			// 240 frames, 4 s, cover both the walk and the pull.
			level.Frames(240);

			Assert.True(((TriggerBehavior)lever.BehaviorInstance).GetController().Enabled);
			Assert.True(((DoorBehavior)door.BehaviorInstance).Enabled);
			Assert.True(zaldezo.IsArcEnabled(doorArc));
			// He is expected to stop within 100 of the lever, its activation radius.
			Assert.True(MathF.Abs(hero.AbsolutePosition.x - 300) < 100);
		}

		[Fact]
		public void HeroWalksPastALever()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			var hero = level.Add("ZaldezoBehavior", new Vector(50, 0));
			// The lever on his way at x 200 has default options and no animator.
			level.Add("TriggerBehavior", new Vector(200, 0));
			level.Frames(2);
			var target = level.Graph.SceneGraph.FindNearestNode(new Vector(500, 0)).Position;
			level.Tap(new Vector(500, 0));
			// 300 frames, 5 s, take him from 50 to the node nearest 500, which lies beyond 450.
			level.Frames(300);
			Assert.True(Vector.EqualXY(target, hero.AbsolutePosition, 0.5f));
			Assert.True(target.x > 450);
		}

		[Fact]
		public void RaisedBridgeStopsTheHeroAtItsEnd()
		{
			var level = new Level().Walk(new Vector(0, 0), new Vector(600, 0));
			var hero = level.Add("ZaldezoBehavior", new Vector(50, 0));
			level.Add("BridgeBehavior", new Vector(400, 0));
			level.Frames(2);
			// The tap at 450 lies on the bridge's span, past where the test expects him to stop.
			level.Tap(new Vector(450, 0));
			level.Frames(300);
			// Its span is 300 to 500: the hero stands at 300.
			Assert.Equal(300, ((ZaldezoBehavior)hero.BehaviorInstance).PlayerNode.Position.x, 1);
		}

		[Fact]
		public void WolfJumpsTheGapInItsReach()
		{
			var level = new Level()
				.Walk(new Vector(0, 0), new Vector(200, 0))
				.Walk(new Vector(300, 0), new Vector(500, 0));
			level.Add("ZaldezoBehavior", new Vector(20, 0));
			var wolf = level.Add("WolfBehavior", new Vector(150, 0));
			// The floors leave a gap of 100, from 200 to 300, inside JumpDistance 150. The graph
			// is then expected to get exactly one Jump arc across it.
			var options = level.Options<WolfSharedOptions>(wolf).InternalOptions;
			options.JumpDistance = 150;
			options.UpJumpDistance = 50;
			options.WalkVelocity = 100;
			level.Frames(2);
			var behavior = (WolfBehavior)wolf.BehaviorInstance;
			var jump = Assert.Single(level.Graph.SceneGraph.Arcs, a => a.Type == SceneGraphArcType.Jump);
			Assert.Equal(200, jump.GetLeft().Position.x, 1);
			Assert.Equal(300, jump.GetRight().Position.x, 1);

			// The script message makes the wolf, not the hero, the actual player.
			level.Scene.BehaviorEventsManager.RiseEvent(new EventDataScriptMessage { Message = "ScriptMessageSelectPlayer1" });
			level.Frames(1);
			Assert.Same(behavior, level.Graph.ActualPlayer);
			var target = level.Graph.SceneGraph.FindNearestNode(new Vector(440, 0)).Position;
			level.Tap(new Vector(440, 0));
			var height = 0f;
			// i == 0 keeps the loop running on the first frame, before IsMoving is set. It keeps
			// the highest YCorrectionOffset seen over at most 600 frames.
			for (var i = 0; i < 600 && (behavior.IsMoving || i == 0); i++)
			{
				level.Frames(1);
				height = MathF.Max(height, behavior.YCorrectionOffset);
			}

			// Over the gap the wolf rises as high as half the jump's length, and lands.
			Assert.True(Vector.EqualXY(target, wolf.AbsolutePosition, 0.5f));
			// The jump is 100 long, which gives the bounds 45 to 50 on its peak.
			Assert.InRange(height, 45, 50);
			Assert.Equal(0, behavior.YCorrectionOffset);
		}
	}
}
