/*
 * Exposes entry points that scripts can call. Most of them take the current scene's behavior, or
 * for scrolling the camera's behavior, cast it to one expected type and forward the call.
 * DataPackage and ScriptFacade must be set before any call, since the methods read through them.
 * On a cast miss, the scroll and labyrinth methods throw, TunesAndBeatsBindSoundToButton does
 * nothing, and EjectGarnish hits a null reference.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.ScriptFunctions;
using TorneVio.CameraScroll;
using TorneVio.Puzzle;
using TorneVio.TunesAndBeats;

namespace TorneVio.Scripting
{
	[GenerateReflection]
	[MoonDisplayName("TorneVio")]
	public class TorneVioScripts : IDataPackageReference, IScriptFacadeReference
	{
		#region Props
		public DataPackage DataPackage { get; set; }

		public ScriptFacade ScriptFacade { get; set; }
		#endregion

		[MoonBrowsable(true)]
		public async void EjectGarnish(VisualObject entity)
		{
			// Being async void, it returns to the script at the first await. The caller cannot see
			// when the ejection ends or whether it failed.
			await (DataPackage.CurrentScene.BehaviorInstance as CutletMachineScene).EjectGarnish(entity);
		}

		[MoonBrowsable(true)]
		public bool ValidateScriptName(string name)
		{
			// Checks three event buses in turn, stopping at the first action whose name matches
			// exactly: the current scene, its GUI, then the shared scripts container.
			if (DataPackage.CurrentScene.GetEventBus().Find(a => a.ActionName == name) != null)
			{
				return true;
			}

			// A scene that is not a GameScene, or one with no GUI, leaves eventBus null. The ?.
			// chain then skips this bus instead of throwing.
			var eventBus = (DataPackage.CurrentScene as GameScene)?.Gui?.GetEventBus();
			if (eventBus?.Find(a => a.ActionName == name) != null)
			{
				return true;
			}

			if (DataPackage.SharedScriptsContainer.GetEventBus().Find(a => a.ActionName == name) != null)
			{
				return true;
			}

			return false;
		}

		[MoonBrowsable(true)]
		public void TunesAndBeatsBindSoundToButton(string soundName, string buttonName)
		{
			(DataPackage.CurrentScene.BehaviorInstance as TunesAndBeatsScene)?.BindSoundToButton(soundName, buttonName);
		}

		[MoonBrowsable(true)]
		public void SetScrollEnabled([MoonBrowsable(true)] bool value)
		{
			// Reaches the camera through ScriptFacade, not DataPackage. A null at any link, or a
			// camera behavior of another type, ends in the exception below.
			var behavior = this.ScriptFacade?.Scene?.Camera?.BehaviorInstance as CameraScrollBehavior;
			if (behavior == null)
			{
				throw new System.Exception("CameraScrollBehavior is null");
			}

			behavior.SetScrollEnabled(value);
		}

		[MoonBrowsable(true)]
		public void StartLabirinth(int index)
		{
			// This method and the next two require a MagneticLabirinthScene behavior on the
			// current scene and throw otherwise.
			var behavior = DataPackage.CurrentScene.BehaviorInstance as MagneticLabirinthScene;
			if (behavior == null)
			{
				throw new System.Exception("MagneticLabirinthBehavior is null");
			}

			behavior.SetLabirinth(index);
		}

		[MoonBrowsable(true)]
		public void SetTrackingEnabled([MoonBrowsable(true)] bool value)
		{
			var behavior = DataPackage.CurrentScene.BehaviorInstance as MagneticLabirinthScene;
			if (behavior == null)
			{
				throw new System.Exception("MagneticLabirinthBehavior is null");
			}

			behavior.SetTrackingEnabled(value);
		}

		[MoonBrowsable(true)]
		public void ActivateMagnet([MoonBrowsable(true)] bool value)
		{
			var behavior = DataPackage.CurrentScene.BehaviorInstance as MagneticLabirinthScene;
			if (behavior == null)
			{
				throw new System.Exception("MagneticLabirinthBehavior is null");
			}

			behavior.ActivateMagnet(value);
		}
	}
}
