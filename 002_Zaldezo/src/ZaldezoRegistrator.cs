/*
 * Registers each behaviour type of 002 with the engine's BehaviorsData, paired with its
 * shared-options type under a string key, and then registers the ZaldezoScripts singleton as the
 * script executor. All of this happens in Register. LoadPackage keeps nothing, and two behaviours
 * share one options type.
 */
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Zaldezo.Controls;
using Zaldezo.Enemies;
using Zaldezo.Gui;
using Zaldezo.Misc;
using Zaldezo.Npc;
using Zaldezo.Players;
using Zaldezo.Scenes;
using Zaldezo.Scripting;

namespace Zaldezo
{
	/// <summary>
	/// Makes 002's behaviours and its script executor known to the engine. The keys are what saved
	/// scenes name, "Zaldezo." and the class name (as TriggerButtonBehavior.BehaviorName is).
	/// </summary>
	public class ZaldezoRegistrator : IBeahviorsRegistrator
	{
		/// <summary>
		/// Each call ties one key to a behaviour type and to the options type that holds its
		/// settings. Renaming a key here means saved scenes that still use the old key no longer
		/// find the behaviour.
		/// </summary>
		public void Register()
		{
			BehaviorsData.RegisterBehavior<SceneBehavior, SceneSharedOptions>("Zaldezo.SceneBehavior");
			BehaviorsData.RegisterBehavior<CutSceneBehavior, CutSceneSharedOptions>("Zaldezo.CutSceneBehavior");
			BehaviorsData.RegisterBehavior<ZaldezoBehavior, ZaldezoSharedOptions>("Zaldezo.ZaldezoBehavior");
			BehaviorsData.RegisterBehavior<WolfBehavior, WolfSharedOptions>("Zaldezo.WolfBehavior");
			BehaviorsData.RegisterBehavior<MonkeyBehavior, MonkeySharedOptions>("Zaldezo.MonkeyBehavior");
			// The key follows the behaviour class name, not the options type name, which can
			// differ, as LiftSharedOptions does here.
			BehaviorsData.RegisterBehavior<SmartLiftBehavior, LiftSharedOptions>("Zaldezo.SmartLiftBehavior");
			// TriggerBehavior and TriggerButtonBehavior both use TriggerSharedOptions, so they are
			// configured from the same set of option fields.
			BehaviorsData.RegisterBehavior<TriggerBehavior, TriggerSharedOptions>("Zaldezo.TriggerBehavior");
			// The key is read from the class's own constant, so it cannot drift from
			// TriggerButtonBehavior.BehaviorName.
			BehaviorsData.RegisterBehavior<TriggerButtonBehavior, TriggerSharedOptions>(TriggerButtonBehavior.BehaviorName);
			BehaviorsData.RegisterBehavior<VentilBehavior, VentilSharedOptions>("Zaldezo.VentilBehavior");
			BehaviorsData.RegisterBehavior<OvlGunBehavior, OvlGunSharedOptions>("Zaldezo.OvlGunBehavior");
			BehaviorsData.RegisterBehavior<BoxBehavior, BoxSharedOptions>("Zaldezo.BoxBehavior");
			BehaviorsData.RegisterBehavior<DoorBehavior, DoorSharedOptions>("Zaldezo.DoorBehavior");
			BehaviorsData.RegisterBehavior<BridgeBehavior, BridgeSharedOptions>("Zaldezo.BridgeBehavior");
			BehaviorsData.RegisterBehavior<MagnetBehavior, MagnetSharedOptions>("Zaldezo.MagnetBehavior");
			BehaviorsData.RegisterBehavior<CasketBehavior, CasketSharedOptions>("Zaldezo.CasketBehavior");
			BehaviorsData.RegisterBehavior<ConsoleBehavior, ConsoleSharedOptions>("Zaldezo.ConsoleBehavior");
			BehaviorsData.RegisterBehavior<CatBehavior, CatSharedOptions>("Zaldezo.CatBehavior");
			BehaviorsData.RegisterBehavior<GamepadBehavior, GamepadBehaviorSharedOptions>("Zaldezo.GamepadBehavior");
			BehaviorsData.RegisterBehavior<MapBehavior, MapSharedOptions>("Zaldezo.MapBehavior");
			BehaviorsData.RegisterBehavior<AntagonistBehavior, AntagonistSharedOptions>("Zaldezo.AntagonistBehavior");
			BehaviorsData.RegisterBehavior<VasilisaBehavior, VasilisaSharedOptions>("Zaldezo.VasilisaBehavior");
			BehaviorsData.RegisterBehavior<VasilisaDummyBehavior, VasilisaDummySharedOptions>("Zaldezo.VasilisaDummyBehavior");
			BehaviorsData.RegisterBehavior<EnemyPatrolBehavior, EnemyPatrolSharedOptions>("Zaldezo.EnemyPatrolBehavior");
			BehaviorsData.RegisterBehavior<TutorialBehavior, TutorialSharedOptions>("Zaldezo.TutorialBehavior");
			// The shared Instance is registered rather than a new object, so the engine calls the
			// same ZaldezoScripts that Instance returns.
			BehaviorsData.RegisterScriptExecutor(ZaldezoScripts.Instance);
		}

		/// <summary>
		/// Loading a package adds nothing here; the scripts get the package when they are called.
		/// </summary>
		public void LoadPackage(DataPackage package)
		{
		}
	}
}
