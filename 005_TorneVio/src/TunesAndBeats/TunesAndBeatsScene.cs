/*
 * Turns up to four buttons into a sound pad driven by raw platform touches. Load clones the
 * sound-source dummy 25 times and loads each clone's sound components, grouping their instances
 * into one SoundPool per component name. It then records the bounds of soundButton0..soundButton3
 * under the main quest object and installs a native touch handler. Scripts bind a pool to a button
 * by name, and each press inside a button's bounds plays that pool's next instance. Unload removes
 * the handler and empties both maps.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework;
using Moon.Framework.Core;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Platform.PlatformEvents;

namespace TorneVio.TunesAndBeats
{
	public class TunesAndBeatsScene : Behavior<GameScene, TunesAndBeatsShared>, ILoadBehavior, IUnloadBehavior
	{
		public Dictionary<string, ButtonsAndBounds> SoundButtons = new Dictionary<string, ButtonsAndBounds>();

		public Dictionary<string, SoundPool> Sounds = new Dictionary<string, SoundPool>();

		public void Load(LoadArgs e)
		{
			// A missing or non-Dummy source leaves dummyList empty, so no pools are created.
			var soundSource = this.Sender.FindObjectByName(this.Options.SoundSource) as Dummy;
			var dummyList = new List<Dummy>();
			if (soundSource != null)
			{
				// Each clone adds one instance per sound component, so a pool holds up to 25
				// instances to rotate through.
				for (int i = 0; i < 25; i++)
				{
					var clone = soundSource.AddClone() as Dummy;
					if (clone != null)
					{
						dummyList.Add(clone);
					}
				}
			}

			var context = Services.Locate<MoonContext>();
			foreach (var dummy in dummyList)
			{
				var soundComps = dummy.Components.OfType<SoundComponent>();
				foreach (var soundComp in soundComps)
				{
					if (!this.Sounds.ContainsKey(soundComp.Name))
					{
						this.Sounds.Add(soundComp.Name, new SoundPool());
					}

					// Each component is loaded with the scene manager's content before its
					// NativeInstance is read.
					soundComp.Load(new LoadArgs {Content = context.SceneManager.Content});
					this.Sounds[soundComp.Name].PushInstance(soundComp.NativeInstance);
				}
			}

			var mainQuest = this.Sender.FindObjectByName(this.Options.MainQuest);
			for (int i = 0; i < 4; i++)
			{
				// A null mainQuest makes every lookup null, leaving SoundButtons empty.
				var soundButton = mainQuest?.FindObjectByName("soundButton" + i) as Prefab;
				if (soundButton == null)
				{
					continue;
				}

				// The hit area is a child named outline when one exists, otherwise the whole
				// prefab's bounds.
				var bounds = soundButton.FindObjectByName("outline")?.GetFullBounds() ?? soundButton.GetFullBounds();
				this.SoundButtons.Add(soundButton.Name, new ButtonsAndBounds {Bounds = bounds});
			}

			// Touches reach OnNativeTouch through the platform's native channel, not through the
			// scene's motion handling.
			PlatformFacade.NativeTouchEvents.SetNativeTouchHandler(this.OnNativeTouch);
		}

		public void Unload(LoadArgs e)
		{
			PlatformFacade.NativeTouchEvents.SetNativeTouchHandler(null);
			this.SoundButtons.Clear();
			this.Sounds.Clear();
		}

		public void BindSoundToButton(string soundName, string buttonName)
		{
			// An unknown button changes nothing. A null or unknown sound name unbinds the button,
			// so its presses then play nothing.
			lock (PlatformFacade.NativeTouchEvents.SyncLock)
			{
				if (!this.SoundButtons.ContainsKey(buttonName))
				{
					return;
				}

				if (soundName == null || !this.Sounds.ContainsKey(soundName))
				{
					this.SoundButtons[buttonName].Sound = null;
					return;
				}

				this.SoundButtons[buttonName].Sound = this.Sounds[soundName];
			}
		}

		public void OnNativeTouch(TouchArgs e)
		{
			if (e.MotionType != MotionType.Pressed)
			{
				return;
			}

			// The normalized point is tested against every button. If bounds overlap, each button
			// containing the point plays its sound.
			var point = e.GetNormalizedPosition();
			foreach (var keyValuePair in this.SoundButtons)
			{
				if (keyValuePair.Value.Bounds.ContainsXY(point))
				{
					keyValuePair.Value.Sound?.Play();
				}
			}
		}
	}
}
