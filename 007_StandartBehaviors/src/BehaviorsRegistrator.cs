/*
 * Registers behavior types with BehaviorsData under fixed string keys, most paired with a
 * shared-options type, and registers the script executors. It also holds backend settings read
 * from a data package. LoadPackage copies them into a BackendConfig, hands BackendInitializer to
 * PlatformFacade and resets SharedData. When BackendInitializer runs, the stored settings and a
 * platform device id build a BackendFactory that starts the backend. _conifg must be set by
 * LoadPackage, or by a non-null package, before BackendInitializer reads it.
 */
using Moon.Framework.FarseerPhysics.Common;
using Moon.Framework.FarseerPhysics.Dynamics;
using StandartBehaviors.CommonUtils;
using StandartBehaviors.CustomBehaviors;
using StandartBehaviors.Realsense;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.CameraBehaviors;
using StandartBehaviors.Strongmen.Enemies;
using StandartBehaviors.Strongmen.Enemies.RunningEnemy;
using StandartBehaviors.Strongmen.Enemies.StaticEnemy;
using StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun;
using StandartBehaviors.Strongmen.Elements.Traps;
using StandartBehaviors.Strongmen.Gui;
using StandartBehaviors.Strongmen.Misc;
using StandartBehaviors.Strongmen.Npc.Animal;
using StandartBehaviors.Strongmen.Npc.Bird;
using StandartBehaviors.Strongmen.Npc.Fish;
using StandartBehaviors.Strongmen.Npc.Rat;
using StandartBehaviors.Strongmen.Npc.Roma;
using StandartBehaviors.Strongmen.Npc.Squirrel;
using StandartBehaviors.Strongmen.Player;
using StandartBehaviors.Strongmen.PowerUps;
using StandartBehaviors.SystemBehaviors;
using Moon.Framework.Backend;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Social;
using StandartBehaviors.Strongmen.Scripting;
using StandartBehaviors.SystemBehaviors.Scripting;

namespace StandartBehaviors
{
	public class BehaviorsRegistrator : IBeahviorsRegistrator
	{
		/// <summary>
		/// Holds the settings from the latest CreateConfig call. It stays null until CreateConfig
		/// runs, so BackendInitializer given a null package before any load throws
		/// NullReferenceException on _conifg.
		/// </summary>
		private BackendConfig _conifg;

