/*
 * Tests TorneVio script functions called by name through the Arena. Script names are looked up in
 * the scene's, the GUI's and the package's shared event buses, and the maze, tracking, magnet and
 * scroll calls fail when the scene has no matching behaviour.
 */
using System;
using System.Reflection;
using Moon.Framework.Objects.Models.Events;
using Xunit;

namespace Games.Tests.TorneVio
{
    [Collection("TorneVio")]
    public class ScriptsTests
    {
        [Fact]
        public void AScriptNameIsValidWhenTheSceneTheGuiOrTheSharedScriptsHaveIt()
        {
            var arena = new Arena("TorneVio.TabsScrollBehavior");
            arena.Scene.GetEventBus().Add(new EventBusItem { ActionName = "scene.script", Event = new Event() });
            arena.Scene.Gui.GetEventBus().Add(new EventBusItem { ActionName = "gui.script", Event = new Event() });
            arena.Package.SharedScriptsContainer.GetEventBus().Add(new EventBusItem { ActionName = "shared.script", Event = new Event() });

            foreach (var name in new[] { "scene.script", "gui.script", "shared.script" })
                Assert.Equal(true, arena.Call("ValidateScriptName", name));
            // A name that appears in none of the three buses gives false.
            Assert.Equal(false, arena.Call("ValidateScriptName", "missing"));
        }

        [Fact]
        public void MazeAndCameraScriptsThrowWhenTheSceneHasNoSuchBehaviour()
        {
            var arena = new Arena("TorneVio.TabsScrollBehavior");
            foreach (var call in new[] { "StartLabirinth", "SetTrackingEnabled", "ActivateMagnet", "SetScrollEnabled" })
            {
                // StartLabirinth takes an int and the other three take a bool. The call goes
                // through reflection, so the failure arrives wrapped in TargetInvocationException
                // and its message is read from InnerException.
                var error = Assert.Throws<TargetInvocationException>(() => arena.Call(call, call == "StartLabirinth" ? (object)0 : true));
                Assert.EndsWith("Behavior is null", error.InnerException.Message);
            }
        }
    }
}
