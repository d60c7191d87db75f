using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Gui;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class GuiTests
    {
        [Fact]
        public void LivesShowOneSpriteLessForEachHit()
        {
            var stage = new Stage();
            var gui = stage.Add<Dummy>("gui_lives", Vector.Empty);
            var lives = new SpriteItem[3];
            for (var i = 0; i < 3; i++)
            {
                lives[i] = new SpriteItem { Name = "live" + i };
                lives[i].Components.Add(new SpriteImage { Name = "empty" });
                lives[i].Components.Add(new SpriteImage { Name = "full" });
                gui.Childs.Add(lives[i]);
            }
            stage.Attach(gui, new GuiLivesBehavior(), new GuiLivesBehaviorSharedOptions
            {
                InternalOptions = new GuiLivesBehaviorInternalOptions { Live0 = lives[0], Live1 = lives[1], Live2 = lives[2] }
            });

            var health = Constants.StartHealth;
            foreach (var expected in new[] { "full full full", "full full empty", "full empty empty", "empty empty empty" })
            {
                stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerHealth { Health = health });
                stage.Frames(1);
                Assert.Equal(expected, string.Join(" ", lives[0].SpriteImage, lives[1].SpriteImage, lives[2].SpriteImage));
                health -= Constants.HealthIncrement;
            }
        }
    }
}
