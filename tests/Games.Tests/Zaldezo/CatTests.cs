/*
 * Drives a cat behaviour on its own in a bare scene. The constructor wires a scene, a dummy object
 * carrying the behaviour and its options, and a text item as the dummy's child. The test then
 * raises script messages on the scene's event manager and steps frames of 0.02 s. Send returns
 * each message's data, so the test can tell whether a display or a hide has finished only by
 * polling its State after frames.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Xunit;
using Zaldezo.Gui;

namespace Games.Tests.Zaldezo
{
	public class CatTests
	{
		private readonly GameScene _scene = new GameScene { Name = "level", Camera = new Camera() };
		/// <summary>
		/// The object that carries the cat's behaviour and options, with _text as its child.
		/// </summary>
		private readonly Dummy _cat = new Dummy { Name = "cat" };
		private readonly TextItem _text = new TextItem { Name = "text", Text = string.Empty };
		/// <summary>
		/// Kept so the test can read OnHide.RiseCount after the hide.
		/// </summary>
		private readonly CatInternalOptions _options;

		public CatTests()
		{
			var package = new DataPackage { PlayMode = true, CurrentScene = _scene };
			_scene.Package = package;
			var layer = new Layer { Name = "gui" };
			_scene.Layers.Add(layer);
			layer.AddObject(_cat);
			// The cat rests at y 100. After the first frame the test expects it DisappearDistance
			// lower: 100 - 300 = -200.
			_cat.PositionY = 100;
			_cat.Childs.Add(_text);
			_options = new CatInternalOptions
			{
				Text = _text,
				SoundShow = new Dummy { Name = "show" },
				SoundHide = new Dummy { Name = "hide" },
				SoundText = new Dummy { Name = "typing" },
				DisappearDistance = 300,
				AppearDuration = 0.2f,
				DisappearDuration = 0.2f,
				WriteVelocity = 50,
				OnHide = new Event()
			};
			_cat.BehaviorOptions = new CatSharedOptions { InternalOptions = _options };
			_cat.BehaviorInstance = new CatBehavior();
		}

		private void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				_scene.Update(0.02f);
		}

		private EventDataScriptAsyncMessage Send(string message, params object[] parameters)
		{
			var data = new EventDataScriptAsyncMessage(message, parameters);
			// Raised on the scene's behaviour events manager. The returned data stays the caller's
			// handle on the message's progress.
			_scene.BehaviorEventsManager.RiseEvent(data);
			return data;
		}

		[Fact]
		public void CatSlidesInTypesTheMessageAndHidesOnTheScriptMessages()
		{
			Frames(1);
			Assert.Equal(-200, _cat.PositionY);

			var display = Send("ScriptMessageDisplayEruditeCat", "Hello", null, false);
			// Five frames are 0.1 s, half of AppearDuration 0.2, so the cat is expected strictly
			// between -200 and 100.
			Frames(5);
			Assert.True(display.State.IsExecuting);
			Assert.True(_cat.PositionY > -200 && _cat.PositionY < 100);

			// Twenty more frames make 0.5 s since the message. The slide and the typing are
			// expected to be over, and the message closed.
			Frames(20);
			Assert.Equal(100, _cat.PositionY, 3);
			Assert.Equal("<p align='center'>Hello</p>", _text.Text);
			Assert.Equal(20, _text.AlphaMap.Count(a => a == 1));
			Assert.False(display.State.IsExecuting);

			var hide = Send("ScriptMessageHideEruditeCat");
			// Twenty frames are 0.4 s, twice DisappearDuration.
			Frames(20);
			Assert.False(hide.State.IsExecuting);
			Assert.Equal(-200, _cat.PositionY, 3);
			// OnHide is expected to be raised exactly once for the one hide.
			Assert.Equal(1, _options.OnHide.RiseCount);
		}
	}
}
