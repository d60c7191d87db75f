/*
 * Stage.Create runs the behaviours registrator, which fills BehaviorsData.ScriptExecutors. The
 * tests check which executors are registered and that they hold the stage's package. They also
 * check what the Strongmen and common scripts do to the hero, to analytics through Host, and to
 * the platform's achievements.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.ScriptFunctions;
using Moon.Framework.Platform;
using StandartBehaviors.CommonUtils;
using StandartBehaviors.Strongmen.Player;
using StandartBehaviors.Strongmen.Scripting;
using StandartBehaviors.SystemBehaviors.Scripting;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    /// <summary>
    /// The script executors, called by name as the scene scripts call them.
    /// </summary>
    [Collection("StandartBehaviors")]
    public class ScriptsTests
    {
        private readonly Stage _stage = new Stage();

        /// <summary>
        /// Each call builds a new facade over the current stage's package, discards the out result
        /// and returns the call's value.
        /// </summary>
        private object Call(string function, params object[] args)
        {
            return new ScriptFacade(_stage.Package).Call(function, args, out _);
        }

        [Fact]
        public void RegistratorHandsTheEngineItsScriptExecutorsWhichGetThePackage()
        {
            _stage.Create("StandartBehaviors.Strongmen.Misc.RespawnPoint", Vector.Empty);
            // A script call runs before the package is checked, and the executors are expected to
            // hold this stage's package afterwards.
            Call("SendScriptMessage", "nothing");

            var executors = BehaviorsData.ScriptExecutors;
            Assert.Contains(SystemBehaviorsScripts.Instance, executors);
            Assert.Contains(StrongmenScripts.Instance, executors);
            // The last CommonScripts in the list must hold this stage's package.
            Assert.Same(_stage.Package, executors.OfType<CommonScripts>().Last().DataPackage);
            Assert.Same(_stage.Package, SystemBehaviorsScripts.Instance.DataPackage);
        }

        [Fact]
        public void StrongmenScriptsTurnAndKillTheHero()
        {
            using var host = new Host();
            var hero = _stage.Create("StandartBehaviors.Strongmen.PlayerArcadeBehavior", new Vector(500, 0));
            var player = (PlayerArcadeBehavior)hero.BehaviorInstance;
            _stage.Frames(1);

            Call("SetBackDirection");
            Assert.True(Stage.Options<PlayerArcadeBehaviorSharedOptions>(hero).ReverseDirection);
            // The killer name passed to the script must be kept on the behaviour, and a player
            // death event must reach analytics after one frame.
            Call("KillTheHero", "thorns");
            _stage.Frames(1);

            Assert.IsType<PlayerStateDefeat>(player.StateController.CurrentState);
            Assert.Equal("thorns", player.Killer);
            Assert.Contains("level_player_death", host.Events);
        }

        [Fact]
        public void CommonScriptsSendAnyScriptMessage()
        {
            using var host = new Host();
            _stage.Create("StandartBehaviors.Strongmen.PlayerArcadeBehavior", Vector.Empty);
            _stage.Frames(1);
            // Removing drowned first makes the check below depend on this call.
            PlatformFacade.GameService.Achievements.Remove("drowned");

            Call("SendScriptMessage", "ScriptMessageDrowned");

            Assert.Contains("drowned", PlatformFacade.GameService.Achievements);
        }
    }
}