		/// <summary>
		/// Each key string is the name a type is registered by, so editing a string changes the
		/// registered name, while renaming a class does not. Two-argument calls pair a behavior
		/// with its shared-options type; one-argument calls register a behavior with no options
		/// type.
		/// </summary>
		public void Register()
		{
			BehaviorsData.RegisterBehavior<GridView, GridViewShared>("SystemBehaviors.GridView");
			BehaviorsData.RegisterBehavior<PrefabInputEventsBehavior, PrefabInputEventsSharedOptions>("SystemBehaviors.PrefabInputEventsBehavior");
			BehaviorsData.RegisterBehavior<GamepadSwitcher, GamepadSwitcherOptions>("SystemBehaviors.GamepadSwitcher");
			BehaviorsData.RegisterBehavior<ScrollerBehavior, ScrollerOptions>("SystemBehaviors.ScrollerBehavior");
			BehaviorsData.RegisterBehavior<NarrativeBox, NarrativeBoxShared>("SystemBehaviors.NarrativeBox");
			BehaviorsData.RegisterBehavior<Arrow, ArrowShared>("SystemBehaviors.Arrow");
			// These three behaviors register without a shared-options type.
			BehaviorsData.RegisterBehavior<CharacterBehavior>("StandartBehaviors.CharacterBehavior");
			// The key is kept exactly as written and does not have to match the class name.
			BehaviorsData.RegisterBehavior<ScaleRotationBehavior>("StandartBehaviors.ScaleRotationBehavio");
			BehaviorsData.RegisterBehavior<FlowerBehavior>("StandartBehaviors.CustomBehaviors.FlowerBehavior");
			//Strongmen
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Player.PlayerArcadeBehavior,
				StandartBehaviors.Strongmen.Player.PlayerArcadeBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.PlayerArcadeBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Enemies.StaticEnemy.StaticEnemyBehavior,
				StandartBehaviors.Strongmen.Enemies.StaticEnemy.StaticEnemyBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.StaticEnemyBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun.StaticEnemyWithGunBehavior,
				StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun.StaticEnemyWithGunBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.StaticEnemyWithGunBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Enemies.RunningEnemy.RunningEnemyBehavior,
				StandartBehaviors.Strongmen.Enemies.RunningEnemy.RunningEnemyBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.RunningEnemyBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Fish.FishBehavior,
				StandartBehaviors.Strongmen.Npc.Fish.FishShared>("StandartBehaviors.Strongmen.Npc.FishBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Squirrel.SquirrelBehavior,
				StandartBehaviors.Strongmen.Npc.Squirrel.SquirrelBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Npc.SquirrelBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Rat.RatBehavior,
				StandartBehaviors.Strongmen.Npc.Rat.RatBehaviorSharedOptions>("StandartBehaviors.Strongmen.Npc.RatBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Bird.BirdBehavior,
				StandartBehaviors.Strongmen.Npc.Bird.BirdBehaviorSharedOptions>("StandartBehaviors.Strongmen.Npc.BirdBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Animal.AnimalBehavior,
				StandartBehaviors.Strongmen.Npc.Animal.AnimalBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Npc.AnimalBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Npc.Roma.RomaBehavior,
				StandartBehaviors.Strongmen.Npc.Roma.RomaBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Npc.RomaBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.PowerUps.CoinBehavior,
				StandartBehaviors.Strongmen.PowerUps.CoinBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.PowerUps.CoinBehavior");
			// These two types live in the Enemies namespace, but like the other enemies their keys
			// leave that segment out.
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Enemies.BarricadeBehavior,
				StandartBehaviors.Strongmen.Enemies.BarricadeBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.BarricadeBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Enemies.TrapBehavior,
				StandartBehaviors.Strongmen.Enemies.TrapBehaviorSharedOptions>("StandartBehaviors.Strongmen.TrapBehavior");
			BehaviorsData.RegisterBehavior<ThornsBehavior, ThornsBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.ThornsBehavior");
			BehaviorsData.RegisterBehavior<SimpleTrapBehavior, SimpleTrapBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.SimpleTrapBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.PowerUps.MagnetBehavior,
				StandartBehaviors.Strongmen.PowerUps.MagnetBehaviorSharedOption>(
				"StandartBehaviors.Strongmen.PowerUps.MagnetBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.PowerUps.HealthBehavior,
				StandartBehaviors.Strongmen.PowerUps.HealthBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.PowerUps.HealthBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.PowerUps.SuperpowerBehavior,
				StandartBehaviors.Strongmen.PowerUps.SuperpowerBehaviorSharedOption>(
				"StandartBehaviors.Strongmen.PowerUps.SuperpowerBehavior");
			BehaviorsData.RegisterBehavior<GuiCoinsBehavior, GuiCoinsBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Gui.GuiCoinsBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiTimerBegavior,
				StandartBehaviors.Strongmen.Gui.GuiTimerBegaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Gui.GuiTimerBegavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiLivesBehavior,
				StandartBehaviors.Strongmen.Gui.GuiLivesBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Gui.GuiLivesBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiProgressBehavior,
				StandartBehaviors.Strongmen.Gui.GuiProgressBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Gui.GuiProgressBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiPowerUpsBehavior,
				StandartBehaviors.Strongmen.Gui.GuiPowerUpsBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Gui.GuiPowerUpsBehavior");
			// Registered without a shared-options type.
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiTimeoutDisplay>(
				"StandartBehaviors.Strongmen.Gui.GuiTimeoutDisplay");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Gui.GuiScoreBehavior,
				StandartBehaviors.Strongmen.Gui.GuiScoreBehaviorSharedOptios>(
				"StandartBehaviors.Strongmen.Gui.GuiScoreBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.CameraBehaviors.CameraScrollerBehavior,
				StandartBehaviors.Strongmen.CameraBehaviors.CameraScrollerBehaviorOptions>(
				"StandartBehaviors.Strongmen.CameraBehaviors.CameraScrollerBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.AmbientSoundsBehavior,
				StandartBehaviors.Strongmen.Misc.AmbientSoundsBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Misc.AmbientSoundsBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.TutorialBehavior,
				StandartBehaviors.Strongmen.Misc.TutorialBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Misc.TutorialBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.TriggerBehavior,
				StandartBehaviors.Strongmen.Misc.TriggerBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Misc.TriggerBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.TrampolineBehavior,
				StandartBehaviors.Strongmen.Misc.TrampolineBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Misc.TrampolineBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.PitBehavior,
				StandartBehaviors.Strongmen.Misc.PitBehaviorSharedOptions>(
				"StandartBehaviors.Strongmen.Misc.PitBehavior");
			// Registered without a shared-options type.
			BehaviorsData.RegisterBehavior<StandartBehaviors.Strongmen.Misc.RespawnPoint>(
				"StandartBehaviors.Strongmen.Misc.RespawnPoint");
			//Realsense
			BehaviorsData.RegisterBehavior<StandartBehaviors.Realsense.PlayerBehavior,
				StandartBehaviors.Realsense.PlayerBehaviorSharedOptions>(
				"StandartBehaviors.Realsense.PlayerBehavior");
			// Full names are needed here because both the Realsense and the Strongmen.Npc.Fish
			// namespaces are imported. Each declares a FishBehavior, so the short name would be
			// ambiguous.
			BehaviorsData.RegisterBehavior<StandartBehaviors.Realsense.BoxBehavior,
				StandartBehaviors.Realsense.BoxBehaviorSharedOptions>(
				"StandartBehaviors.Realsense.BoxBehavior");
			BehaviorsData.RegisterBehavior<StandartBehaviors.Realsense.FishBehavior,
				StandartBehaviors.Realsense.FishBehaviorSharedOptions>(
				"StandartBehaviors.Realsense.FishBehavior");

			BehaviorsData.RegisterBehavior<StandartBehaviors.CommonUtils.DrawSector,
				StandartBehaviors.CommonUtils.DrawSectorShared>("StandartBehaviors.CommonUtils.DrawSector");
			BehaviorsData.RegisterBehavior<StandartBehaviors.CommonUtils.DisplayTimer, StandartBehaviors.CommonUtils.DisplatTimerShared>("StandartBehaviors.CommonUtils.DisplayTimer");
			// CommonScripts is registered as a new instance, while the two executors at the end of
			// the method are their shared Instance objects.
			BehaviorsData.RegisterScriptExecutor(new CommonScripts());
			BehaviorsData.RegisterBehavior<VkMapProgressBehavior, VkMapProgressSharedOptions>("StandartBehaviors.VkMapProgressBehavior");
			BehaviorsData.RegisterBehavior<TerrainFillBehavior, TerrainFillBehaviorOptions>("StandartBehaviors.TerrainFillBehavior");

			// SCRIPTS
			BehaviorsData.RegisterScriptExecutor(SystemBehaviorsScripts.Instance);
			BehaviorsData.RegisterScriptExecutor(StrongmenScripts.Instance);
		}

		/// <summary>
		/// Only the Backend section of package.Options is read. Each ?. turns a missing Options or
		/// Backend into null fields, and "== true" turns that null into false for
		/// BackendUseOneUser. package itself must not be null. BackendVersion is filled from
		/// BackendApplicationVersion. A later call replaces the earlier config entirely.
		/// </summary>
		public void CreateConfig(DataPackage package)
		{
			_conifg = new BackendConfig()
			{
				BackendUseOneUser = package.Options?.Backend?.BackendUseOneUser == true,
				BackendApplicationKey = package.Options?.Backend?.BackendApplicationKey,
				BackendApplicationProtocol = package.Options?.Backend?.BackendApplicationProtocol,
				BackendApplicationName = package.Options?.Backend?.BackendApplicationName,
				BackendApplicationServer = package.Options?.Backend?.BackendApplicationServer,
				BackendVersion = package.Options?.Backend?.BackendApplicationVersion
			};
		}

		/// <summary>
		/// The config is built first, so _conifg is ready before the callback that reads it is
		/// handed over. SharedData is then reset with the same package.
		/// </summary>
		public void LoadPackage(DataPackage package)
		{
			CreateConfig(package);
			// Passes the method to PlatformFacade as a delegate that takes a DataPackage.
			PlatformFacade.BackendInitializer = BackendInitializer;
			SharedData.Reset(package);
		}

		/// <summary>
		/// A non-null package rebuilds the settings first. A null package reuses the ones from the
		/// last CreateConfig call.
		/// </summary>
		private void BackendInitializer(DataPackage package)
		{
			if (package != null)
			{
				CreateConfig(package);
			}
			// The device id comes from CreateApplicationPlatformKey on each call. The other fields
			// are copied one to one from _conifg.
			PlatformFacade.InitBackend(new BackendFactory(new BackendFactoryConfig()
			{
				BackendDeviceId = PlatformFacade.Factory.CreateApplicationPlatformKey(),
				BackendApplicationKey = _conifg.BackendApplicationKey,
				BackendApplicationProtocol = _conifg.BackendApplicationProtocol,
				BackendApplicationName = _conifg.BackendApplicationName,
				BackendApplicationServer = _conifg.BackendApplicationServer,
				BackendUseOneUser = _conifg.BackendUseOneUser,
				BackendVersion = _conifg.BackendVersion
			}));
		}
	}
}
