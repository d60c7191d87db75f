/*
 * Exposes script commands, marked for the scripting browser, that act on the current scene and its
 * objects. Most commands take a prefab or visual object, check that its behavior implements the
 * needed interface, and then call it. Some commands throw, return Empty or quietly return when
 * that check fails. Others go through the scene's ISceneGraphBehavior, whose GUI tutorial,
 * tutorial, antagonist, Vasilisa or Zaldezo member must be set. Message-style commands wrap a
 * named message and its arguments in an EventDataScriptAsyncMessage, raise it on the current
 * scene's event manager, and return its state. DataPackage and ScriptFacade must be assigned
 * before any command runs.
 */
using System;
using System.Threading.Tasks;
using Zaldezo.Common;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Script;

namespace Zaldezo.Scripting
{
	[GenerateReflection]
	[MoonDisplayName("Zaldezo")]
	public class ZaldezoScripts : IDataPackageReference,IScriptFacadeReference
	{
		/// <summary>
		/// Shared instance; its package and facade properties are assigned on this object.
		/// </summary>
		public static ZaldezoScripts Instance = new ZaldezoScripts();

		public DataPackage DataPackage { get; set; }

		public ScriptFacade ScriptFacade { get; set; }

		/// <summary>
		/// Null when the current scene's behavior does not implement ISceneGraphBehavior; throws if
		/// DataPackage or its current scene is null.
		/// </summary>
		public ISceneGraphBehavior SceneGraphBehavior =>
			DataPackage.CurrentScene.BehaviorInstance as ISceneGraphBehavior;

		/// <summary>
		/// Null-propagating, but the antagonist commands below call it directly, so they need a
		/// scene whose behavior exposes an antagonist.
		/// </summary>
		public Npc.AntagonistBehavior Antagonist => SceneGraphBehavior?.Antagonist;

		public Npc.VasilisaBehavior Vasilisa => SceneGraphBehavior?.Vasilisa;

		[MoonBrowsable(true)]
		public void ResetOneOffButton(Prefab button)
		{
			// A null button or one without a TriggerButtonBehavior fails this test and raises
			// ArgumentException.
			if (!((button as IBasicSceneObject)?.BehaviorInstance is Controls.TriggerButtonBehavior controller))
			{
				throw new ArgumentException($"Parameter button does not have {nameof(Controls.TriggerButtonBehavior)}");
			}

			controller.ResetExecuted();
		}

		[MoonBrowsable(true)]
		public void EnableOneOffButton(Prefab button)
		{
			if (!((button as IBasicSceneObject)?.BehaviorInstance is Controls.TriggerButtonBehavior controller))
			{
				throw new ArgumentException($"Parameter button does not have {nameof(Controls.TriggerButtonBehavior)}");
			}

			controller.ForceExecute();
		}

		[MoonBrowsable(true)]
		public void SetAnimationControllerEnabled(Prefab prefab, [MoonBrowsable(true)] bool value)
		{
			// Unlike the button commands, an unsuitable prefab is ignored here rather than
			// reported.
			if (!((prefab as IBasicSceneObject)?.BehaviorInstance is IAnimationControllerEnabled enabled))
			{
				return;
			}
			
			enabled.AnimationControllerEnabled = value;
		}

		[MoonBrowsable(true)]
		public ScriptCommandState StartGuiTutorial(string objectName)
		{
			// Looks the name up in the scene's GUI tree, not in the world objects; a non-game
			// scene or an unknown name gives Empty.
			var scene = (DataPackage.CurrentScene as GameScene)?.Gui;
			var target = scene?.FindObjectByName(objectName);
			if (target == null)
			{
				return ScriptCommandState.Empty;
			}

			// Yields null instead of Empty when the scene has no GUI tutorial.
			return SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(target, true);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState GuiTutorialSwitchToWolf()
		{
			// The switch commands pass false as the second argument, unlike the other tutorial
			// commands, which pass true.
			return SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(SceneGraphBehavior.SceneSwap.WolfButton, false);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState GuiTutorialSwitchToZaldezo()
		{
			return SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(SceneGraphBehavior.SceneSwap.ZaldezoButton, false);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState GuiTutorialExitGameMode()
		{
			return SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(SceneGraphBehavior.SceneSwap.ExitButton, true);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState GuiTutorialAction()
		{
			return SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(SceneGraphBehavior.SceneSwap.ActionButton, true);
		}

		[MoonBrowsable(true)]
		public void CloseGuiTutorial()
		{
			// Passing a null target is how both tutorials are closed.
			SceneGraphBehavior.GuiTutorial?.OverrideTutorialTarget(null, true);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState StartTutorial(VisualObject target)
		{
			return SceneGraphBehavior.Tutorial?.OverrideTutorialTarget(target, true);
		}

		[MoonBrowsable(true)]
		public void CloseTutorial()
		{
			SceneGraphBehavior.Tutorial?.OverrideTutorialTarget(null, true);
		}

		[MoonBrowsable(true)]
		public ScriptCommandState ShowMap()
		{
			return SendGameMessage("ScriptMessageShowMap");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState HideMap()
		{
			return SendGameMessage("ScriptMessageHideMap");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState PlayVoice(Prefab prefab, string soundName)
		{
			// Returns Empty outside a scene-graph scene, before the prefab is checked.
			if (SceneGraphBehavior == null)
			{
				return ScriptCommandState.Empty;
			}
			
			if (!((prefab as IBasicSceneObject)?.BehaviorInstance is IVoicePlayer player))
			{
				return ScriptCommandState.Empty;
			}

			return player.PlayVoice(soundName);
		}

		public SceneGraph SceneGraph => (DataPackage.CurrentScene.BehaviorInstance as ISceneGraphBehavior)?.SceneGraph;

		[MoonBrowsable(true)]
		public void ZaldezoSetSkin(string skin)
		{
			SceneGraphBehavior.Zaldezo.SetSkin(skin);
		}
		
		[MoonBrowsable(true)]
		public ScriptCommandState Talk([MoonBrowsable(true)] Prefab player, [MoonBrowsable(true)] SoundComponent component, [MoonBrowsable(true)] bool scream)
		{
			// Has no scene check of its own; only the prefab's behavior must implement
			// IZaldezoSoundPlayer.
			if (!((player as IBasicSceneObject)?.BehaviorInstance is IZaldezoSoundPlayer soundPlayer))
			{
				return ScriptCommandState.Empty;
			}
			
			return soundPlayer.ForceVoice(component, scream);
		}
		
		/// <summary>
		/// A null params array becomes an empty one, while a null passed as one argument stays as
		/// an element. The event is raised through ScriptFacade.Package, not DataPackage, and its
		/// State is read after the raise call returns.
		/// </summary>
		public ScriptCommandState SendGameMessage(string message, params object[] p)
		{
			var eventDataScriptAsyncMessage = new EventDataScriptAsyncMessage(message, p ?? new object[0]);
			
			ScriptFacade.Package.CurrentScene.BehaviorEventsManager.RiseEvent(eventDataScriptAsyncMessage);

			return eventDataScriptAsyncMessage.State;
		}

		#region Antagonist

		[MoonBrowsable(true)]
		public async Task AnatagonistTeleportTo([MoonBrowsable(true)] VisualObject target, [MoonBrowsable(true)] bool inverse)
		{
			// Always passes true and a zero float to TeleportTo, alongside the caller's inverse
			// flag.
			await Antagonist.TeleportTo(target, true, inverse, 0f);
		}

		[MoonBrowsable(true)]
		public async Task AnatagonistToggleObjectState([MoonBrowsable(true)] Prefab target)
		{
			await Antagonist.ToggleObjectState(target);
		}

		[MoonBrowsable(true)]
		public async Task AnatagonistToggleTriggerState([MoonBrowsable(true)] Prefab target)
		{
			await Antagonist.ToggleTriggerState(target);
		}

		[MoonBrowsable(true)]
		public void AnatagonistDisappear()
		{
			Antagonist.Disappear();
		}

		[MoonBrowsable(true)]
		public void AnatagonistDefeat()
		{
			Antagonist.Defeat();
		}

		[MoonBrowsable(true)]
		public async Task AnatagonistDare()
		{
			await Antagonist.Dare();
		}

		#endregion

		#region Vasilisa

		[MoonBrowsable(true)]
		public void VasilisaDisappear()
		{
			Vasilisa.Disappear();
		}

		[MoonBrowsable(true)]
		public void VasilisaRescue()
		{
			Vasilisa.Rescue();
		}

		#endregion

		[MoonBrowsable(true)]
		public void SetObjectActivatedValue([MoonBrowsable(true)] VisualObject target, bool value)
		{
			if (!((target as IBasicSceneObject)?.BehaviorInstance is ITriggerBehavior triggerBehavior))
			{
				return;
			}

			triggerBehavior.Enabled = value;
		}

		[MoonBrowsable(true)]
		public bool IsObjectActivated([MoonBrowsable(true)] VisualObject target)
		{
			// Reads the trigger behavior's own Enabled flag, while IsTriggerActivated reads the
			// flag on a trigger base's controller.
			if (!((target as IBasicSceneObject)?.BehaviorInstance is ITriggerBehavior triggerBehavior))
			{
				return false;
			}

			return triggerBehavior.Enabled;
		}
		
		[MoonBrowsable(true)]
		public bool IsTriggerActivated([MoonBrowsable(true)] VisualObject target)
		{
			if (!((target as IBasicSceneObject)?.BehaviorInstance is Controls.TriggerBehaviorBase basicTriggerBehavior))
			{
				return false;
			}

			return basicTriggerBehavior.GetController().Enabled;
		}


		[MoonBrowsable(true)]
		public ScriptCommandState HideEruditeCat()
		{
			return SendGameMessage("ScriptMessageHideEruditeCat");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState SetEruditeCatSkin([MoonBrowsable(true)] string skin)
		{
			string result = String.Empty;
			// Matching ignores case: "Commander" lowers to "commander" and sends "beret_". Any
			// value without a case sends an empty string, and a null skin throws.
			switch (skin.ToLower())
			{
				case "speaker":
					result="shlyapa_";
					break;
				case "teacher ":
					result = String.Empty;
					break;
				case "commander":
					result = "beret_";
					break;
			}

			return SendGameMessage("ScriptMessageSetEruditeCatSkin", result);
		}
		
		
		[MoonBrowsable(true)]
		public void InverseEruditeCat()
		{
			// Sends the message but ignores the returned state.
			SendGameMessage("ScriptMessageInverseEruditeCat");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState DisplayEruditeCat([MoonBrowsable(true)] string text,
			SoundComponent sound, [MoonBrowsable(true)]  bool inversed)
		{
			return SendGameMessage("ScriptMessageDisplayEruditeCat", text, sound, inversed);
		}
		
		[MoonBrowsable(true)]
		public ScriptCommandState DisplayEruditeCatText([MoonBrowsable(true)] string text, [MoonBrowsable(true)]  bool inversed)
		{
			// Sends the same message as DisplayEruditeCat, with null in the sound slot.
			return SendGameMessage("ScriptMessageDisplayEruditeCat", text, null, inversed);
		}


		[MoonBrowsable(true)]
		public ScriptCommandState GrabPlayerControl()
		{
			return SendGameMessage("ScriptMessageGrabPlayerControl");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState ReleasePlayerControl()
		{
			return SendGameMessage("ScriptMessageReleasePlayerControl");
		}

		[MoonBrowsable(true)]
		public ScriptCommandState SetCameraTarget([MoonBrowsable(true)] VisualObject target)
		{
			// The target goes to the message's handlers as its only argument.
			return SendGameMessage("ScriptMessageSetCameraTarget", target);
		}
	}
}
